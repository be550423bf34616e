/*
 * Inserts provider-built items at the start of a tool strip, each sized 23 by 23.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WordsBrowser
{
    internal class ToolStripFiller<T, TS>
        where TS : ToolStripItem
    {
        private readonly ToolStripItemProvider<T, TS> _menuProvider;

        public ToolStripFiller(ToolStripItemProvider<T, TS> menuProvider)
        {
            _menuProvider = menuProvider;
        }

        public void AddItems(ToolStrip ts, IEnumerable<T> items)
        {
            int cnt = 0;
            foreach (T item in items)
            {
                TS tstItem = _menuProvider.MenuItemFiller().Invoke(item);
                tstItem.Size = new Size(23, 23);
                // Inserting at 0, 1, 2 and so on keeps the input order ahead of the existing
                // items, e.g. a strip [X] filled with A and B becomes [A, B, X].
                ts.Items.Insert(cnt++, tstItem);
            }
        }
    }
}
