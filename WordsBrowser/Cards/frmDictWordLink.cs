/*
 * Card window for one dictionary word. It edits the given card through a controller and shows the
 * word, level, translation, example and source, and OK is accepted only when the controller's
 * checks pass. The constructor copies the card into IniObj first, then builds the controls and
 * makes the controller over bindings to this form. It fills the source list once sourcesTask
 * finishes. The not-traced button and the site box write into the card straight away, and
 * WasChanged compares the live card with the copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AK.Utility.ReflectExtensions;
using AK.WinForms.Messages;
using WordsBrowser.Data;
using WordsBrowser.Extensions;

namespace WordsBrowser.Cards
{
    /// <summary>
    /// The card of a word: it edits the card it is given in place. OK is accepted only when the
    /// controller's checks pass; IniObj keeps the card as it was when the window opened.
    /// </summary>
    public class frmDictWordLink : Form, IDictWordLinkCard
    {
        /// <summary>
        /// The properties copied between a word link and its card, both ways.
        /// </summary>
        public static readonly string[] CopyCardProps = { "Id", "Word", "Link", "StartDate", "SR", "IsSite" };

        private readonly DictWordLinkCard _card;
        private readonly ControllerDictWordLink _controller;

        public frmDictWordLink(DictWordLinkCard card, IRepeatQueryProvider repProvider, Task<List<DictWordLink>> sourcesTask)
        {
            _card = card;
            IniObj = new DictWordLinkCard();
            // The copy is taken before any handler is wired, so it holds the values the window
            // opened with.
            IniObj.CopyPropertiesFrom(card);

            txtWord = new TextBox { Dock = DockStyle.Fill };
            ucRepManager = new ucRepeatManage();
            txtTranslationWord = new TextBox { Dock = DockStyle.Fill };
            txtWordSentence = new TextBox { Dock = DockStyle.Fill, Multiline = true, Height = 60 };
            // The items show Word and give Id as their value, so SelectedValue is a source id.
            cmbSrcs = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Word", ValueMember = "Id" };
            var btnNotTraced = new Button { Text = "Не отслеживать", AutoSize = true };
            var chkIsSite = new CheckBox { Text = "Это сайт", Checked = card.IsSite, AutoSize = true };
            var btnOk = new Button { Text = "OK", AutoSize = true };
            var btnCancel = new Button { Text = CommonResHelper.GetCancelButtonText(), DialogResult = DialogResult.Cancel, AutoSize = true };

            var pnLevel = new FlowLayoutPanel { AutoSize = true };
            pnLevel.Controls.AddRange(new Control[] { ucRepManager, btnNotTraced });
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Слово:", txtWord);
            AddRow(table, "Уровень:", pnLevel);
            AddRow(table, "Перевод:", txtTranslationWord);
            AddRow(table, "Пример:", txtWordSentence);
            AddRow(table, "Источник:", cmbSrcs);
            AddRow(table, "", chkIsSite);

            Text = "Слово";
            Size = new Size(520, 330);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(table);
            this.AddDialogButtons(btnOk, btnCancel);

            // The controller receives this form as the card view and the card itself. It is built
            // only after every control property above has been assigned.
            _controller = new ControllerDictWordLink(new BindingsDictWordLink(this), card);

            // A chained assignment: one click sets both the control and the card to
            // SpacedReps.NotSet.
            btnNotTraced.Click += (s, e) => ucRepManager.SR = _card.SR = SpacedReps.NotSet;
            chkIsSite.CheckedChanged += (s, e) => _card.IsSite = chkIsSite.Checked;
            btnOk.Click += (s, e) =>
            {
                // Errors left by an earlier failed OK are cleared first, so the message lists only
                // this attempt's problems.
                _controller.Errs.Clear();
                if (_controller.Save())
                {
                    // btnOk has no DialogResult of its own, so only a passing Save closes the
                    // window. A failing one leaves it open after the warning.
                    DialogResult = DialogResult.OK;
                    return;
                }
                MsgBoxHelper.MsgExclam(string.Join(Environment.NewLine, _controller.Errs));
            };

            // The sources come when the task ends; the card's source is chosen again afterwards,
            // because filling the list moves the choice.
            if (sourcesTask != null)
                sourcesTask.ContinueWith(t =>
                {
                    // Runs on the synchronization context current in the constructor, so the combo
                    // is touched on the UI thread. A faulted or cancelled task leaves the list
                    // unfilled.
                    var sourceId = _card.SourceId;
                    // The leading item with an empty Word stands for no source.
                    cmbSrcs.DataSource = new[] { new DictWordLink { Word = "" } }.Concat(t.Result).ToList();
                    cmbSrcs.SelectedValue = sourceId;
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public DictWordLinkCard IniObj { get; private set; }

        public ucRepeatManage ucRepManager { get; private set; }
        public TextBox txtWord { get; private set; }
        public TextBox txtTranslationWord { get; private set; }
        public TextBox txtWordSentence { get; private set; }
        public ComboBox cmbSrcs { get; private set; }

        public bool WasChanged()
        {
            // IsSite is compared on its own as well as through Equals. A change of site flag alone
            // therefore counts as a change.
            return !_card.Equals(IniObj) || _card.IsSite != IniObj.IsSite;
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            // The table has two columns, so each call fills one row: the caption on the left, the
            // control on the right.
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }
    }
}
