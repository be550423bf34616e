/*
 * UI tests that drive the dictionary, today's words and sources windows through the main menu
 * against seeded XML data files. They check both the grids and the records stored on disk. Each
 * test runs inside Ui.Run, seeds data, opens a new main window and reaches private controls by
 * field name. The helpers here find a row by its word, tick rows, open the word card through the
 * card button and read one stored record by id. Dialogs and message boxes are answered through
 * Ui.WithDialogs and Ui.WithMessages, and the texts shown are read back from Ui.Messages.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AK.WinForms.Utility.Tabs;
using AK.WinForms.Utility.UserControls;
using WordsBrowser.Cards;
using WordsBrowser.Extensions;
using WordsBrowser.Properties;
using Xunit;

namespace WordsBrowser.Tests
{
    public class DictionaryWindowTests
    {
        /// <summary>
        /// Clicks the item at menuIndex in the first top-level menu. It takes the last open form of
        /// type T, so an earlier window of the same type is not returned.
        /// </summary>
        private static T Open<T>(WBrowser main, int menuIndex) where T : Form
        {
            ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[menuIndex].PerformClick();
            return Application.OpenForms.OfType<T>().Last();
        }

        private static DataGridView Grid(Form frm)
        {
            // Both the dictionary and the sources windows keep their grid in a field named
            // selGrid, so this serves either.
            return Ui.Field<SelGridControlDictWordLink>(frm, "selGrid").DataGrid;
        }

        private static string[] Words(Form frm)
        {
            // Rows are read in display order, so the result shows the current filter and sort.
            return Grid(frm).Rows.Cast<DataGridViewRow>().Select(r => ((DictWordLink)r.DataBoundItem).Word).ToArray();
        }

        private static DataGridViewRow Row(Form frm, string word)
        {
            // First throws when no row has the word, which fails the test at once.
            return Grid(frm).Rows.Cast<DataGridViewRow>().First(r => ((DictWordLink)r.DataBoundItem).Word == word);
        }

        private static void Check(Form frm, params string[] words)
        {
            // Clicks the check cell of each word in the order given.
            foreach (var word in words)
                Ui.ClickCell(Row(frm, word).Cells["Checked"]);
        }

        private static void OpenCard(Form frm, string word, Action<frmDictWordLink> edit)
        {
            // The current cell picks the row that the card button opens. edit receives the card
            // window and must close it itself.
            Grid(frm).CurrentCell = Row(frm, word).Cells["Word"];
            Ui.WithDialogs(edit, DialogResult.OK, () => Ui.Field<Button>(frm, "btnChangeSR").PerformClick());
        }

        private static XElement Stored(string file, long id)
        {
            // The file is reloaded on every call, so the result shows what was saved. It takes the
            // first element at any depth whose local name starts with Word and whose Id child
            // matches, and returns null when there is none.
            return XDocument.Load(Ui.DataFile(file)).Descendants().FirstOrDefault(e => e.Name.LocalName.StartsWith("Word") && e.Element("Id") != null && e.Element("Id").Value == id.ToString());
        }

        private static string[] TabLinks(WBrowser main)
        {
            var strip = Ui.Field<TabStrip>(Ui.Field<ucTabManager>(main, "_tabs"), "MainTabStrip");
            // Reads, in tab order, the address of the browser on each tab page.
            return strip.Items.OfType<Tab>().Select(t => ((Control)t.TabStripPage.Controls[0]).GetBrowser().Url.ToString()).ToArray();
        }

        [Fact]
        public void ModesFiltersFindAndSortKeptOnRefresh()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = Open<frmDictionary>(Ui.NewMainWindow(out _), 0);
                var mode = Ui.Field<ComboBox>(frm, "cmbRepeatType");
                // With no filter, all four seeded words are listed alphabetically.
                Assert.Equal(new[] { "apple", "cherry", "pear", "plum" }, Words(frm));

                Ui.Field<ComboBox>(frm, "cmbHosts").SelectedItem = "www.lingvolive.com";
                Assert.Equal(new[] { "cherry" }, Words(frm));

                mode.SelectedValue = RepeatWordsOrderType.WithTranslateOrSentence;
                // apple is back in the list, so the host filter chosen before does not narrow the
                // list in this mode.
                Assert.Equal(new[] { "apple", "cherry" }, Words(frm));

                mode.SelectedValue = RepeatWordsOrderType.Traceable;
                Assert.Equal(new[] { "apple", "pear" }, Words(frm));
                // Cast to short because SelectedValue is matched with Equals, and a boxed int
                // would not equal the combo's value.
                Ui.Field<ComboBox>(frm, "cmbTraceableType").SelectedValue = (short)3;
                Assert.Equal(new[] { "pear" }, Words(frm));

                mode.SelectedValue = RepeatWordsOrderType.All;
                Grid(frm).Sort(Grid(frm).Columns["Word"], ListSortDirection.Descending);
                Ui.Field<Button>(frm, "btnRefresh").PerformClick();
                // The descending sort made just before Refresh must survive it.
                Assert.Equal(new[] { "plum", "pear", "cherry", "apple" }, Words(frm));

                var findBox = Ui.Field<ucFindBox>(frm, "ucFBWords");
                findBox.Controls.OfType<TextBox>().Single().Text = "che";
                // OnFind is protected, so it is invoked by reflection. The current row moves to
                // the match; the list is not filtered.
                Ui.Call(findBox, typeof(ucFindBox), "OnFind");
                Assert.Equal("cherry", ((DictWordLink)Grid(frm).CurrentRow.DataBoundItem).Word);
            });
        }

        [Fact]
        public void ChoicesMadeWithTheKeysStayOnRefresh()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = Open<frmDictionary>(Ui.NewMainWindow(out _), 0);
                var mode = Ui.Field<ComboBox>(frm, "cmbRepeatType");
                var level = Ui.Field<ComboBox>(frm, "cmbTraceableType");
                Func<object[]> levels = () => Grid(frm).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SR"].FormattedValue).ToArray();

                Ui.PressKey(mode, Keys.Down);
                // Down moves the mode one entry and Return applies it. Here that is the traced
                // mode, so the two traced words' levels are shown.
                Ui.PressKey(mode, Keys.Return);
                Assert.Equal(new object[] { "Не помню", "Легко" }, levels());

                Ui.PressKey(level, Keys.Down);
                Ui.PressKey(level, Keys.Return);
                // Refresh must keep the level chosen with the keys, which leaves one word.
                Ui.Field<Button>(frm, "btnRefresh").PerformClick();
                Assert.Equal(new object[] { "Не помню" }, levels());

                Ui.PressKey(mode, Keys.Down);
                // Down alone, without Return, already changes CurRepeatType.
                Assert.Equal(RepeatWordsOrderType.WithTranslateOrSentence, frm.CurRepeatType);
                Ui.PressKey(mode, Keys.Up);
                // Coming back with Up shows both levels again, so the level choice is not kept
                // across the mode change.
                Assert.Equal(new object[] { "Не помню", "Легко" }, levels());
            });
        }

        [Fact]
        public void CardSavesTranslationAndLevel()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = Open<frmDictionary>(Ui.NewMainWindow(out _), 0);
                OpenCard(frm, "apple", card =>
                {
                    Assert.Equal("яблоко", card.txtTranslationWord.Text);
                    card.txtTranslationWord.Text = "яблочко";
                    // The level is picked by the caption of its button inside ucRepManager, and
                    // that choice is stored as SR 2.
                    Ui.Find<Button>(card.ucRepManager, "Хорошо").PerformClick();
                    card.AcceptButton.PerformClick();
                });

                // The translation and the level are saved in separate files under the same word
                // id.
                Assert.Equal("яблочко", Stored("Translation.xml", 1).Element("TW").Value);
                Assert.Equal("2", Stored("Repeats.xml", 1).Element("SR").Value);

                // A first translation of a stored word keeps its example and source too.
                OpenCard(frm, "pear", card =>
                {
                    card.txtTranslationWord.Text = "груша";
                    card.txtWordSentence.Text = "A ripe pear.";
                    // The sources load asynchronously: the empty entry plus the one seeded source
                    // must arrive before selecting. 3L matches the long source ids.
                    Ui.WaitFor(() => card.cmbSrcs.Items.Count == 2);
                    card.cmbSrcs.SelectedValue = 3L;
                    card.AcceptButton.PerformClick();
                });
                Assert.Equal("A ripe pear.", Stored("Translation.xml", 2).Element("Sen").Value);
                Assert.Equal("3", Stored("Translation.xml", 2).Element("SrcId").Value);
            });
        }

        [Fact]
        public void CardRefusesAnEmptyWordAndASourceWithoutTranslationAndCancelKeepsTheRow()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = Open<frmDictionary>(Ui.NewMainWindow(out _), 0);
                OpenCard(frm, "plum", card =>
                {
                    card.txtWord.Text = "";
                    // The empty word is refused, and the card stays open for the next try.
                    card.AcceptButton.PerformClick();
                    card.txtWord.Text = "plums";
                    Ui.WaitFor(() => card.cmbSrcs.Items.Count == 2);
                    card.cmbSrcs.SelectedValue = 3L;
                    // A source with neither a translation nor an example is refused too.
                    card.AcceptButton.PerformClick();
                    Assert.True(card.Visible);
                    card.CancelButton.PerformClick();
                });

                // Each refused OK produced exactly one message, in order.
                Assert.Equal(new[] { "Слово не должно быть пустым!", "При заполненном источнике должен быть указан перевод или пример!" }, Ui.Messages);
                // Cancel after the failed attempts leaves the stored word and its translation
                // untouched.
                Assert.Equal("plum", Stored("PeriodWordLinks.xml", 4).Element("Word").Value);
                Assert.Contains("plum", Words(frm));
                Assert.Null(Stored("Translation.xml", 4));
            });
        }

        [Fact]
        public void ClearedLevelLeavesRepeatsAndASiteMovesToTheSources()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var main = Ui.NewMainWindow(out _);
                var frm = Open<frmDictionary>(main, 0);
                OpenCard(frm, "pear", card =>
                {
                    Ui.Find<Button>(card, "Не отслеживать").PerformClick();
                    card.AcceptButton.PerformClick();
                });
                // Clearing the level removes only this word's repeat record.
                Assert.Null(Stored("Repeats.xml", 2));
                Assert.NotNull(Stored("Repeats.xml", 1));

                OpenCard(frm, "plum", card =>
                {
                    Ui.Find<CheckBox>(card, "Это сайт").Checked = true;
                    card.AcceptButton.PerformClick();
                });
                // A word marked as a site leaves the dictionary list and is listed among the
                // sources after the seeded one.
                Assert.DoesNotContain("plum", Words(frm));
                Assert.Equal("1", Stored("PeriodWordLinks.xml", 4).Element("IsSite").Value);
                Assert.Equal(new[] { "Main page", "plum" }, Words(Open<frmSources>(main, 2)));
            });
        }

        [Fact]
        public void DeleteRemovesAllRecordsOfTheCheckedWordsOnly()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = Open<frmDictionary>(Ui.NewMainWindow(out _), 0);
                Check(frm, "apple", "plum");
                // Delete asks for confirmation; Yes is given.
                Ui.WithMessages(DialogResult.Yes, () => Ui.Field<Button>(frm, "btnDelete").PerformClick());

                // Every record of the ticked words goes, in all three files, while the unticked
                // words keep theirs.
                Assert.Equal(new[] { "cherry", "pear" }, Words(frm));
                Assert.Null(Stored("PeriodWordLinks.xml", 1));
                Assert.Null(Stored("PeriodWordLinks.xml", 4));
                Assert.Null(Stored("Repeats.xml", 1));
                Assert.Null(Stored("Translation.xml", 1));
                Assert.NotNull(Stored("PeriodWordLinks.xml", 2));
                Assert.NotNull(Stored("Repeats.xml", 2));
                Assert.NotNull(Stored("Translation.xml", 5));
            });
        }

        [Fact]
        public void RemoveFromTraceableKeepsTheOtherTracedWords()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = Open<frmDictionary>(Ui.NewMainWindow(out _), 0);
                Ui.Field<ComboBox>(frm, "cmbRepeatType").SelectedValue = RepeatWordsOrderType.Traceable;
                Check(frm, "apple");
                // The button becomes usable once a word is ticked in the traced mode.
                Assert.True(Ui.Field<Button>(frm, "btnDelFromTraceable").Enabled);
                Ui.Field<Button>(frm, "btnDelFromTraceable").PerformClick();

                Assert.Equal(new[] { "pear" }, Words(frm));
                // Only the repeat record goes; the word itself stays stored.
                Assert.Null(Stored("Repeats.xml", 1));
                Assert.NotNull(Stored("PeriodWordLinks.xml", 1));
            });
        }

        [Fact]
        public void TodaysWordsDeletedOrEditedLeaveTheMainListAndOtherDays()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var doc = XDocument.Load(Ui.DataFile("PeriodWordLinks.xml"));
                // Two words are added under today's date, so the today's window shows just them.
                doc.Root.Add(Seed.Period(DateTime.Today, Seed.Link(8, "fig", Seed.Wiki + "fig"), Seed.Link(9, "date", Seed.Wiki + "date")));
                doc.Save(Ui.DataFile("PeriodWordLinks.xml"));
                var main = Ui.NewMainWindow(out _);
                var list = Ui.Field<DataGridView>(Ui.Field<ucDictionary>(main, "_ucDictionary"), "dgv");
                var frm = Open<frmDictionary>(main, 1);
                Assert.Equal(new[] { "date", "fig" }, Words(frm));

                Check(frm, "fig");
                Ui.WithMessages(DialogResult.Yes, () => Ui.Field<Button>(frm, "btnDelete").PerformClick());
                OpenCard(frm, "date", card =>
                {
                    card.txtWord.Text = "dates";
                    card.AcceptButton.PerformClick();
                });

                // The main window's own list follows the delete and the rename.
                Assert.Equal(new[] { "dates" }, list.Rows.Cast<DataGridViewRow>().Select(r => ((DictWordLink)r.DataBoundItem).Word));
                // Counts the saved WordLink elements that have no IsSite child, after the delete
                // and the rename.
                Assert.Equal(4, XDocument.Load(Ui.DataFile("PeriodWordLinks.xml")).Descendants("WordLink").Count(e => e.Element("IsSite") == null) - 1);
            });
        }

        [Fact]
        public void LinksOpenInNewTabsOrInTheBottomPanel()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var main = Ui.NewMainWindow(out _);
                var frm = Open<frmDictionary>(main, 0);
                var grid = Grid(frm);
                // OnCellContentClick is protected, so the link cell click is raised by reflection.
                Ui.Call(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(grid.Columns["HyperLink"].Index, Row(frm, "apple").Index));
                Check(frm, "pear", "plum");
                Ui.Field<Button>(frm, "btnShowSelWords").PerformClick();
                // Tabs open in the order of the clicks: the single link first, then the ticked
                // words.
                Assert.Equal(new[] { Seed.Wiki + "apple", Seed.Wiki + "pear", Seed.Wiki + "plum" }, TabLinks(main));

                try
                {
                    var find = Ui.Field<ToolStripSplitButton>(frm, "toolStripSplitButtonDictFind");
                    find.ShowDropDown();
                    Ui.WaitFor(() => find.DropDownItems.Count == 2);
                    // The second drop-down entry switches links to the bottom panel and sets the
                    // saved setting.
                    find.DropDownItems[1].PerformClick();
                    Assert.True(Settings.Default.DictWordsOpenBelow);

                    Ui.Call(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(grid.Columns["HyperLink"].Index, Row(frm, "cherry").Index));
                    var page = Ui.Field<ucTabManager>(main, "_tabs").SelectedControl;
                    Assert.True(page.IsBottomVisible());
                    Assert.Equal(Seed.Cherry, ((WebBrowser)page.GetPanel().Controls[0]).Url.ToString());
                    // In this mode the link opens below the current page, and no new tab is added.
                    Assert.Equal(3, TabLinks(main).Length);
                    find.HideDropDown();
                }
                finally
                {
                    // Reset puts the settings back to their defaults, so the switch does not reach
                    // later tests even when an assert fails.
                    Settings.Default.Reset();
                }
            });
        }

        [Fact]
        public void FindOnSiteOpensEachCheckedWordOnTheSite()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var main = Ui.NewMainWindow(out _);
                var frm = Open<frmDictionary>(main, 0);
                Check(frm, "cherry", "plum");
                var find = Ui.Field<ToolStripSplitButton>(frm, "toolStripSplitButtonDictFind");
                Ui.Field<Button>(frm, "btnFindOnSite").PerformClick();
                Ui.WaitFor(() => find.DropDownItems.Count == 2);
                // The first entry is captioned with the seeded site's title.
                Assert.Equal("Wiktionary, the free dictionary", find.DropDownItems[0].Text);
                find.DropDownItems[0].PerformClick();
                find.HideDropDown();

                // One tab opens per ticked word, in the order of the rows.
                Assert.Equal(new[] { Seed.Wiki + "cherry", Seed.Wiki + "plum" }, TabLinks(main));
            });
        }

        [Fact]
        public void SourcesWindowClosesOnItsExitButton()
        {
            Ui.Run(() =>
            {
                var frm = Open<frmSources>(Ui.NewMainWindow(out _), 2);
                Ui.Field<Button>(frm, "btnClose").PerformClick();
                // The exit button disposes the window, not just hides it.
                Assert.True(frm.IsDisposed);
            });
        }

        [Fact]
        public void SourcesAreRenamedDeletedAndOpened()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var main = Ui.NewMainWindow(out _);
                var frm = Open<frmSources>(main, 2);
                Assert.Equal(new[] { "Main page" }, Words(frm));

                Grid(frm).CurrentCell = Row(frm, "Main page").Cells["Word"];
                Ui.WithDialogs<frmSourceCard>(card =>
                {
                    var name = Ui.Find<TextBox>(card, "Main page");
                    // An empty name is refused; the card stays open and is filled in again.
                    name.Text = "";
                    card.AcceptButton.PerformClick();
                    name.Text = "Wiktionary home";
                    var link = card.Controls.OfType<LinkLabel>().Single();
                    // The link label in the card opens the source in a tab.
                    Ui.Call(link, typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                    card.AcceptButton.PerformClick();
                }, DialogResult.OK, () => Ui.Field<Button>(frm, "btnChangeSR").PerformClick());
                Assert.Equal(new[] { "Значение не может быть пустым!" }, Ui.Messages);
                Assert.Equal("Wiktionary home", Stored("PeriodWordLinks.xml", 3).Element("Word").Value);

                var grid = Grid(frm);
                Ui.Call(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(grid.Columns["HyperLink"].Index, 0));
                Check(frm, "Wiktionary home");
                Ui.Field<Button>(frm, "btnShowSelWords").PerformClick();
                // Three tabs for the one source: one from the card's link label, one from the link
                // cell and one from showing the ticked rows.
                Assert.Equal(new[] { Seed.Wiki + "Main_Page", Seed.Wiki + "Main_Page", Seed.Wiki + "Main_Page" }, TabLinks(main));

                // Deleting the ticked source removes its stored record and empties the list.
                Ui.WithMessages(DialogResult.Yes, () => Ui.Field<Button>(frm, "btnDelete").PerformClick());
                Assert.Empty(Words(frm));
                Assert.Null(Stored("PeriodWordLinks.xml", 3));
            });
        }
    }
}
