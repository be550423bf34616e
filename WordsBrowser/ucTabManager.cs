/*
 * Hosts a tab strip of headers above a page switcher that shows one page per tab. AddNewTab wraps
 * a control in a new page, adds the page to the switcher and adds a Tab to the strip. Closing
 * disposes the selected page. The tab-change handlers share FJustAddedTab and FPreviousTab, so
 * closing a freshly opened tab returns to the tab that was selected before it. SelectedChanged,
 * Closed and AddToFavourites report selection changes, close-all and the bookmark button.
 */
using System;
using System.Linq;
using AK.WinForms.Utility.Tabs;
using System.Windows.Forms;
using AK.WinForms.Utility;
using System.Threading.Tasks;

namespace WordsBrowser
{
    public partial class ucTabManager : UserControl
    {
        public class TabStripPageEventArgs : EventArgs
        {
            public TabStripPageEventArgs(TabStripPage selected)
            {
                Selected = selected;
            }

            public TabStripPage Selected { get; set; }
        }

        public event EventHandler<TabStripPageEventArgs> SelectedChanged;

        public event EventHandler Closed;

        public event EventHandler AddToFavourites;

        /// <summary>
        /// Set by AddNewTab and cleared after every completed selection change, so it marks only
        /// the tab added since the last change.
        /// </summary>
        Tab FJustAddedTab;
        /// <summary>
        /// The tab that was selected when FJustAddedTab became selected. It is cleared as soon as
        /// any other tab is selected.
        /// </summary>
        Tab FPreviousTab;

        public ucTabManager()
        {
            InitializeComponent();

            // The designer adds only the strip to Controls, so the switcher is parented and docked
            // to fill the area here.
            tabPageSwitcher2.Parent = this;
            tabPageSwitcher2.Dock = DockStyle.Fill;
        }

        public Tab AddControl(Control control, string text)
        {
            control.BringToFront();

            return AddNewTab(control, text);
        }

        public Tab AddNewTab(Control content, string caption)
        {
            var NewTabPage = new TabStripPage();

            var MyTab = new Tab();

            if (content != null)
            {
                content.Dock = DockStyle.Fill;

                // When the content is disposed, its page and every control on that page are
                // disposed with it, so the tab does not outlive its content.
                content.Disposed += delegate
                {
                    NewTabPage.Dispose();
                    foreach (Control c in NewTabPage.Controls)
                    {
                        var cd = c as IDisposable;
                        if (cd != null)
                            cd.Dispose();
                    }
                };

                NewTabPage.Controls.Add(content);
            }

            // Null and empty captions both become string.Empty.
            MyTab.Text = !string.IsNullOrEmpty(caption) ? caption : string.Empty;
            MyTab.TabStripPage = NewTabPage;

            MyTab.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            MyTab.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            MyTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            tabPageSwitcher2.Controls.Add(NewTabPage);

            FJustAddedTab = MyTab;

            MainTabStrip.Items.Add(MyTab);

            return MyTab;
        }

        public void CloseTab()
        {
            actCloseTab_OnExecute();
        }

        #region event dispatchers

        protected void OnSelectedChanged(TabStripPageEventArgs e)
        {
            if (SelectedChanged != null)
                SelectedChanged(this, e);
        }

        protected void OnAddToFavourites(EventArgs e)
        {
            if (AddToFavourites != null)
                AddToFavourites(this, e);
        }

        protected void OnClosed(EventArgs e)
        {
            if (Closed != null)
                Closed(this, e);
        }

        #endregion

        private void MainTabStrip_SizeChanged(object sender, EventArgs e)
        {
            closeTabToolStripMenuItem.Height = MainTabStrip.DisplayRectangle.Height - 2;
        }

        private void MainTabStrip_SelectedTabChanging(object sender, TabStripCancelEventArgs e)
        {
            var newpage = e.Tab.TabStripPage;

            // FPreviousTab is recorded only while the just-added tab is being selected, and only
            // if the change is not cancelled and the tab has a page.
            if (newpage != null && !e.Cancel && e.Tab == FJustAddedTab)

                FPreviousTab = MainTabStrip.SelectedTab;
        }

        private void MainTabStrip_SelectedTabChanged(object sender, EventArgs e)
        {
            OnSelectedChanged(new TabStripPageEventArgs(tabPageSwitcher2.SelectedTabStripPage));

            if (MainTabStrip.SelectedTab != null)
            {
                // Any selection other than the just-added tab ends the chance to return, so a
                // close then performs no return click.
                if (MainTabStrip.SelectedTab != FJustAddedTab)
                    FPreviousTab = null;
            }
            else
            {
                FPreviousTab = null;
            }

            FJustAddedTab = null;
        }

        private void actCloseTab_OnExecute()
        {
            // When no page is selected, nothing happens.
            var TS = tabPageSwitcher2.SelectedTabStripPage;
            if (TS != null)
            {
                LockWindowRedraw LWD = null;
                // LWD stays null unless the switcher holds exactly two controls. A using block on
                // null is legal and disposes nothing.
                if (tabPageSwitcher2.Controls.Count == 2)
                    LWD = new LockWindowRedraw(this, true);
                using (LWD)
                {
                    MainTabStrip.SuspendLayout();
                    try
                    {
                        // FPreviousTab is copied before Dispose, because disposing the page can
                        // change the selection, and the tab-change handlers may then clear the
                        // field.
                        var PrevTab = FPreviousTab;

                        TS.Dispose();

                        // check is there a tab to close and if there is visible that.
                        if (PrevTab != null)
                            PrevTab.PerformClick();
                    }
                    finally
                    {
                        MainTabStrip.ResumeLayout();
                    }
                }
            }
        }

        // close the current tab
        private void closeTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            actCloseTab_OnExecute();
        }

        public Tab GetFirstTab()
        {
            return MainTabStrip.FirstTab;
        }

        public Tab GetLastTab()
        {
            return MainTabStrip.LastTab;
        }

        private void toolStripMenuItemCloseAll_Click(object sender, EventArgs e)
        {
            #region

            // The tab count is taken once. Each pass closes the selected page only, so a pass with
            // no selection does nothing.
            var tabs = MainTabStrip.Items.OfType<Tab>().Count();

            for (var i = 0; i < tabs; i++)
            {
                actCloseTab_OnExecute();
            }

            OnClosed(System.EventArgs.Empty);

            #region Call minimize garbage work

            // Minimize memory usage and get all memory back.

            Task.Factory.StartNew(Utils.MinimizeRelease);

            #endregion

            #endregion
        }

        private void toolStripMenuItemAddFavor_Click(object sender, EventArgs e)
        {
            #region

            OnAddToFavourites(EventArgs.Empty);

            #endregion
        }

        public Control SelectedControl
        {
            get
            {
                if (MainTabStrip.SelectedTab != null)
                {
                    // Returns the first control on the selected tab's page, which is the content
                    // given to AddNewTab. Returns null when no tab is selected.
                    return MainTabStrip.SelectedTab.TabStripPage.Controls.Cast<Control>().FirstOrDefault();
                }

                return null;
            }
        }
    }
}
