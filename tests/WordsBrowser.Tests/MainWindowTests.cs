using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using Xunit;

namespace WordsBrowser.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void NavigationRecordsEachWordAndLinkOnce()
        {
            Ui.Run(() =>
            {
                var main = Ui.NewMainWindow(out var service);
                var tabs = Ui.Field<ucTabManager>(main, "_tabs");
                var dict = Ui.Field<ucDictionary>(main, "_ucDictionary");
                Ui.Field<System.Windows.Forms.ToolStripMenuItem>(main, "_tsmiFavourites");
                var tsmiDict = ((MenuStrip)main.MainMenuStrip).Items[0];
                main.GetType().GetMethod("OpenInNewTab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { "http://example.org/" });
                var browser = tabs.SelectedControl.GetBrowser();
                browser.Navigate("https://en.wiktionary.org/wiki/apple");
                browser.Navigate("https://en.wiktionary.org/wiki/pear");
                browser.Navigate("https://en.wiktionary.org/wiki/apple");
                var words = XDocument.Load(Ui.DataFile("PeriodWordLinks.xml")).Descendants("Word").Select(w => w.Value).ToList();
                Assert.Equal(new[] { "apple", "pear" }, words);
                Application.DoEvents();
                Assert.Equal(2, ((System.Collections.IList)dict.Controls.OfType<DataGridView>().First().DataSource).Count);
            });
        }
    }
}
