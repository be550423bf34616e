/*
 * Two providers turn SiteLinkImageView items into checkable toolbar buttons or menu items. Each
 * item starts checked when its parser name appears in a stored settings array, one array for
 * buttons and another for menu items. User toggles are reported through the handler passed to the
 * constructor.
 */
using System;
using System.Windows.Forms;

using WordsBrowser.Properties;

namespace WordsBrowser
{
    internal class ToolStripButtonSLIVProvider : ToolStripItemProvider<SiteLinkImageView, ToolStripButton>
    {
        private EventHandler _checkedChanged;

        public ToolStripButtonSLIVProvider(EventHandler checkedChanged)
        {
            _checkedChanged = checkedChanged;
        }

        public override Func<SiteLinkImageView, ToolStripButton> MenuItemFiller()
        {
            return new Func<SiteLinkImageView, ToolStripButton>(sl =>
            {
                var tsmi = new ToolStripButton();
                tsmi.ToolTipText = sl.Name;
                // Tag holds the view, so the CheckedChanged handler can reach its parser through
                // the sender.
                tsmi.Tag = sl;
                tsmi.Image = sl.Icon;
                // Array.IndexOf uses case-sensitive string equality, so a parser stored with
                // different case stays unchecked; a null settings array throws.
                if (Array.IndexOf(Settings.Default.ParsersForFindCash, sl.Parser) > -1)
                    tsmi.Checked = true;
                else
                    tsmi.Checked = false;

                tsmi.CheckOnClick = true;
                // The handler is attached only after the initial Checked value is set, so building
                // an item never raises it.
                tsmi.CheckedChanged += _checkedChanged;

                return tsmi;
            });
        }
    }

    internal class TSMSiteLinkImViewCheckableProvider : ToolStripMenuItemProvider<SiteLinkImageView>
    {
        private EventHandler _checkedChanged;

        public TSMSiteLinkImViewCheckableProvider(EventHandler checkedChanged)
        {
            _checkedChanged = checkedChanged;
        }

        public override Func<SiteLinkImageView, ToolStripMenuItem> MenuItemFiller()
        {
            return new Func<SiteLinkImageView, ToolStripMenuItem>(sl =>
                                                                  {
                                                                      var tsmi = new ToolStripMenuItem();
                                                                      tsmi.ToolTipText = tsmi.Text = sl.Name;
                                                                      tsmi.Tag = sl;
                                                                      // Menu items read ParsersForFindOnSite, whereas the
                                                                      // buttons read ParsersForFindCash.
                                                                      if (Array.IndexOf(Settings.Default.ParsersForFindOnSite, sl.Parser) > -1)
                                                                          tsmi.Checked = true;
                                                                      else
                                                                          tsmi.Checked = false;

                                                                      tsmi.CheckOnClick = true;
                                                                      tsmi.CheckedChanged += _checkedChanged;

                                                                      return tsmi;
                                                                  });
        }
    }
}
