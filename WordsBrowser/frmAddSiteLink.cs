/*
 * Lets the user tick the dictionary sites to add. Each site appears with its name, link and a
 * placeholder icon. Once the window is shown, favicons are fetched on a background task and put
 * into the grid, and SelectedSiteLinks gives back the ticked rows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FaviconUriService;
using WordsBrowser.Extensions;
using WordsBrowser.Models;
using WordsBrowser.Properties;

namespace WordsBrowser
{
    /// <summary>
    /// Lists sites to check, each with its name, link and icon; the icons are fetched after the
    /// window opens. OK gives the checked sites.
    /// </summary>
    public class frmAddSiteLink : Form
    {
        public enum Mode
        {
            AddSiteLinks
        }

        private readonly SelGridControlSiteLinkView _selGrid = new SelGridControlSiteLinkView { Dock = DockStyle.Fill };

        public frmAddSiteLink(IEnumerable<SiteLink> siteLinks, Mode mode)
        {
            // Every row starts with the placeholder icon, so the grid has something to draw before
            // the favicons arrive.
            var views = siteLinks.Select(sl => new SiteLinkImageView { Name = sl.Name, Link = sl.Link, Icon = Resources.aboutBlankIcon }).ToList();
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            var btnCancel = new Button { Text = CommonResHelper.GetCancelButtonText(), DialogResult = DialogResult.Cancel, AutoSize = true };

            Text = "Выберите сайты со словарями";
            Size = new Size(700, 300);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(_selGrid);
            this.AddDialogButtons(btnOk, btnCancel);

            var grid = _selGrid.DataGrid;
            // The icon column is added before IniSource, so it is bound through DataPropertyName
            // to each view's Icon.
            grid.Columns.Add(new DataGridViewImageColumn { Name = "Icon", DataPropertyName = "Icon", HeaderText = "", Width = 24 });
            _selGrid.IniSource(views);
            grid.Columns["Parser"].Visible = grid.Columns["ObjectState"].Visible = false;
            grid.Columns["Checked"].HeaderText = "";
            grid.Columns["Name"].HeaderText = "Сайт";
            grid.Columns["Link"].HeaderText = "Ссылка";
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Only the check column stays editable; name, link and icon are read-only.
            foreach (DataGridViewColumn col in grid.Columns)
                col.ReadOnly = col.Name != "Checked";

            var defaultImages = new ImageList();
            defaultImages.Images.Add("aboutBlankIcon.png", Resources.aboutBlankIcon);
            var favicons = new FaviconProvider(defaultImages);
            // The icons are keyed by Link. Two sites with the same link make ToDictionary throw,
            // the continuation is then skipped, and all icons keep the placeholder.
            Shown += (s, e) => Task.Factory
                .StartNew(() => views.ToDictionary(v => v.Link, v => favicons.GetFavicon(v.Link, "aboutBlankIcon.png")))
                .ContinueWith(t =>
                {
                    // The window may be closed before the fetch ends; a disposed grid is left
                    // alone.
                    if (!IsDisposed)
                        _selGrid.FillImages(t.Result);
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public IEnumerable<SiteLink> SelectedSiteLinks
        {
            // Evaluated lazily, so it reflects the ticks at the moment the result is enumerated.
            get { return _selGrid.Source.Where(view => view.Checked); }
        }
    }
}
