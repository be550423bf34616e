/*
 * Turns each SiteLink into a menu item that shows its name as text and tooltip, with one shared
 * click handler attached to every item.
 */
using System;
using System.Windows.Forms;
using WordsBrowser.Models;

namespace WordsBrowser
{
    internal class TSMSiteLinkClickableProvider : ToolStripMenuItemProvider<SiteLink>
    {
        private EventHandler _clickEventHandler;

        public TSMSiteLinkClickableProvider(EventHandler clickEventHandler)
        {
            _clickEventHandler = clickEventHandler;
        }

        public override Func<SiteLink, ToolStripMenuItem> MenuItemFiller()
        {
            // Each call returns a new delegate, and every item it builds subscribes the same
            // handler.
            return new Func<SiteLink, ToolStripMenuItem>(sl =>
                                                                  {
                                                                      var tsmi = new ToolStripMenuItem();
                                                                      tsmi.ToolTipText = tsmi.Text = sl.Name;
                                                                      // The link is kept in Tag so the shared handler can
                                                                      // tell, through the sender, which link was clicked.
                                                                      tsmi.Tag = sl;
                                                                      tsmi.Click += _clickEventHandler;
                                                                      return tsmi;
                                                                  });
        }
    }
}
