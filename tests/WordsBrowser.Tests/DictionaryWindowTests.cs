using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AK.WinForms.Utility.UserControls;
using Xunit;

namespace WordsBrowser.Tests
{
    public class DictionaryWindowTests
    {
        private static frmDictionary OpenDictionary(WBrowser main, int menuIndex = 0)
        {
            ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[menuIndex].PerformClick();
            return Application.OpenForms.OfType<frmDictionary>().Last();
        }

        private static string[] Words(frmDictionary frm)
        {
            return Ui.Field<SelGridControlDictWordLink>(frm, "selGrid").DataGrid.Rows.Cast<DataGridViewRow>()
                .Select(r => ((DictWordLink)r.DataBoundItem).Word).ToArray();
        }

        [Fact]
        public void ModesFiltersFindAndSortKeptOnRefresh()
        {
            Ui.Run(() =>
            {
                Seed.Dictionary();
                var frm = OpenDictionary(Ui.NewMainWindow(out _));
                var mode = Ui.Field<ComboBox>(frm, "cmbRepeatType");
                var hosts = Ui.Field<ComboBox>(frm, "cmbHosts");
                var level = Ui.Field<ComboBox>(frm, "cmbTracebleType");
                Assert.Equal(new[] { "apple", "cherry", "pear", "plum" }, Words(frm));

                hosts.SelectedItem = "www.lingvolive.com";
                Assert.Equal(new[] { "cherry" }, Words(frm));

                mode.SelectedValue = RepeatWordsOrderType.WithTranslateOrSentence;
                Assert.Equal(new[] { "apple", "cherry" }, Words(frm));

                mode.SelectedValue = RepeatWordsOrderType.Traceable;
                Assert.Equal(new[] { "apple", "pear" }, Words(frm));
                level.SelectedValue = (short)3;
                Assert.Equal(new[] { "pear" }, Words(frm));

                mode.SelectedValue = RepeatWordsOrderType.All;
                var grid = Ui.Field<SelGridControlDictWordLink>(frm, "selGrid").DataGrid;
                grid.Sort(grid.Columns["Word"], ListSortDirection.Descending);
                Ui.Field<Button>(frm, "btnRefresh").PerformClick();
                Assert.Equal(new[] { "plum", "pear", "cherry", "apple" }, Words(frm));

                Ui.Call(Ui.Field<ucFindBox>(frm, "ucFBWords"), typeof(ucFindBox), "OnFind");
            });
        }
    }
}
