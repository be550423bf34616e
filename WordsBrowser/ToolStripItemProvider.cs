/*
 * Base for factories that turn a data item into a tool strip item.
 */
using System;
using System.Windows.Forms;

namespace WordsBrowser
{
    internal abstract class ToolStripItemProvider <T, TS>
        where TS:ToolStripItem
    {
        abstract public Func<T, TS> MenuItemFiller();
    }
}
