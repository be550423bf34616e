/*
 * Drives the main window end to end through its menus, tab manager and dictionary grid, then
 * checks the results both on screen and in the XML data files the program writes. Each test runs
 * its body inside Ui.Run, reaches private controls by field name through Ui.Field, and reads state
 * back through the small helpers at the top. Favourites are added before the window is built, so
 * the favourites menu lists them in the order given. The last two tests change saved settings and
 * the site list file, and put them back in finally blocks so later tests start from the defaults.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using AK.WinForms.Utility.Tabs;
using WordsBrowser.Common;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using WordsBrowser.Models;
using WordsBrowser.Properties;
using Xunit;

namespace WordsBrowser.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// The browser is looked up afresh on each call, so it always follows whichever tab is
        /// selected at that moment.
        /// </summary>
        private static WebBrowser CurrentBrowser(WBrowser main)
        {
            return Ui.Field<ucTabManager>(main, "_tabs").SelectedControl.GetBrowser();
        }

        /// <summary>
        /// As the first test relies on, index 0 is the first address passed to Ui.AddFavourites,
        /// and later entries follow in the same order.
        /// </summary>
        private static ToolStripItem Favourite(WBrowser main, int index)
        {
            return Ui.Field<ToolStripMenuItem>(main, "_tsmiFavourites").DropDownItems[index];
        }

        /// <summary>
        /// Every stored Word is returned in document order, so a word recorded twice would appear
        /// twice and the tests can check both order and uniqueness.
        /// </summary>
        private static string[] StoredWords()
        {
            return XDocument.Load(Ui.DataFile("PeriodWordLinks.xml")).Descendants("Word").Select(w => w.Value).ToArray();
        }

        [Fact]
        public void TabsOpenSwitchAndClose()
        {
            Ui.Run(() =>
            {
                // Each favourite click below opens a new tab and selects it, so after both clicks
                // the second address is the one shown.
                Ui.AddFavourites("http://example.org/a", "http://example.org/b");
                var main = Ui.NewMainWindow(out _);
                var tabs = Ui.Field<ucTabManager>(main, "_tabs");
                var strip = Ui.Field<TabStrip>(tabs, "MainTabStrip");
                Favourite(main, 0).PerformClick();
                Favourite(main, 1).PerformClick();
                Assert.Equal("http://example.org/b", CurrentBrowser(main).Url.ToString());

                // Selecting the first tab by its strip button switches the current browser back to
                // the first address.
                strip.FirstTab.PerformClick();
                Assert.Equal("http://example.org/a", CurrentBrowser(main).Url.ToString());

                // Close acts on the selected tab, so the first page closes and the remaining tab,
                // with the second address, becomes current.
                Ui.Field<ToolStripMenuItem>(tabs, "closeTabToolStripMenuItem").PerformClick();
                Assert.Single(strip.Items.OfType<Tab>());
                Assert.Equal("http://example.org/b", CurrentBrowser(main).Url.ToString());

                // A further tab is opened so that close-all has more than one tab to remove;
                // afterwards no tab is left and SelectedControl is null.
                Favourite(main, 0).PerformClick();
                Ui.Field<ToolStripMenuItem>(tabs, "toolStripMenuItemCloseAll").PerformClick();
                Assert.Empty(strip.Items.OfType<Tab>());
                Assert.Null(tabs.SelectedControl);

                // Clearing an event kept in the component's list drops its handlers only.
                var browser = new KeyedEventBrowser();
                // A handler is attached so that the keyed list holds something for ClearEvents to
                // drop.
                browser.PageShown += (s, e) => { };
                browser.ClearEvents("PageShown");
                Assert.Null(browser.PageShownHandlers);
                // The static key field must still be set after the clear, which shows that only
                // the handlers were removed.
                Assert.NotNull(KeyedEventBrowser.Key);
            });
        }

        /// <summary>
        /// Keeps its PageShown handlers in the Events list inherited from Component, under a
        /// private static key object, so clearing by event name has to find them there rather than
        /// in a plain delegate field.
        /// </summary>
        private class KeyedEventBrowser : WebBrowser
        {
            private static readonly object EVENT_PAGESHOWN = new object();
            /// <summary>
            /// Holds the same object as EVENT_PAGESHOWN, so the test can look up the handler list
            /// and check that the key survives the clear.
            /// </summary>
            public static readonly object Key = EVENT_PAGESHOWN;

            public event System.EventHandler PageShown
            {
                add { Events.AddHandler(EVENT_PAGESHOWN, value); }
                remove { Events.RemoveHandler(EVENT_PAGESHOWN, value); }
            }

            /// <summary>
            /// Reads the delegate currently stored under the key, which is null once no handler is
            /// left.
            /// </summary>
            public System.Delegate PageShownHandlers => Events[Key];
        }

        [Fact]
        public void NavigationRecordsEachWordAndLinkOnceInTodaysList()
        {
            Ui.Run(() =>
            {
                // The start page yields no word, so only the wiktionary addresses navigated below
                // add entries.
                Ui.AddFavourites("http://example.org/");
                var main = Ui.NewMainWindow(out _);
                Favourite(main, 0).PerformClick();
                var browser = CurrentBrowser(main);
                browser.Navigate("https://en.wiktionary.org/wiki/apple");
                browser.Navigate("https://en.wiktionary.org/wiki/pear");
                // Returning to apple is the duplicate case: the stored list and the grid must
                // still hold apple once, in first-seen order, apple then pear.
                browser.Navigate("https://en.wiktionary.org/wiki/apple");

                Assert.Equal(new[] { "apple", "pear" }, StoredWords());
                // The dictionary panel's grid is bound to DictWordLink rows, so each row's Word is
                // read through DataBoundItem.
                var grid = Ui.Field<DataGridView>(Ui.Field<ucDictionary>(main, "_ucDictionary"), "dgv");
                Assert.Equal(new[] { "apple", "pear" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((DictWordLink)r.DataBoundItem).Word));
            });
        }

        [Fact]
        public void WordListOpensItsLinkAndAddsTheRightClickedWordToTraceable()
        {
            Ui.Run(() =>
            {
                // Opening the apple page through the favourite records apple as row 0, and the
                // later navigation records pear as row 1.
                Ui.AddFavourites("https://en.wiktionary.org/wiki/apple");
                var main = Ui.NewMainWindow(out _);
                Favourite(main, 0).PerformClick();
                CurrentBrowser(main).Navigate("https://en.wiktionary.org/wiki/pear");
                var dict = Ui.Field<ucDictionary>(main, "_ucDictionary");
                var grid = Ui.Field<DataGridView>(dict, "dgv");

                // OnCellContentClick is raised directly on row 0's HyperLink cell, as a link click
                // would raise it, and the word's link opens in a second tab.
                Ui.Call(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(grid.Columns["HyperLink"].Index, 0));
                Assert.Equal(2, Ui.Field<TabStrip>(Ui.Field<ucTabManager>(main, "_tabs"), "MainTabStrip").Items.OfType<Tab>().Count());

                var addItem = Ui.Field<ToolStripMenuItem>(dict, "addTraceableToolStripMenuItem");
                // The right-click must select the row under the pointer, because the add command
                // acts on the right-clicked word.
                Ui.ClickCell(grid.Rows[1].Cells["HyperLink"], MouseButtons.Right);
                Assert.True(grid.Rows[1].Selected);
                // The first add of pear succeeds; the identical right-click and add that follow
                // try the same word again and get the word-exists notice.
                Ui.WithMessages(DialogResult.OK, () => addItem.PerformClick());
                Ui.ClickCell(grid.Rows[1].Cells["HyperLink"], MouseButtons.Right);
                Ui.WithMessages(DialogResult.OK, () => addItem.PerformClick());

                // A right-click below the rows hands no word to the menu.
                Ui.Click(grid, 20, grid.Height - 10, MouseButtons.Right);
                // Because this add has no word, it shows no message, which is why exactly two
                // messages are expected.
                Ui.WithMessages(DialogResult.OK, () => addItem.PerformClick());

                // Only the first two adds produced a message: success first, then the notice that
                // the word already exists.
                Assert.Equal(new[] { TracingConsts.ADDTOTRACE_SUCCESS, TracingConsts.WORDEXISTS }, Ui.Messages);
                var pear = (DictWordLink)grid.Rows[1].DataBoundItem;
                var repeats = XDocument.Load(Ui.DataFile("Repeats.xml"));
                Assert.Equal("pear", pear.Word);
                // Tracing gives pear a non-zero Id, and Repeats.xml then holds a single record
                // under that Id at level 1, the level a newly traced word starts at.
                Assert.NotEqual(0L, pear.Id);
                Assert.Equal(pear.Id.ToString(), repeats.Descendants("Id").Single().Value);
                Assert.Equal("1", repeats.Descendants("SR").Single().Value);

                // The refresh panel shows only where it is asked for.
                Assert.True(Ui.Field<Panel>(dict, "pnDetails").Visible);
                // A ucDictionary created directly and added to the form keeps its details panel
                // hidden, unlike the one the main window sets up.
                var plain = new ucDictionary();
                main.Controls.Add(plain);
                Assert.False(Ui.Field<Panel>(plain, "pnDetails").Visible);
            });
        }

        [Fact]
        public void FavouritesOpenAndTheCurrentPageIsAdded()
        {
            Ui.Run(() =>
            {
                Ui.AddFavourites("http://example.org/");
                var main = Ui.NewMainWindow(out _);
                Favourite(main, 0).PerformClick();
                CurrentBrowser(main).Navigate("http://example.org/page");
                // Adds the page in the selected tab to the favourites, so SiteLinks.xml then lists
                // the start page and the new page in that order.
                Ui.Field<ToolStripMenuItem>(Ui.Field<ucTabManager>(main, "_tabs"), "toolStripMenuItemAddFavor").PerformClick();

                var links = XDocument.Load(Ui.DataFile("SiteLinks.xml")).Descendants("Link").Select(e => e.Value);
                Assert.Equal(new[] { "http://example.org/", "http://example.org/page" }, links);
                // The new favourite appears second in the menu and opens its own page.
                Favourite(main, 1).PerformClick();
                Assert.Equal("http://example.org/page", CurrentBrowser(main).Url.ToString());

                // A site renamed before the save is saved once, with its new name.
                var sites = new SiteLinkService(new SiteLinkXmlFileDataAccessFactory());
                var site = new SiteLink { Name = "c", Link = "http://example.org/c" };
                sites.Add(site);
                site.Name = "C";
                // Update is called on a site that has been added but not yet saved, so the single
                // save must write one record that carries the new name.
                sites.Update(site);
                sites.SaveChanges();
                Assert.Equal("C", XDocument.Load(Ui.DataFile("SiteLinks.xml")).Descendants("Name").Last().Value);
            });
        }

        [Fact]
        public void ParserSwitchedOffIsNotAskedAndTheChoiceIsKept()
        {
            Ui.Run(() =>
            {
                Ui.AddFavourites("http://example.org/");
                var main = Ui.NewMainWindow(out _);
                // The first entry of the parsers menu starts checked, so the Wiktionary parser is
                // in use by default.
                var parser = (ToolStripMenuItem)Ui.Field<ToolStripMenuItem>(main, "_tsmiParsers").DropDownItems[0];
                Assert.True(parser.Checked);
                try
                {
                    // Unchecking it removes Wiktionary from ParsersInUse, and a wiktionary page
                    // then records no word.
                    parser.PerformClick();
                    Assert.DoesNotContain("Wiktionary", Settings.Default.ParsersInUse);
                    Favourite(main, 0).PerformClick();
                    CurrentBrowser(main).Navigate("https://en.wiktionary.org/wiki/apple");
                    Assert.Empty(StoredWords());

                    // Checking it again puts the name back, and the same navigation now records
                    // apple.
                    parser.PerformClick();
                    Assert.Contains("Wiktionary", Settings.Default.ParsersInUse);
                    CurrentBrowser(main).Navigate("https://en.wiktionary.org/wiki/apple");
                    Assert.Equal(new[] { "apple" }, StoredWords());
                }
                finally
                {
                    // Reset returns ParsersInUse to its defaults, so the next tests find the
                    // parser switched on even when an assert failed.
                    Settings.Default.Reset();
                }
            });
        }
    
        /// <summary>
        /// Points the Wiktionary site of SupSiteLink.xml at a server on this machine that gives a
        /// red favicon, or at a closed port, for the body; the file is put back afterwards.
        /// </summary>
        private static void WithLocalSite(bool serveFavicon, System.Action body)
        {
            var supSiteLink = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SupSiteLink.xml");
            var original = File.ReadAllText(supSiteLink);
            // Port 0 makes the system choose a free port. The listener is stopped at once so that
            // HttpListener can take the address, or so it stays closed when no server is wanted.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var site = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var server = new HttpListener();
            if (serveFavicon)
            {
                // The icon is a plain red 16 by 16 PNG, so any pixel of it, the centre included,
                // is red.
                var icon = new MemoryStream();
                using (var red = new Bitmap(16, 16))
                {
                    using (var g = Graphics.FromImage(red))
                        g.Clear(Color.Red);
                    red.Save(icon, ImageFormat.Png);
                }
                server.Prefixes.Add(site);
                server.Start();
                Task.Run(() =>
                {
                    while (server.IsListening)
                    {
                        var context = server.GetContext();
                        // Every request gets the icon bytes, but only /favicon.ico gets status
                        // 200; every other path answers 404.
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/favicon.ico" ? 200 : 404;
                        // ToArray copies the whole buffer whatever the stream position, which Save
                        // left at the end.
                        context.Response.OutputStream.Write(icon.ToArray(), 0, (int)icon.Length);
                        context.Response.Close();
                    }
                });
            }
            try
            {
                var doc = XDocument.Parse(original);
                // Only the first site whose PluginName is Wiktionary is pointed at the local
                // address, and the file is saved before the body runs so the window reads the
                // changed link.
                doc.Descendants("SiteLinkOrdered").First(e => e.Element("PluginName").Value == "Wiktionary").Element("Link").Value = site;
                doc.Save(supSiteLink);
                body();
            }
            finally
            {
                // The original text is written back even when the body throws, so later tests see
                // the real site list.
                File.WriteAllText(supSiteLink, original);
                if (serveFavicon)
                    server.Stop();
            }
        }

        private static Color IconCentre(WBrowser main)
        {
            // The toolbar image is read only once the holder's SiteLinkImages is set, and it is
            // sampled at pixel 8,8, the centre of a 16 pixel icon.
            var holder = Ui.Field<InitSiteImagesDTO>(main, "_siteImagesDTO").SiteLinkImagesHolder;
            Ui.WaitFor(() => holder.SiteLinkImages != null);
            return ((Bitmap)Ui.Field<ToolStrip>(main, "_tsSites").Items[0].Image).GetPixel(8, 8);
        }

        [Fact]
        public void SiteToolbarShowsFaviconsAndKeepsCheckStates()
        {
            Ui.Run(() =>
            {
                try
                {
                    // First run, with the favicon served: the first toolbar button shows red, and
                    // the site button and the first find-on-site item are clicked before the
                    // window is disposed; both settings lists then hold Wiktionary.
                    WithLocalSite(true, () =>
                    {
                        var main = Ui.NewMainWindow(out _);
                        Assert.Equal(Color.Red.ToArgb(), IconCentre(main).ToArgb());
                        Ui.Field<ToolStrip>(main, "_tsSites").Items[0].PerformClick();
                        Ui.Field<ToolStripMenuItem>(main, "_tsmiFindOnSite").DropDownItems[0].PerformClick();
                        main.Dispose();
                    });
                    Assert.Equal(new[] { "Wiktionary" }, Settings.Default.ParsersForFindCash);
                    Assert.Equal(new[] { "Wiktionary" }, Settings.Default.ParsersForFindOnSite);

                    // Second run, with the port closed: no icon arrives, so the centre pixel is
                    // fully transparent, while both check states are rebuilt from the saved
                    // settings.
                    WithLocalSite(false, () =>
                    {
                        var main = Ui.NewMainWindow(out _);
                        Assert.Equal(0, IconCentre(main).A);
                        Assert.True(((ToolStripButton)Ui.Field<ToolStrip>(main, "_tsSites").Items[0]).Checked);
                        Assert.True(((ToolStripMenuItem)Ui.Field<ToolStripMenuItem>(main, "_tsmiFindOnSite").DropDownItems[0]).Checked);
                    });
                }
                finally
                {
                    // Reset clears the saved lists whatever the asserts did.
                    Settings.Default.Reset();
                }
            });
        }
    }
}
