/*
 * Exercises spaced repetition. A repeats file is seeded with chosen levels and ages, the due-words
 * menu command opens one tab per due word, and each tab carries a rating panel whose buttons save
 * a new level. Later ratings are saved off the window thread, so the tests wait on the updater's
 * last task before reading Repeats.xml. The seeded ids are those of Seed: 1 apple, 2 pear, 4 plum,
 * 5 cherry.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using AK.WinForms.Utility.Tabs;
using WordsBrowser.Extensions;
using Xunit;

namespace WordsBrowser.Tests
{
    public class RepetitionTests
    {
        /// <summary>
        /// The seeded words, with apple, pear, plum and cherry traced at the given levels and last
        /// repeated the given number of days ago.
        /// </summary>
        private static void SeedRepeats(params double[] levelsAndDaysAgo)
        {
            Seed.Dictionary();
            var now = DateTime.Now;
            // Arguments come in pairs, level then days ago, for apple, pear, plum and cherry in
            // turn; for example Word(2, 1) reads index 2 as pear's level and index 3 as its age.
            XElement Word(long id, int i) => Seed.Repeat(id, (short)levelsAndDaysAgo[i * 2], now.AddDays(-levelsAndDaysAgo[i * 2 + 1]));
            // This overwrites the Repeats.xml that Seed.Dictionary wrote, so only these four
            // records exist.
            new XElement("Repeats",
                new XElement("Period", new XAttribute("DateStart", Seed.Day1.ToShortDateString()), Word(1, 0), Word(2, 1)),
                new XElement("Period", new XAttribute("DateStart", Seed.Day2.ToShortDateString()), Word(4, 2), Word(5, 3))
            ).Save(Ui.DataFile("Repeats.xml"));
        }

        private static Tab[] RepeatDue(WBrowser main)
        {
            var strip = Ui.Field<TabStrip>(Ui.Field<ucTabManager>(main, "_tabs"), "MainTabStrip");
            var before = strip.Items.OfType<Tab>().ToList();
            ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[4].PerformClick();
            return strip.Items.OfType<Tab>().Except(before).ToArray();
        }

        private static string[] Links(Tab[] tabs)
        {
            // Each tab page holds a container whose first child is the browser.
            return tabs.Select(t => ((WebBrowser)t.TabStripPage.Controls[0].Controls[0]).Url.ToString()).ToArray();
        }

        private static ucRepeatManage Rating(Tab tab)
        {
            return tab.TabStripPage.Controls[0].Controls.OfType<ucRepeatManage>().Single();
        }

        private static XElement Stored(long id)
        {
            return XDocument.Load(Ui.DataFile("Repeats.xml")).Descendants("Word").SingleOrDefault(w => w.Element("Id").Value == id.ToString());
        }

        private static bool Saved(long id, string level, DateTime since)
        {
            var word = Stored(id);
            return word.Element("SR").Value == level && DateTime.Parse(word.Element("Date").Value) >= since;
        }

        /// <summary>
        /// Waits until the ratings that are saved off the window thread are written.
        /// </summary>
        private static void WaitForSaves()
        {
            // Private fields are read by name, so renaming _repUpdater or _last breaks this
            // helper.
            var updater = typeof(IRepeatQueryProviderHelper).GetField("_repUpdater", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var last = Ui.Field<Task>(updater, "_last");
            Ui.WaitFor(() => last.IsCompleted);
        }

        [Fact]
        public void DueWordsAreRatedAndOnlyTheStillDueOnesComeBack()
        {
            Ui.Run(() =>
            {
                // With the pairs (1,0), (2,4), (2,1) and (3,8), apple at level 1 is due at once,
                // and pear at level 2 after four days and cherry at level 3 after eight days are
                // due; plum at level 2 after one day is not.
                SeedRepeats(1, 0, 2, 4, 2, 1, 3, 8);
                var main = Ui.NewMainWindow(out _);
                var due = RepeatDue(main);
                Assert.Equal(new[] { Seed.Wiki + "apple", Seed.Cherry, Seed.Wiki + "pear" }, Links(due));
                // Level 1 shows as Hard, level 2 as Good and level 3 as Easy.
                Assert.Equal(new[] { SpacedReps.Hard, SpacedReps.Easy, SpacedReps.Good }, due.Select(t => Rating(t).SR).ToArray());

                // The time is taken one second early so that a saved time without fractions of a
                // second still counts as after the rating.
                var before = DateTime.Now.AddSeconds(-1);
                Ui.Find<Button>(Rating(due[2]), "Легко").PerformClick();
                // Rated after the save is written, as a user does: a read of Repeats.xml during it fails.
                WaitForSaves();
                due[1].PerformClick();
                Ui.Find<Button>(Rating(due[1]), "Не помню").PerformClick();
                WaitForSaves();
                // Pear, rated with "Легко", is stored at level 3, and cherry, rated with "Не
                // помню", at level 1.
                Assert.True(Saved(2, "3", before));
                Assert.True(Saved(5, "1", before));

                // Cherry, now at level 1, is due again at once, while pear at level 3 is not, so
                // only apple and cherry come back.
                Assert.Equal(new[] { Seed.Wiki + "apple", Seed.Cherry }, Links(RepeatDue(main)));
            });
        }

        [Fact]
        public void LevelsTwoAndThreeFallDueAfterThreeAndSevenDays()
        {
            Ui.Run(() =>
            {
                // The ages lie just under and just over each limit: pear at 3.01 days and cherry
                // at 7.01 days are due, while apple at 2.99 days and plum at 6.99 days are not.
                SeedRepeats(2, 2.99, 2, 3.01, 3, 6.99, 3, 7.01);
                Assert.Equal(new[] { Seed.Cherry, Seed.Wiki + "pear" }, Links(RepeatDue(Ui.NewMainWindow(out _))));
            });
        }

        [Fact]
        public void FirstRatingOfAnUntracedWordTracesIt()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var main = Ui.NewMainWindow(out _);
                ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
                // The first menu entry opens the dictionary form, and the newest such form is the
                // one just opened.
                var frm = Application.OpenForms.OfType<frmDictionary>().Last();
                var grid = Ui.Field<SelGridControlDictWordLink>(frm, "selGrid").DataGrid;
                Ui.ClickCell(grid.Rows.Cast<DataGridViewRow>().First(r => ((DictWordLink)r.DataBoundItem).Word == "plum").Cells["Checked"]);
                Ui.Field<Button>(frm, "btnRepeatSelWords").PerformClick();

                var tab = Ui.Field<TabStrip>(Ui.Field<ucTabManager>(main, "_tabs"), "MainTabStrip").Items.OfType<Tab>().Single();
                // Plum has no record in Repeats.xml, so its rating starts as NotSet.
                Assert.Equal(SpacedReps.NotSet, Rating(tab).SR);
                Ui.Find<Button>(Rating(tab), "Хорошо").PerformClick();
                // The first rating is read back without waiting, because it traces the word at
                // once at level 2; the next rating goes through the updater, so it is waited for.
                Assert.Equal("2", Stored(4).Element("SR").Value);
                Ui.Find<Button>(Rating(tab), "Легко").PerformClick();
                WaitForSaves();
                Assert.True(Saved(4, "3", DateTime.MinValue));
            });
        }
    }
}
