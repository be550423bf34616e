using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace AK.WinForms.Utility.Tabs
{
    public class TabStripCancelEventArgs : CancelEventArgs
    {
        public TabStripCancelEventArgs(Tab tab)
        {
            Tab = tab;
        }

        public Tab Tab { get; private set; }
    }

    /// <summary>
    /// The page that a tab shows. Disposing it a second time while it is being disposed does
    /// nothing, and its controls are taken off it before they are disposed, so a control whose
    /// disposal disposes the page again finds neither the page nor itself to dispose.
    /// </summary>
    public class TabStripPage : Panel
    {
        private bool _disposing;

        protected override void Dispose(bool disposing)
        {
            if (_disposing)
                return;
            _disposing = true;
            if (disposing)
            {
                var controls = Controls.Cast<Control>().ToList();
                Controls.Clear();
                controls.ForEach(control => control.Dispose());
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A tab button of a TabStrip; a click selects it, and it leaves the strip when its page is
    /// disposed.
    /// </summary>
    public class Tab : ToolStripButton
    {
        private TabStripPage _tabStripPage;

        public TabStripPage TabStripPage
        {
            get { return _tabStripPage; }
            set
            {
                _tabStripPage = value;
                _tabStripPage.Disposed += (s, e) =>
                {
                    if (Owner != null)
                        Owner.Items.Remove(this);
                };
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var strip = Owner as TabStrip;
            if (strip != null)
                strip.SelectedTab = this;
        }
    }

    /// <summary>
    /// A tool strip of tabs: a new tab is selected, and when the selected tab leaves, the last one
    /// is. Selecting a tab shows its page in the switcher that holds the page.
    /// </summary>
    public class TabStrip : ToolStrip
    {
        private Tab _selectedTab;

        public event EventHandler SelectedTabChanged;

        public event EventHandler<TabStripCancelEventArgs> SelectedTabChanging;

        [Browsable(false), DefaultValue(null)]
        public Tab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value == _selectedTab)
                    return;
                if (value != null && SelectedTabChanging != null)
                {
                    var args = new TabStripCancelEventArgs(value);
                    SelectedTabChanging(this, args);
                    if (args.Cancel)
                        return;
                }

                _selectedTab = value;
                foreach (var tab in Items.OfType<Tab>())
                    tab.Checked = tab == value;
                var switcher = value == null || value.TabStripPage == null ? null : value.TabStripPage.Parent as TabPageSwitcher;
                if (switcher != null)
                    switcher.SelectedTabStripPage = value.TabStripPage;
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public Tab FirstTab
        {
            get { return Items.OfType<Tab>().FirstOrDefault(); }
        }

        [Browsable(false)]
        public Tab LastTab
        {
            get { return Items.OfType<Tab>().LastOrDefault(); }
        }

        protected override void OnItemAdded(ToolStripItemEventArgs e)
        {
            base.OnItemAdded(e);
            var tab = e.Item as Tab;
            if (tab != null)
                SelectedTab = tab;
        }

        protected override void OnItemRemoved(ToolStripItemEventArgs e)
        {
            base.OnItemRemoved(e);
            if (e.Item == _selectedTab)
                SelectedTab = LastTab;
        }
    }

    /// <summary>
    /// Holds the pages and shows only the selected one.
    /// </summary>
    public class TabPageSwitcher : ContainerControl
    {
        private TabStripPage _selectedTabStripPage;

        [DefaultValue(null)]
        public TabStrip TabStrip { get; set; }

        [DefaultValue(null)]
        public TabStripPage SelectedTabStripPage
        {
            get { return _selectedTabStripPage; }
            set
            {
                _selectedTabStripPage = value;
                foreach (var page in Controls.OfType<TabStripPage>())
                    page.Visible = page == value;
            }
        }

        /// <summary>
        /// Put in front of its siblings, so that when it fills its parent it takes the room that
        /// the docked tab strip leaves, not the room under it.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                BringToFront();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Dock = DockStyle.Fill;
            e.Control.Visible = e.Control == _selectedTabStripPage;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control == _selectedTabStripPage)
                _selectedTabStripPage = null;
        }
    }
}
