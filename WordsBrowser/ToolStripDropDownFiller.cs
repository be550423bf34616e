/*
 * Appends one provider-built menu item per data item after a drop-down's existing entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace WordsBrowser
{
    internal class ToolStripDropDownFiller<T>
    {
        private readonly ToolStripMenuItemProvider<T> _menuProvider;

        public ToolStripDropDownFiller(ToolStripMenuItemProvider<T> menuProvider)
        {
            _menuProvider = menuProvider;
        }

        public void FillDropDownItems(ToolStripDropDownItem tsdd, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                // MenuItemFiller is called again for each item, so every item gets a freshly built
                // factory.
                tsdd.DropDownItems.Add(_menuProvider.MenuItemFiller().Invoke(item));
            }
        }
    }
}
