/*
 * Fixes the produced item type to ToolStripMenuItem for drop-down filling.
 */
using System.Windows.Forms;

namespace WordsBrowser
{
    internal abstract class ToolStripMenuItemProvider<T> : ToolStripItemProvider<T, ToolStripMenuItem>
    {
    }
}
