/*
 * Checks start-up and the data layer without the main window: the licence check in Program.Main,
 * the first-start dialog that picks sites, plug-in discovery, and the services that write word
 * links, repeats and translations to XML. Most tests run inside Ui.Run and read the written files
 * back through Stored, so every assertion is made on what reached disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using AK.Data;
using AK.Utility;
using WordsBrowser.Common;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using WordsBrowser.Models;
using WordsBrowser.Parsing;
using Xunit;

namespace WordsBrowser.Tests
{
    public class StartAndDataTests
    {
        private static XElement Stored(string file)
        {
            return XDocument.Load(Ui.DataFile(file)).Root;
        }

        [Fact]
        public void LicenceCheckRefusesAMissingFileAndAnotherText()
        {
            Ui.Run(() =>
            {
                // Main is not public, so it is found by reflection and invoked with no arguments.
                var main = typeof(WBrowser).Assembly.GetType("WordsBrowser.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                // This first call, made with no licence file beside the program, gives the read
                // error; the second call, made after a licence file with other text is written,
                // gives the check error.
                Ui.WithMessages(DialogResult.OK, () => main.Invoke(null, null));
                var licence = SettingsHelper.GetFullFileNameInExePath("Licence-ru.rtf");
                File.WriteAllText(licence, @"{\rtf1\ansi Not the licence.}");
                try
                {
                    Ui.WithMessages(DialogResult.OK, () => main.Invoke(null, null));
                }
                finally
                {
                    // The written licence file is removed even if Main throws.
                    File.Delete(licence);
                }

                Assert.Equal(new[] { "Ошибка чтения лицензии! Приложение будет закрыто.", "Ошибка проверки лицензии! Приложение будет закрыто." }, Ui.Messages);
                // Both refusals stop before any site list is created.
                Assert.False(File.Exists(Ui.DataFile("SiteLinks.xml")));
            });
        }

        /// <summary>
        /// The first start as Program.Main runs it while SiteLinks.xml is absent.
        /// </summary>
        private static void FirstStart(Action<frmAddSiteLink> choose)
        {
            var siteLinkService = new SiteLinkService(new SiteLinkXmlFileDataAccessFactory());
            var wpStorage = new PluginWordParsersStorage(SettingsHelper.GetExePath());
            var helper = new SupportSiteLinksHelper(wpStorage.GetAllParsersNames());
            var frm = new frmAddSiteLink(helper.GetSupportSiteLinksOrdered(), frmAddSiteLink.Mode.AddSiteLinks);
            Ui.WithDialogs(choose, DialogResult.OK, () =>
            {
                // Sites are saved only when the dialog returns OK with at least one site checked;
                // otherwise nothing is written.
                if (frm.ShowDialog() == DialogResult.OK && frm.SelectedSiteLinks.Count() > 0)
                {
                    foreach (var item in frm.SelectedSiteLinks.ToList())
                        siteLinkService.Add(item);
                    siteLinkService.SaveChanges();
                }
            });
        }

        [Fact]
        public void FirstStartSavesTheCheckedSitesAndNothingOnCancel()
        {
            Ui.Run(() =>
            {
                // Cancel, and OK with nothing checked, both leave SiteLinks.xml unwritten.
                FirstStart(frm => frm.DialogResult = DialogResult.Cancel);
                Assert.False(File.Exists(Ui.DataFile("SiteLinks.xml")));
                FirstStart(frm => frm.DialogResult = DialogResult.OK);
                Assert.False(File.Exists(Ui.DataFile("SiteLinks.xml")));

                FirstStart(frm =>
                {
                    var grid = Ui.Field<SelGridControlSiteLinkView>(frm, "_selGrid");
                    // The Wiktionary site is the only one offered; checking its row and pressing
                    // OK saves its main page link.
                    Assert.Equal(new[] { "Wiktionary, the free dictionary" }, grid.Source.Select(v => v.Name));
                    Ui.ClickCell(grid.DataGrid.Rows[0].Cells["Checked"]);
                    frm.DialogResult = DialogResult.OK;
                });
                var site = Stored("SiteLinks.xml").Element("SiteLink");
                Assert.Equal("https://en.wiktionary.org/wiki/Wiktionary:Main_Page", site.Element("Link").Value);
            });
        }

        [Fact]
        public void ExamplePluginIsFoundAndParsesOnlyItsAddresses()
        {
            // A folder that holds other files beside the plug-in.
            var folder = Path.Combine(Path.GetTempPath(), "wbtests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "WiktionaryParser.dll"), Path.Combine(folder, "WiktionaryParser.dll"));
            File.WriteAllText(Path.Combine(folder, "WiktionaryParser.dll.config"), "<configuration />");
            // Discovery maps each plug-in name to a tuple whose first item is the parser type's
            // full name, and the config file beside the dll does not stop it.
            var plugins = new TypesDiscoverer().GetAssemblyPathTypeCollection(folder);
            Assert.Equal("WiktionaryParser.WiktionaryWordParser", plugins["Wiktionary"].Item1);

            var manager = new WordParserManager(new PluginWordParsersStorage(SettingsHelper.GetExePath()));
            // The parser returns the word at the end of a wiktionary page address, and nothing for
            // the same path on another host.
            Assert.Equal(new[] { "apple" }, manager.GetParsedWords("https://en.wiktionary.org/wiki/apple"));
            Assert.Empty(manager.GetParsedWords("https://example.org/wiki/apple"));

            var storage = new PluginWordParsersStorage(SettingsHelper.GetExePath());
            Assert.Single(storage.GetParsers(new[] { "Wiktionary" }));
            // Parsers are returned only for the names asked for: one name gives one parser, and no
            // names give none.
            Assert.Empty(storage.GetParsers(new string[0]));
        }

        [Fact]
        public void WordLinkIsSavedGetsAnIdAndIsDeleted()
        {
            Ui.Run(() =>
            {
                var service = new PeriodWordLinksService(new PeriodWordLinksXmlFileDataAccessFactory(new PeriodWordLinksXmlFileCreator("PeriodWordLinks.xml")));
                var period = service.GetByDate(Seed.Day1);
                period.WordLinks.Add(new WordLink { Word = "apple", Link = Seed.Wiki + "apple", ObjectState = ObjectState.Added });
                period.WordLinks.Add(new WordLink { Word = "pear", Link = Seed.Wiki + "pear", ObjectState = ObjectState.Added });
                // Links added with the Added state are written without ids.
                service.Update(period);
                service.SaveChanges();
                Assert.Null(Stored("PeriodWordLinks.xml").Descendants("Id").FirstOrDefault());

                // A link without an id is renamed alone, as the sources window renames one.
                period = service.GetByDate(Seed.Day1);
                var pear = period.WordLinks.First(wl => wl.Word == "pear");
                pear.Word = "pears";
                // Only this link is marked Updated, so the save renames pear and leaves apple as
                // it was.
                pear.ObjectState = ObjectState.Updated;
                service.Update(period);
                service.SaveChanges();
                Assert.Equal(new[] { "apple", "pears" }, Stored("PeriodWordLinks.xml").Descendants("Word").Select(e => e.Value));

                var ids = service.AddIdToWordLink(Seed.Day1, new WordLink { Word = "apple", Link = Seed.Wiki + "apple" }).ToList();
                // Giving apple an id writes one Id element, and its value is the id returned.
                Assert.Equal(ids.Single().ToString(), Stored("PeriodWordLinks.xml").Descendants("Id").Single().Value);

                var stored = service.GetByDate(Seed.Day1);
                // Passing all of the period's dictionary links removes every WordLink from the
                // file.
                service.DeleteWordLinksInPeriod(stored, stored.GetDictWordLinks(false).ToList());
                Assert.Empty(Stored("PeriodWordLinks.xml").Descendants("WordLink"));

                // A period is deleted by its day, whatever time its start carries.
                service.Delete(new[] { new PeriodWordLinks { DateStart = Seed.Day1.AddHours(10) } });
                service.SaveChanges();
                Assert.Empty(Stored("PeriodWordLinks.xml").Elements("Period"));
            });
        }

        [Fact]
        public void RepeatAndTranslationAreAddedThenChanged()
        {
            Ui.Run(() =>
            {
                // Both providers write to their files without a separate save call, so each change
                // can be read back at once.
                var repeats = new XmlFileRepeatQueryProviderFactory().GetRepeatQueryProvider();
                var translations = new XmlFileTranslateQueryProviderFactory().GetTranslateQueryProvider();
                var word = new DictWordLink { Id = 7, Word = "apple", StartDate = Seed.Day1, SR = SpacedReps.Hard };

                new RepeatsTracingAdder(repeats).AddInStore(word);
                // A word rated Hard is stored at level 1.
                Assert.Equal("1", Stored("Repeats.xml").Descendants("SR").Single().Value);
                var again = new RepeatsTracingAdder(repeats);
                again.AddInStore(word);
                // Adding a word that is already traced is refused and recorded as one entry in
                // Errors, not written as a second record.
                Assert.Single(again.Errors);
                word.SR = SpacedReps.Easy;
                repeats.Update(word);
                // Update rewrites the level of the existing record, so Easy becomes 3.
                Assert.Equal("3", Stored("Repeats.xml").Descendants("SR").Single().Value);

                new TranslateStoreAdder(translations, "яблоко", "An apple.", 0).AddInStore(word, new long[0]);
                Assert.Equal("яблоко", Stored("Translation.xml").Descendants("TW").Single().Value);
                translations.Update(word, "яблоня", "An apple tree.", 0);
                // The adder stores the translation and the example sentence, and Update then
                // replaces both in the same single record.
                Assert.Equal("яблоня", Stored("Translation.xml").Descendants("TW").Single().Value);
                Assert.Equal("An apple tree.", Stored("Translation.xml").Descendants("Sen").Single().Value);
            });
        }
    }
}
