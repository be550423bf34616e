/*
 * Shows a grid of DictWordLink rows that the user can tick, open, rename, show and delete, and
 * reports each action to the owner through events. Passing a PeriodWordLinks selects DelWords
 * mode, which lists only that period's links; without one the form uses Dict mode and flattens
 * every stored period. The mode decides both how RefreshSource fills _source and how deletion is
 * split across periods. Changes go through IPeriodWordLinksService, then RefreshAll reloads the
 * data, rebuilds the grid with its sort kept, and disables the panels that need a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WordsBrowser.Data;
using AK.Data;
using AK.WinForms.Messages;
using WordsBrowser.Cards;
using AK.Utility;
using AK.WinForms.Utility.Extensions;
using AK.WinForms.Utility.ControlUtils;
using System.ComponentModel;
using WordsBrowser.Models;
using WordsBrowser.Extensions;
using AK.WinForms.Utility.UserControls;
using AK.Utility.PropertyNameExtensions;

namespace WordsBrowser
{
    public partial class frmSources : Form
    {
        #region Events

        /// <summary>
        /// Raised when a cell in the HyperLink column is clicked, carrying that row's DictWordLink.
        /// </summary>
        public event EventHandler<ClickDWLinkArgs> ClickDWLink;
        protected virtual void OnClickDWLink(ClickDWLinkArgs e)
        {
            // The null check skips the call when nobody subscribed; the other raisers below follow
            // the same pattern.
            if (ClickDWLink != null)
                ClickDWLink(this, e);
        }

        /// <summary>
        /// Raised by the Show button with the links of the ticked rows.
        /// </summary>
        public event EventHandler<ShowWordsArgs> ShowWords;
        protected virtual void OnShowWords(ShowWordsArgs e)
        {
            if (ShowWords != null)
                ShowWords(this, e);
        }

        /// <summary>
        /// Raised when the edit card's ClickToLink fires, carrying the card's LinkText.
        /// </summary>
        public event EventHandler<ShowWordArgs> ShowWord;
        protected virtual void OnShowWord(ShowWordArgs e)
        {
            if (ShowWord != null)
                ShowWord(this, e);
        }
        /// <summary>
        /// Raised once per period, and only after deletion in that period succeeded.
        /// </summary>
        public event EventHandler<AfterDeleteArgs> AfterDelete;
        protected virtual void OnAfterDelete(AfterDeleteArgs e)
        {
            if (AfterDelete != null)
                AfterDelete(this, e);
        }

        /// <summary>
        /// Reuses AfterDeleteArgs to carry the period that holds the edited link.
        /// </summary>
        public event EventHandler<AfterDeleteArgs> AfterEdit;
        protected virtual void OnAfterEdit(AfterDeleteArgs e)
        {
            if (AfterEdit != null)
                AfterEdit(this, e);
        }

        public event EventHandler<ClickDWLinkArgs> DoubleDWClick;
        protected virtual void OnDoubleDWClick(ClickDWLinkArgs e)
        {
            if (DoubleDWClick != null)
                DoubleDWClick(this, e);
        }
        #endregion

        /// <summary>
        /// Rows currently bound to the grid; replaced whole by RefreshSource.
        /// </summary>
        private IList<DictWordLink> _source;
        /// <summary>
        /// The single period shown in DelWords mode; null in Dict mode, and replaced by a freshly
        /// loaded copy in RefreshAll.
        /// </summary>
        private PeriodWordLinks _pWL;
        private IPeriodWordLinksService _service;
        /// <summary>
        /// Fixed by the constructor; RefreshSource throws for any value other than Dict or
        /// DelWords.
        /// </summary>
        private DWLLookupMode _mode;
        
        public frmSources()
        {
            InitializeComponent();
            Icon = Icons.GetIconFromBitmap(Properties.Resources.if_ilustracoes_04_11_1519786);
            selGrid.AfterChangeSelect += (s, e) =>
            {
                // The Show and Delete panels are usable only while at least one row is ticked.
                SetPanelEnabled(e.CountSel > 0);
            };
            // Closes the form also when it is shown modelessly, where the button's DialogResult
            // has no effect.
            btnClose.Click += (s, e) => Close();
        }

        /// <summary>
        /// Passing null for the period gives Dict mode.
        /// </summary>
        public frmSources(IPeriodWordLinksService service) : this(service,null)
        {
            
        }

        /// <summary>
        /// this() runs first, so the controls exist before the grid is filled below.
        /// </summary>
        public frmSources(IPeriodWordLinksService service, PeriodWordLinks pWL) : this()
        {
            _service = service;
            if(pWL != null) 
            {
                _pWL = pWL;
                Text = string.Format("Слова на дату {0}", pWL.DateStart.ToShortDateString());
                _mode = DWLLookupMode.DelWords;
            } 
            else
            {
                _mode = DWLLookupMode.Dict;
            }
            // Fills the grid before Load runs, so the first IniLayout happens before the HyperLink
            // column is added.
            RefreshSourceAndGrid();
        }

        private void frmSources_Load(object sender, EventArgs e)
        {
            // Shows the Link property as a clickable column; its name HyperLink is what
            // SetGridEvents looks up.
            DataGridViewLinkColumn LinkColumn = new DataGridViewLinkColumn();
            LinkColumn.Name = "HyperLink";
            LinkColumn.HeaderText = "Ссылка";
            LinkColumn.DataPropertyName = "Link";
            LinkColumn.Width = 300;
            selGrid.DataGrid.Columns.Add(LinkColumn);
            SetGridEvents();
            ucFBWords.Find += (s, e2) => 
            {
                // Searches only the Word column, moving to the next match each time.
                selGrid.DataGrid.FindNext(e2.FindText, "Word");
            };
        }
        
        private void RefreshSourceAndGrid()
        {
            RefreshSource();
            RefreshGrid();
        }

        private void RefreshSource()
        {
           switch(_mode)
            {
                case DWLLookupMode.Dict:
                   // Loads every period by its date and flattens them all into one list of
                   // DictWordLink.
                   _source = _service.FlattenPeriodsToWordLinks(_service.GetAllPeriodDates().Select(dt => _service.GetByDate(dt)), true).ToList();
                    break;
                case DWLLookupMode.DelWords:
                    _source = _pWL.GetDictWordLinks(true).ToList();
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }
        
        public void RefreshGrid()
        {
            // Remembers the sorted column and direction so the newly bound data can be sorted the
            // same way; any order other than Ascending is taken as Descending.
            var sortedColumn = selGrid.DataGrid.SortedColumn;
            ListSortDirection direction = ListSortDirection.Ascending;
            if (sortedColumn != null)
            {
                if (selGrid.DataGrid.SortOrder == SortOrder.Ascending)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    direction = ListSortDirection.Descending;
                }
            }
            selGrid.IniSource(GetGridFilteredSource());

            if (sortedColumn != null)
            {
                // Looked up by name in the current column collection rather than reusing the old
                // column object.
                DataGridViewColumn newSortColumn = selGrid.DataGrid.Columns[sortedColumn.Name];
                selGrid.Sort(newSortColumn, direction);
            }
            // Layout is reapplied after every rebinding.
            IniLayout();
        }

        private void IniLayout()
        {
            GridLayout gridLayout = new GridLayout(selGrid.DataGrid);
            selGrid.DataGrid.AllowUserToAddRows = false;
            selGrid.DataGrid.AllowUserToDeleteRows = false;

            // Every column except index 0 becomes read-only, so only that column can be edited.
            foreach (DataGridViewColumn col in selGrid.DataGrid.Columns.Cast<DataGridViewColumn>().Where(col => col.Index != 0))
            {
                col.ReadOnly = true;
            }

            // wiv only serves as the target whose property names identify the columns; it is null
            // when _source is empty.
            var wiv = _source.FirstOrDefault();
            gridLayout
                .GetColumnLayout(this.PropertyName(() => wiv.Checked))
                .SetWidth(50)
                .SetHeaderText("");
            gridLayout
                .GetColumnLayout(this.PropertyName(() => wiv.Word))
                .SetHeaderText("Заголовок")
                .SetDisplayIndex(1)
                .SetWidth(150);

            gridLayout
                .GetColumnLayout(this.PropertyName(() => wiv.StartDate))
                .SetWidth(110)
                .SetCellAlign(DataGridViewContentAlignment.MiddleCenter)
                .SetHeaderText("Дата добав-ия")
                .SetDisplayIndex(2);

            // Link is hidden here because the HyperLink column already shows it.
            gridLayout.SetColumnsVisible(new string[] 
                     { 
                        wiv.PropertyName(() => wiv.Id),
                        wiv.PropertyName(() => wiv.Link),
                        wiv.PropertyName(() => wiv.ObjectState),
                        wiv.PropertyName(() => wiv.SR),
                        wiv.PropertyName(() => wiv.RepeatDate),
                        wiv.PropertyName(() => wiv.IsSite)
                     }, false);

            gridLayout.SetColumnsVisible(new string[] {wiv.PropertyName(() => wiv.StartDate)}, true);
        }

        private List<DictWordLink> GetGridFilteredSource()
        {
            // Returns a copy of _source with no filtering applied.
            return _source.ToList();
        }

        private void SetPanelEnabled(bool enabled)
        {
            // pnChangeSR is left alone because editing works on the current row, not on ticked
            // rows.
            pnShow.Enabled = pnDel.Enabled = enabled;
        }

        private void SetGridEvents()
        {
            selGrid.DataGrid.CellContentClick += (s, e) =>
            {
                if (e.ColumnIndex == selGrid.DataGrid.Columns["HyperLink"].Index)
                {
                    // Clicks on the header row report index -1 and are ignored.
                    if (e.RowIndex == -1)
                        return;
                    try
                    {
                        OnClickDWLink(new ClickDWLinkArgs((DictWordLink)selGrid.DataGrid.Rows[e.RowIndex].DataBoundItem));
                    }
                    catch (Exception ex)
                    {
                        // Errors thrown by ClickDWLink subscribers are shown to the user instead
                        // of escaping the grid event.
                        ex.MsgErr();
                    }
                }
            };
             
            selGrid.DataGrid.DoubleClick += (s, e) =>
            {
                var currentCell = ((DataGridView)s).CurrentCell;
                // Double-clicks in column 0 or with no current cell do not open the editor.
                if (currentCell == null || currentCell.ColumnIndex == 0)
                    return;
                EditSR();
            };
        }

        private void EditSR()
        {
            // Edits the current row, whatever rows are ticked.
            DictWordLink dictWordLink = selGrid.GetCurrentObject();
            if (dictWordLink == null)
                return;
            frmSourceCard f = new frmSourceCard(dictWordLink.Word, dictWordLink.Link);
            f.TopMost = true;
            f.ClickToLink += (s, e) =>
            {
                OnShowWord(new ShowWordArgs(((frmSourceCard)s).LinkText));
            };
            
            // Nothing is saved unless the card returns OK.
            if (DialogResult.OK == f.ShowDialog())
            { 
                // Loads the period that starts on the link's StartDate and finds the stored
                // WordLink matching the displayed row.
                PeriodWordLinks startPWL = _service.GetByDate(dictWordLink.StartDate);
                WordLink wl = startPWL.GetWordLinkByOther(dictWordLink);
                wl.Word = f.NameText;
                // The displayed row is renamed too, so the grid shows the new name without
                // reloading.
                dictWordLink.Word = f.NameText;
                // Marking the link Updated is what makes Update and SaveChanges persist it;
                // setting Word alone would not be saved.
                wl.ObjectState = ObjectState.Updated;
                // Update must come before SaveChanges for the change to be written.
                _service.Update(startPWL);
                _service.SaveChanges();
                UpdateMainGrid();
                RaiseAfterEditEvent(dictWordLink.StartDate);
            }
        }

        public void UpdateMainGrid()
        {
            // Repaints the grid from the already bound objects without rebinding.
            selGrid.DataGrid.Refresh();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Answering No cancels the whole deletion.
            if (DialogResult.No == MsgBoxHelper.QuestionAreYouReallyYesNo(string.Format("удалить {0} выделенных источников", selGrid.GetCountSel())))
                return;
            if (_mode == DWLLookupMode.DelWords)
            {
                var deletedDictWordLinks = selGrid.GetCheckedWords();
                // In DelWords mode the grid is refreshed only when deletion succeeded; Dict mode
                // below always refreshes.
                if (DeleteInOnePeriod(_pWL, deletedDictWordLinks))
                {
                    RefreshAll();
                }
            }
            else
            {
                DeleteInDictionary();
                RefreshAll();
            }
        }

        private void DeleteInDictionary()
        {
            // Groups ticked rows by StartDate, since each group belongs to one period; three rows
            // with two distinct dates give two service calls and two AfterDelete events.
            var groups = selGrid.GetCheckedWords().GroupBy(dwl => dwl.StartDate);
            PeriodWordLinks pwl;
            foreach (var group in groups)
            {
                pwl = _service.GetByDate(group.Key);
                // A failing group shows its error and the loop goes on with the next group.
                DeleteInOnePeriod(pwl, group);
            }
        }

        private bool DeleteInOnePeriod(PeriodWordLinks pWL, IEnumerable<DictWordLink> DeletedDictWordLinks)
        {
            try
            {
                // AfterDelete fires only if this call returned without throwing; otherwise the
                // error is shown and false is returned.
                _service.DeleteWordLinksInPeriod(pWL, DeletedDictWordLinks);
                OnAfterDelete(new AfterDeleteArgs(pWL));
                return true;
            }
            catch (Exception ex)
            {
                ex.MsgErr();
                return false;
            }
        }

        public void RaiseAfterEditEvent(DateTime startDate)
        {
            PeriodWordLinks pWL = null;
            // In DelWords mode the form's own period is reported; otherwise the period is loaded
            // by the link's start date.
            if (_pWL != null)
            {
                pWL = _pWL;
            }
            else
            {
                pWL = _service.GetByDate(startDate);
            }

            // No AfterEdit event is raised when no period is found.
            if (pWL != null)
            {
                OnAfterEdit(new AfterDeleteArgs(pWL));
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshAll();
        }

        private void RefreshAll()
        {
            if (_mode == DWLLookupMode.DelWords)
            {
                // Reloads the period by its start date so the list reflects what was saved through
                // the service.
                _pWL = _service.GetByDate(_pWL.DateStart);
            }
            RefreshSourceAndGrid();
            // The panels stay disabled until the selection event reports ticked rows again.
            SetPanelEnabled(false);
        }
        
        private void btnShowSelWords_Click(object sender, EventArgs e)
        {
            // Passes the Link of each ticked row, not its Word.
            var wordLinks = selGrid.GetCheckedWords().Select(dwl => dwl.Link);
            OnShowWords(new ShowWordsArgs(wordLinks));
        }

        private void btnChangeSR_Click(object sender, EventArgs e)
        {
            // Edits the current row, the same as double-clicking it.
            EditSR();
        }
    }
}
