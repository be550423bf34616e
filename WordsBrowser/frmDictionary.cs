/*
 * Shows a checkable grid of dictionary word links, drawn either from every stored period or from
 * the one period given to the constructor, and lets the user show, repeat, delete, stop tracking,
 * edit or look up the checked words. RefreshSource loads _source for the current mode and repeat
 * type. ResetHostFilter builds the host list from that source, and RefreshGrid binds a host- and
 * level-filtered copy and reapplies the layout, so they run in that order whenever the data
 * changes. Deletions and edits go through the injected service and query providers, while showing,
 * repeating, link clicks and site lookups are only raised as events for the owner. The _loading
 * flag keeps the combo handlers idle until Load finishes, and FormClosing detaches the subscribers
 * of five of the seven events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using AK.WinForms.Utility;
using AK.WinForms.Utility.ControlUtils;
using AK.WinForms.Utility.Extensions;
using AK.WinForms.Utility.UserControls;
using AK.WinForms.Utility.UserControls.SelectForm;

using AK.Utility;
using AK.Utility.PropertyNameExtensions;

using WordsBrowser.Common;
using WordsBrowser.Models;
using WordsBrowser.SiteHandlers;

using System.Threading.Tasks;
using WordsBrowser.Properties;
using WordsBrowser.Extensions;
using WordsBrowser.Data;
using AK.Data;
using System.Collections;

using AK.WinForms.Messages;

namespace WordsBrowser
{
    public partial class frmDictionary : Form
    {
        /// <summary>
        /// The full list for the current mode and repeat type. RefreshSource replaces it; edit
        /// handling removes items from it directly, and the grid only ever shows a filtered copy.
        /// </summary>
        IList<DictWordLink> _source;
        /// <summary>
        /// Set only when a period is passed in (DelWords mode). RefreshAll re-reads it from the
        /// service, so it does not keep words that were deleted from it.
        /// </summary>
        PeriodWordLinks _pWL;
       
        IRepeatQueryProvider _repeatQueryProvider;
        ITranslateQueryProvider _translateQueryProvider; 
        IPeriodWordLinksService _service;
        
        /// <summary>
        /// Becomes true once the site drop-down has been filled, so later openings do not rebuild
        /// it. The error path of the asynchronous fill resets it, so the next opening tries again.
        /// </summary>
        bool _isFindOnSiteButtonInit;
        bool _firstTimeShowAll = true;

        /// <summary>
        /// True from construction until the end of Load. Setting combo values in the constructor
        /// fires their SelectedIndexChanged handlers, and this flag makes them return without
        /// reloading.
        /// </summary>
        bool _loading = true;
        InitSiteImagesDTO _siteImagesDTO;
        /// <summary>
        /// Captured at the end of the constructor on the UI thread, so task continuations in
        /// IniFindOnSiteDropDownItems can touch controls.
        /// </summary>
        TaskScheduler _uiScheduler;

        #region Events

        public event EventHandler<SiteLinkCheckedWordsArgs> FindOnSites;
        public event EventHandler<ClickDWLinkArgs> ClickDWLink;
        public event EventHandler<ShowWordsArgs> ShowWords;
        public event EventHandler<RepeatWordsArgs> RepeatWords;
        public event EventHandler<AfterDeleteArgs> AfterDelete;
        public event EventHandler<AfterDeleteArgs> AfterEdit;
        /// <summary>
        /// Raised by a double click on the grid and by the change button. Load subscribes the
        /// handler that actually opens the editor and applies the changes.
        /// </summary>
        public event EventHandler<ClickDWLinkArgs> DoubleDWClick;

        #endregion Events

        #region ctor

        /// <summary>
        /// Designer-level setup only: services, mode and combo sources stay unset. The selection
        /// callback enables the action panels only while at least one row is checked.
        /// </summary>
        public frmDictionary()
        {
            InitializeComponent();

            this.Icon = Resources.Blackvariant_Shadow135_System_Dictionary;

            this.selGrid.AfterChangeSelect += (s, e) => { SetPanelEnabled(e.CountSel > 0); };
        }

        /// <summary>
        /// Passes a null period to the main constructor, which selects whole-dictionary (Dict)
        /// mode.
        /// </summary>
        public frmDictionary(IPeriodWordLinksService service, IRepeatQueryProvider repeatQueryProvider,
            ITranslateQueryProvider translateQueryProvider, InitSiteImagesDTO siteImagesDTO)
            : this(service, null, repeatQueryProvider, translateQueryProvider, siteImagesDTO)
        {
        }
        
        public frmDictionary(IPeriodWordLinksService service, PeriodWordLinks pWL, IRepeatQueryProvider repeatQueryProvider,
            ITranslateQueryProvider translateQueryProvider, InitSiteImagesDTO siteImagesDTO)
            : this()
        {
            // All three collaborators must be non-null: RefreshSource and the edit and delete
            // paths call them without checks.
            _service = service;
            
            _repeatQueryProvider = repeatQueryProvider;
            _translateQueryProvider = translateQueryProvider;

            _siteImagesDTO = siteImagesDTO;

            // A given period switches to DelWords mode and titles the form with that period's
            // start date. Without one, the form covers the whole dictionary.
            if (pWL != null)
            {
                _pWL = pWL;
                this.Text = string.Format("Слова на дату {0}", pWL.DateStart.ToShortDateString());
                _mode = DWLLookupMode.DelWords;
            }
            else
            {
                _mode = DWLLookupMode.Dict;
            }

            // The repeat type has to be set before RefreshSource runs, because RefreshSource and
            // IniLayout read CurRepeatType through a cast that would fail on a null SelectedValue.
            cmbRepeatType.SetComboTupleSource(EnumHelper.GetEnumDescriptionsSource<RepeatWordsOrderType>());
            cmbRepeatType.SelectedValue = RepeatWordsOrderType.All;

            // NotSet is left out of the level list. The remaining values are converted to short to
            // match the selected value 0, which the grid filter treats as no level restriction.
            cmbTraceableType.SetComboTupleSource(EnumHelper.GetEnumDescriptionsSource<SpacedReps>()
                .Where(tpl => tpl.Item1 != SpacedReps.NotSet)
                .Select(tpl => new Tuple<short, string>((short)tpl.Item1, tpl.Item2)), "Все");
            cmbTraceableType.SelectedValue = (short)0;

            // The order matters: the host list is built from _source, and the grid filters that
            // same source, so RefreshSource has to run first.
            RefreshSource();
            ResetHostFilter();
            RefreshGrid();
            _uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

#endregion ctor
        /// <summary>
        /// Chosen once in the constructor and never changed. It decides whether RefreshSource and
        /// delete work on one period or on the whole dictionary.
        /// </summary>
        DWLLookupMode _mode;
        private void frmDictionary_Load(object sender, EventArgs e)
        {

            // The column name "HyperLink" is what SetGridEvents looks up to recognise link clicks;
            // the column is bound to each word's Link property.
            DataGridViewLinkColumn c = new DataGridViewLinkColumn();
            c.Name = "HyperLink";
            c.HeaderText = "Ссылка";
            c.DataPropertyName = "Link";
            c.Width = 300;
            this.selGrid.DataGrid.Columns.Add(c);

            // Applies the panel layout for the initial repeat type, which the constructor set to
            // All.
            SetRepeatTypeDependantControlsParams();

            SetGridEvents();

            // Searches only the Word column, moving on from the current position on each Find.
            ucFBWords.Find += (s, e1) => { selGrid.DataGrid.FindNext(e1.FindText, "Word"); };

            // The bool passed to the editor is true for the All and WithTranslateOrSentence views
            // and false for Traceable.
            DoubleDWClick += (s, e1) =>
            {
                var result = FrmDictionaryHelper.EditDictWordLink(_service,
                    _repeatQueryProvider, _translateQueryProvider, e1.DWLink,
                    (CurRepeatType == RepeatWordsOrderType.All
                    || CurRepeatType == RepeatWordsOrderType.WithTranslateOrSentence));

                // Only a result of 1 is acted on; any other result leaves the grid and the stores
                // untouched.
                if (result.Result == 1)
                {
                    
                    // A word that has become a site entry is removed from the list and the grid.
                    // AfterEdit is raised and the translation and level checks below are skipped.
                    if (result.CurObj.IsSite)
                    {
                        Source.Remove(e1.DWLink);
                        RefreshGrid();
                        RaiseAfterEditEvent(result.CurObj.StartDate);
                        return;
                    }

                    // Translation changes are written first. On errors the method returns before
                    // the level update, the repaint and AfterEdit.
                    if (!result.CurObj.TranslateEquals(result.IniObj))
                    {
                        var transResult = _translateQueryProvider.UpdateTranslate2(this.Source, _service, result.CurObj, result.IniObj);
                        if (transResult.Errors.Count > 0)
                        {
                            MsgBoxHelper.MsgErr(transResult.Errors, "При добавлении в хранилище переводов");
                            return;
                        }
                        else
                        {
                            // A newly added translation reloads everything, which for example
                            // makes the word appear in the WithTranslateOrSentence view.
                            if (transResult.State == ObjectState.Added)
                            {
                                this.RefreshAll();
                            }
                        }
                    }

                    // A level change updates or removes the tracking entry. In the Traceable view
                    // a removal drops the row at once, and in the All view an addition reloads.
                    if (result.CurObj.SR != result.IniObj.SR)
                    {
                        var subResult = _repeatQueryProvider.UpdateOrDeleteTraceable(Source, _service, e1.DWLink, result.IniObj);
                        if (CurRepeatType == RepeatWordsOrderType.Traceable && subResult.State == ObjectState.Deleted)
                        {
                            this.Source.Remove(subResult.DWLink);
                            RefreshGrid();
                        }

                        if (CurRepeatType == RepeatWordsOrderType.All && subResult.State == ObjectState.Added)
                        {
                            RefreshAll();
                        }
                    }

                    // Repaints the grid so edited fields on the bound objects show, then notifies
                    // the owner with the period of the word's start date.
                    UpdateMainGrid();
                    RaiseAfterEditEvent(result.CurObj.StartDate);
                }
            };
            // Cleared last, so the combo handlers only react to user changes made after the form
            // has loaded.
            _loading = false;
        }

        /// <summary>
        /// Sets the grid layout for the current repeat type. Every column except the one at index 0
        /// becomes read-only, leaving that column as the only editable one. wiv is only the typed
        /// target of the expressions whose member names PropertyName reads.
        /// </summary>
        private void IniLayout()
        {
            var grid = selGrid.DataGrid;
            var lay = new GridLayout(grid);
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;

            foreach (var col in grid.Columns.Cast<DataGridViewColumn>().Where(col => col.Index != 0))
            {
                col.ReadOnly = true;
            }

            var wiv = _source.FirstOrDefault();
            lay.GetColumnLayout(this.PropertyName(() => wiv.Checked))
                .SetWidth(50).SetHeaderText("");

            lay.GetColumnLayout(this.PropertyName(() => wiv.Word))
                .SetHeaderText("Слово").SetDisplayIndex(1);

            // Only All and Traceable get a dated third column (start date or repeat date);
            // WithTranslateOrSentence keeps the default for the date column.
            switch (CurRepeatType)
            {
                case RepeatWordsOrderType.All:
                    lay.GetColumnLayout(this.PropertyName(() => wiv.StartDate))
                    .SetWidth(110).SetCellAlign(DataGridViewContentAlignment.MiddleCenter)
                    .SetHeaderText("Дата добав-ия").SetDisplayIndex(2);

                    break;

                case RepeatWordsOrderType.Traceable:
                    lay.GetColumnLayout(this.PropertyName(() => wiv.RepeatDate))
                        .SetWidth(110).SetCellAlign(DataGridViewContentAlignment.MiddleCenter)
                        .SetHeaderText("Дата повтора").SetDisplayIndex(2);
                    break;
            }

            // All and WithTranslateOrSentence hide the technical and tracking columns. Traceable
            // instead shows the level and repeat date and hides the start date.
            switch (CurRepeatType)
            {
                case RepeatWordsOrderType.All:
                case RepeatWordsOrderType.WithTranslateOrSentence:
                    lay.SetColumnsVisible(new[] {
                        this.PropertyName(() => wiv.Id),
                        this.PropertyName(() => wiv.Link),
                        this.PropertyName(() => wiv.ObjectState),
                        this.PropertyName(() => wiv.SR),
                        this.PropertyName(() => wiv.RepeatDate),
                        this.PropertyName(() => wiv.IsSite)
                        }, false);
                    lay.SetColumnsVisible(new[] {
                        this.PropertyName(() => wiv.StartDate)
                        }, true);
                    break;
                case RepeatWordsOrderType.Traceable:
                    lay.SetColumnsVisible(new[] {
                        this.PropertyName(() => wiv.SR),
                        this.PropertyName(() => wiv.RepeatDate)
                        }, true);
                    lay.SetColumnsVisible(new[] {
                      this.PropertyName(() => wiv.StartDate)
                      }, false);

                    lay.GetColumnLayout(this.PropertyName(() => wiv.SR))
                        .SetWidth(60).SetHeaderText("Уровень");

                    break;
            }
        }

        /// <summary>
        /// Attached only in the Traceable view. It replaces the raw SpacedReps value in the SR
        /// column with its enum description, for display only, so the bound data keeps the enum
        /// value.
        /// </summary>
        private void CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var grid = selGrid.DataGrid;
            int srIndex = grid.Columns["SR"].Index;
            if (e.ColumnIndex == srIndex)
            {
                e.Value = EnumHelper.GetEnumDescriptionByValue<SpacedReps>((SpacedReps)e.Value);
            }
        }

        private void SetGridEvents()
        {
            selGrid.DataGrid.CellContentClick += (s, e) =>
            {
                // A click on the header row arrives with RowIndex -1 and is ignored. Errors from
                // the ClickDWLink subscribers are shown in a message box and not rethrown.
                if (e.ColumnIndex == selGrid.DataGrid.Columns["HyperLink"].Index)
                {
                    if (e.RowIndex == -1) return;

                    try
                    {
                        OnClickDWLink(new ClickDWLinkArgs((DictWordLink)selGrid.DataGrid.Rows[e.RowIndex].DataBoundItem));
                    }
                    catch (Exception ex)
                    {
                        ex.MsgErr();
                    }
                }
            };

            // Double clicks on column 0 or with no current cell are ignored. Any other double
            // click opens the editor for the current row.
            selGrid.DataGrid.DoubleClick += (s, e) =>
            {
                var currentCell = ((DataGridView)s).CurrentCell;
                if(currentCell == null || currentCell.ColumnIndex == 0)
                {
                    return;
                }
                EditSR();
            };
            
        }

        /// <summary>
        /// Acts on the current row, not on the checked words, so it works even when nothing is
        /// checked.
        /// </summary>
        private void EditSR()
        {
            if (selGrid.DataGrid.CurrentRow == null) return;

            OnDoubleDWClick(new ClickDWLinkArgs((DictWordLink)selGrid.DataGrid.CurrentRow.DataBoundItem));
        }

        /// <summary>
        /// Redraws the grid without rebinding. This is enough after bound objects were changed in
        /// place, but not after items were added or removed.
        /// </summary>
        public void UpdateMainGrid()
        {
            selGrid.DataGrid.Refresh();
        }

        private void RefreshSourceAndGrid()
        {
            RefreshSource();
            RefreshGrid();
        }

        /// <summary>
        /// The sort column and direction are read before IniSource rebinds the grid, and then sort
        /// is applied again to the column with the same name. Example: a list sorted descending by
        /// Word stays descending by Word after a refresh. With no sorted column, nothing is
        /// re-sorted.
        /// </summary>
        public void RefreshGrid()
        {
            var sortedColumn = selGrid.DataGrid.SortedColumn;

            var direction = ListSortDirection.Ascending;

            if (sortedColumn != null)
            {
                if (selGrid.DataGrid.SortOrder == SortOrder.Ascending)
                {
                    direction = ListSortDirection.Ascending;
                }
                else direction = ListSortDirection.Descending;
            }

            selGrid.IniSource(GetGridFilteredSource());

            if (sortedColumn != null)
            {
                var coll = selGrid.DataGrid.Columns[sortedColumn.Name];
                selGrid.Sort(coll, direction);
            }

            // The layout is reapplied after every rebind, because column visibility and headers
            // depend on the current repeat type.
            IniLayout();
        }

        /// <summary>
        /// The source narrowed to the chosen host ("Все" at index 0 keeps every host) and, when a
        /// level other than "Все" is chosen, to the words at that level.
        /// </summary>
        private List<DictWordLink> GetGridFilteredSource()
        {
            // Index 0 is "Все", and index -1 (no selection) also gives null, so neither restricts
            // by host.
            var host = cmbHosts.SelectedIndex > 0 ? (string)cmbHosts.SelectedItem : null;
            var level = cmbTraceableType.GetSelectedValue<short>();
            // new Uri throws on a link that is not an absolute URI, so every item's Link must
            // parse. Example: with host A selected and level 0, five words of which three are on A
            // leave three rows.
            return _source.Where(dwl => host == null || new Uri(dwl.Link).Host == host)
                .Where(dwl => level == 0 || (short)dwl.SR == level)
                .ToList();
        }

        /// <summary>
        /// Each mode and repeat type has its own loading path. An unknown repeat type returns and
        /// leaves _source as it was, and an unknown mode throws.
        /// </summary>
        private void RefreshSource()
        {
            switch (_mode)
            {
                case DWLLookupMode.Dict:
                    switch (CurRepeatType)
                    {
                        case RepeatWordsOrderType.All:
                            // Loads every stored period date, fetches each period and flattens
                            // them into one list of word links.
                            _source = _service.FlattenPeriodsToWordLinks(_service.GetAllPeriodDates()
                                .Select(dt => _service.GetByDate(dt)), false).ToList();
                            break;
                        case RepeatWordsOrderType.Traceable:
                            var wlist = _repeatQueryProvider.GetTraceableAll();
                            _source = _service.GetFilteredDictWordLinks(wlist);
                            break;
                        case RepeatWordsOrderType.WithTranslateOrSentence:
                            var translatedDWLC = _service.GetDWLCardsWithTranslation(_translateQueryProvider.GetTranslatedAll());

                            // Translation cards are turned into new DictWordLink objects sorted by
                            // Word. Only Id, Link, Word and StartDate are copied, so SR,
                            // RepeatDate and Checked keep their defaults.
                            _source = translatedDWLC.OrderBy(dwl => dwl.Word)
                                .Select(dwlc => new DictWordLink { Id = dwlc.Id, Link = dwlc.Link, Word = dwlc.Word, StartDate = dwlc.StartDate }).ToList();

                            break;
                        default:
                            return;
                    }
                    break;
                case DWLLookupMode.DelWords:
                    switch (CurRepeatType)
                    {
                        case RepeatWordsOrderType.All:
                            // DelWords mode uses the period held by the form, so RefreshAll has to
                            // re-fetch _pWL before this runs to show the result of deletions.
                            _source = _pWL.GetDictWordLinks(false).ToList();
                            break;
                        case RepeatWordsOrderType.Traceable:
                            var wlist = _repeatQueryProvider.GetTraceableByDate(_pWL.DateStart);
                            _source = _service.GetFilteredDictWordLinks(wlist);
                            break;
                        case RepeatWordsOrderType.WithTranslateOrSentence:
                            
                            var translatedDWLC = _service.GetDWLCardsWithTranslation(_translateQueryProvider.GetTranslated(new List<DateTime> { _pWL.DateStart }));

                            _source = translatedDWLC.OrderBy(dwl => dwl.Word)
                                .Select(dwlc => new DictWordLink { Id = dwlc.Id, Link = dwlc.Link, Word = dwlc.Word, StartDate = dwlc.StartDate }).ToList();
                            break;
                        default:
                            return;
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// In DelWords mode the bound period is reported. Otherwise the period is looked up by the
        /// word's start date, and no event is raised when none is found.
        /// </summary>
        public void RaiseAfterEditEvent(DateTime startDate)
        {
            PeriodWordLinks pWL = null;
            if (_pWL != null)
            {
                pWL = _pWL;
            }
            else
            {
                pWL = _service.GetByDate(startDate);
            }

            if(pWL != null)
            {
                OnAfterEdit(new AfterDeleteArgs(pWL));
            }
        }

        #region Raise Events

        protected virtual void OnClickDWLink(ClickDWLinkArgs e)
        {
            if (ClickDWLink != null)
                ClickDWLink(this, e);
        }

        protected virtual void OnShowWords(ShowWordsArgs e)
        {
            if (ShowWords != null)
                ShowWords(this, e);
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnAfterDelete(AfterDeleteArgs e)
        {
            var handler = AfterDelete;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnAfterEdit(AfterDeleteArgs e)
        {
            var handler = AfterEdit;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnRepeatWords(RepeatWordsArgs e)
        {
            if (RepeatWords != null)
                RepeatWords(this, e);
        }

        protected virtual void OnDoubleDWClick(ClickDWLinkArgs e)
        {
            if (DoubleDWClick != null)
                DoubleDWClick(this, e);
        }

        protected virtual void OnFindOnSites(SiteLinkCheckedWordsArgs e)
        {
            if (FindOnSites != null)
                FindOnSites(this, e);
        }

        #endregion Raise Events

        /// <summary>
        /// Passes on the Link of each checked word.
        /// </summary>
        private void btnShowSelWords_Click(object sender, EventArgs e)
        {
            var words = GetCheckedWords().Select(dwl=>dwl.Link);
      
            OnShowWords(new ShowWordsArgs(words));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The confirmation shows the checked count. Answering No cancels, and any other answer
            // goes on with the delete.
            if (MsgBoxHelper.QuestionAreYouReallyYesNo(string.Format("удалить {0} выделенных слов", selGrid.GetCountSel()))
              == DialogResult.No) return;

            // In DelWords mode all checked words belong to the one bound period, and the form
            // reloads only if that delete succeeded. In Dict mode the words are grouped by period
            // and the form always reloads.
            if(_mode == DWLLookupMode.DelWords)
            {
                var wordsToDel = GetCheckedWords();
                if (DeleteInOnePeriod(_pWL, wordsToDel))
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

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshAll();
        }

        /// <summary>
        /// The action panels are disabled after the reload. They stay so until the grid's selection
        /// callback reports checked rows again.
        /// </summary>
        private void RefreshAll()
        {
            if (_mode == DWLLookupMode.DelWords)
            {
                _pWL = _service.GetByDate(_pWL.DateStart);
            }
            RefreshSourceAndGrid();
            SetPanelEnabled(false);
        }

        private void btnRepeatSelWords_Click(object sender, EventArgs e)
        {
            // The list is taken before Checked is cleared, so the same, now unchecked, objects go
            // to RepeatWords, after which the form closes.
            var urls = GetCheckedWords().ToList();
            foreach(var url in urls)
            {
                url.Checked = false;
            }
            {
                var args = new RepeatWordsArgs(urls);

                OnRepeatWords(args);
                this.Close();
            }
        }

        IEnumerable<DictWordLink> GetCheckedWords()
        {
            return selGrid.GetCheckedWords();
        }

        /// <summary>
        /// Removes the checked words from tracking only; the words stay in the dictionary. Three
        /// action panels are then disabled, while the find-on-sites panel keeps its state.
        /// </summary>
        private void btnDelFromTraceable_Click(object sender, EventArgs e)
        {
            try
            {
                _repeatQueryProvider.Delete(GetCheckedWords());
                RefreshSourceAndGrid();
                pnDelFromTraceable.Enabled = false;
                pnDel.Enabled = false;
                pnShow.Enabled = false;
            }
            catch (Exception ex)
            {
                ex.MsgErr();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Groups the checked words by StartDate and deletes each group from its own period.
        /// Example: words dated d1, d1 and d2 give two GetByDate calls and two AfterDelete events.
        /// The bool returned per group is not checked here.
        /// </summary>
        private void DeleteInDictionary()
        {
            var words = this.GetCheckedWords();
            var grWords = words.GroupBy(dwl => dwl.StartDate);

            PeriodWordLinks pWL;
            foreach (var pd in grWords)
            {
                pWL = _service.GetByDate(pd.Key);
                DeleteInOnePeriod(pWL, pd);
            }
        }

        /// <summary>
        /// Words with Id 0 are left out of the repeat and translate deletes but still removed from
        /// the period. AfterDelete is raised only when all three calls succeed; any exception is
        /// shown in a message box and reported as false.
        /// </summary>
        bool DeleteInOnePeriod(PeriodWordLinks pWL, IEnumerable<DictWordLink> DeletedDictWordLinks)
        {
            try
            {
                _repeatQueryProvider.Delete(DeletedDictWordLinks.Where(dd => dd.Id != 0));
                _translateQueryProvider.Delete(DeletedDictWordLinks.Where(dd => dd.Id != 0));
                _service.DeleteWordLinksInPeriod(pWL, DeletedDictWordLinks);
                OnAfterDelete(new AfterDeleteArgs(pWL));
            }
            catch (Exception e)
            {
                e.MsgErr();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Casts the combo's SelectedValue, so it needs a repeat type to be selected.
        /// </summary>
        public RepeatWordsOrderType CurRepeatType { get { return (RepeatWordsOrderType)this.cmbRepeatType.SelectedValue; } }

        public IList<DictWordLink> Source { get { return _source; } }

        /// <summary>
        /// Empties the ClickDWLink, ShowWords, AfterDelete, RepeatWords and DoubleDWClick
        /// invocation lists, including the editor handler that Load attached to DoubleDWClick.
        /// FindOnSites and AfterEdit are left as they are.
        /// </summary>
        private void frmDictionary_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ClickDWLink != null)
            {
                foreach (var dd in ClickDWLink.GetInvocationList())
                {
                    ClickDWLink -= (EventHandler<ClickDWLinkArgs>)dd;
                }
                ClickDWLink = null;
            }

            if (ShowWords != null)
            {
                foreach (var dd in ShowWords.GetInvocationList())
                {
                    ShowWords -= (EventHandler<ShowWordsArgs>)dd;
                }
                ShowWords = null;
            }

            if (AfterDelete != null)
            {
                foreach (var dd in AfterDelete.GetInvocationList())
                {
                    AfterDelete -= (EventHandler<AfterDeleteArgs>)dd;
                }
                AfterDelete = null;
            }

            if (RepeatWords != null)
            {
                foreach (var dd in RepeatWords.GetInvocationList())
                {
                    RepeatWords -= (EventHandler<RepeatWordsArgs>)dd;
                }
                RepeatWords = null;
            }

            if (DoubleDWClick != null)
            {
                foreach (var dd in DoubleDWClick.GetInvocationList())
                {
                    DoubleDWClick -= (EventHandler<ClickDWLinkArgs>)dd;
                }
                DoubleDWClick = null;
            }
        }

        #region Repear Type Action

        /// <summary>
        /// The host list is cleared first because ResetHostFilter only appends. The source is then
        /// reloaded for the new type, the host list rebuilt from it and the grid rebound. The level
        /// combo is shown only for Traceable and set back to 0.
        /// </summary>
        private void cmbRepeatType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading) return;

            SetRepeatTypeDependantControlsParams();
            cmbHosts.Items.Clear();
            RefreshSource();
            ResetHostFilter();
            RefreshGrid();
            SetPanelEnabled(this.selGrid.GetCountSel() > 0);

            cmbTraceableType.Visible = TraceableChoice();
            cmbTraceableType.SetSelectedValue((short)0);
        }

        /// <summary>
        /// Toggles all four action panels together, including the find-on-sites panel.
        /// </summary>
        private void SetPanelEnabled(bool enabled)
        {
            pnDelFromTraceable.Enabled = pnShow.Enabled = pnDel.Enabled = pnFindOnSites.Enabled = enabled;
        }

        private bool TraceableChoice()
        {
            return cmbRepeatType.GetSelectedValue<RepeatWordsOrderType>() == RepeatWordsOrderType.Traceable;
        }

        /// <summary>
        /// True while ResetHostFilter fills the host combo and selects index 0, so the combo's
        /// handler does not rebind the grid halfway through.
        /// </summary>
        bool _InResetHostFilter = false;
        private void ResetHostFilter()
        {
            _InResetHostFilter = true;
            try
            {
                // "Все" always comes first, followed by each distinct host in the order the words
                // first mention it. Example: links on hosts A, B, A give "Все", A, B.
                var srcItems = new string[] { "Все" };
                var hostItems = this._source.Select(dwl => new Uri(dwl.Link).Host).Distinct();

                var allSrc = srcItems.Concat(hostItems).ToList();
                allSrc.ForEach(s => cmbHosts.Items.Add(s));

                cmbHosts.SelectedIndex = 0;
            }
            finally
            {
                // Cleared in finally, so a failure such as a link that new Uri cannot parse does
                // not leave the host combo ignored for good.
                _InResetHostFilter = false;
            }
        }

        #endregion Repear Type Action

        /// <summary>
        /// Sizes the action group box to the two visible panels plus 5 pixels. Update and Refresh
        /// are called between the visibility changes, so the form is repainted at each step. Repeat
        /// types other than the three handled here throw.
        /// </summary>
        private void SetRepeatTypeDependantControlsParams()
        {
            switch ((RepeatWordsOrderType)this.cmbRepeatType.SelectedValue)
            {
                case RepeatWordsOrderType.Traceable:
                    groupBox2.Width = pnShow.Width + pnDelFromTraceable.Width +5;
                    pnDelFromTraceable.Visible = true;
                    this.Update();
                    this.Refresh();
                    pnDel.Visible = false;
                    this.Update();
                    this.Refresh();

                    // In Traceable mode pnDel is hidden and the untracking panel is shown. The
                    // formatter is attached here once, however often this mode is reported.
                    selGrid.DataGrid.CellFormatting -= CellFormatting;
                    selGrid.DataGrid.CellFormatting += CellFormatting;
                    break;
                case RepeatWordsOrderType.WithTranslateOrSentence:
                case RepeatWordsOrderType.All:
                    groupBox2.Width = pnShow.Width + pnDel.Width +5;

                    if (_firstTimeShowAll)
                    {
                        pnDel.Visible = false;
                        pnDelFromTraceable.Visible = true;
                        _firstTimeShowAll = false;
                    }

                    pnDel.Visible = true;
                    this.Update();
                    this.Refresh();
                    pnDelFromTraceable.Visible = false;
                    this.Update();
                    this.Refresh();

                    // Detaching a handler that was never attached has no effect, so this is
                    // harmless when the view was not Traceable.
                    selGrid.DataGrid.CellFormatting -= CellFormatting;

                    break;
                default:
                    throw new NotImplementedException();
            }
        }


        private void btnChangeSR_Click(object sender, EventArgs e)
        {
            EditSR();
        }


        /// <summary>
        /// Ignored while loading and while ResetHostFilter rebuilds the list. Otherwise only the
        /// grid is re-filtered, with no reload of the source.
        /// </summary>
        private void cmbHosts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading || _InResetHostFilter) return;
            RefreshGrid();
        }

        private void cmbTraceableType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading) return;

            RefreshGrid();
        }

        /// <summary>
        /// Opens the drop-down of the hidden tool strip button, which makes DropDownOpening fill it
        /// the first time.
        /// </summary>
        private void btnFindOnSite_Click(object sender, EventArgs e)
        {
            toolStripSplitButtonDictFind.ShowDropDown();
        }

        /// <summary>
        /// The flag is set before filling, so openings made while the asynchronous fill is still
        /// running do not start another one. Each site item reports its Tag as a SiteLink together
        /// with the Word of each checked word.
        /// </summary>
        private void toolStripSplitButtonDictFind_DropDownOpening(object sender, EventArgs e)
        {
            if (!_isFindOnSiteButtonInit)
            {
                _isFindOnSiteButtonInit = true;
                IniFindOnSiteDropDownItems((s, e2) =>
                {
                    OnFindOnSites(new SiteLinkCheckedWordsArgs((SiteLink)((ToolStripItem)s).Tag, GetCheckedWords().Select(dwl => dwl.Word)));
                });
            }
        }

        private void IniFindOnSiteDropDownItems(EventHandler clickEventHandler)
        {
            // When the site images are already loaded, the menu is filled at once with images and
            // the method returns without starting any task.
            if (_siteImagesDTO.SiteLinkImagesHolder.SiteLinkImages != null)
            {
                toolStripSplitButtonDictFind.FillChildItemsImages(clickEventHandler, _siteImagesDTO.SiteLinkImagesHolder);
                AddHowOpenWordIcon();
                return;
            }

            // The ordered site links are read on a background task. Only the first element of each
            // tuple is kept.
            var tskSLAndOrder = Task.Factory.StartNew(() => 
               _siteImagesDTO.SiteLinksHelper.GetSupportSiteLinkTuplesOrdered()
               .Select(tsl => tsl.Item1));

            // Runs on the UI scheduler, and only if the load ran to completion. The drop-down is
            // cleared, filled and opened again, because it had opened empty while the links were
            // loading.
            var tskMenuItems = tskSLAndOrder.ContinueWith(t =>
            {
                this.Cursor = Cursors.WaitCursor;
                Cursor.Show();
                toolStripSplitButtonDictFind.DropDownItems.Clear();
                toolStripSplitButtonDictFind.FillDropDownByItems(new TSMSiteLinkClickableProvider(clickEventHandler), t.Result);
                AddHowOpenWordIcon();

                toolStripSplitButtonDictFind.ShowDropDown();

                this.Cursor = Cursors.Default;
                Cursor.Hide();

            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, _uiScheduler);

            // Wraps the menu task with the image loading. If that chain fails, the init flag is
            // reset on the UI scheduler so the next opening rebuilds the menu.
            var tskMenuItemsWithIcons = toolStripSplitButtonDictFind.GetWrappedImageTask(tskMenuItems, _siteImagesDTO.ImageTask, _siteImagesDTO.SiteLinkImagesHolder, _siteImagesDTO.imageList, _uiScheduler); 
            
            tskMenuItemsWithIcons.ContinueWithWhenError(() =>
            {
                _isFindOnSiteButtonInit = false;
            },
            () => { }, _uiScheduler, true);

        }

        /// <summary>
        /// Adds a checkable item that mirrors the DictWordsOpenBelow setting. Its Tag stays null
        /// and it gets no site click handler. Each change is saved at once, and the drop-down,
        /// which a click on an item closes, is opened again.
        /// </summary>
        private void AddHowOpenWordIcon()
        {
            var tsm = new ToolStripMenuItem();
            tsm.ToolTipText = tsm.Text = "Отображать в нижней панели";
            tsm.CheckOnClick = true;
            tsm.Tag = null;
            tsm.Image = Resources.if_application_split_vertical_25537;
            tsm.Checked = Settings.Default.DictWordsOpenBelow;
            tsm.CheckedChanged += (s, e) =>
            {
                Settings.Default.DictWordsOpenBelow = ((ToolStripMenuItem)s).Checked;
                Settings.Default.Save();
                toolStripSplitButtonDictFind.ShowDropDown();
            };
            this.toolStripSplitButtonDictFind.DropDownItems.Add(tsm);

        }

        /// <summary>
        /// Carries the words handed on by btnRepeatSelWords_Click; their Checked flags were already
        /// cleared.
        /// </summary>
        public class RepeatWordsArgs : EventArgs
        {
            public RepeatWordsArgs(IEnumerable<DictWordLink> urls)
            {
                Urls = urls;
            }

            public IEnumerable<DictWordLink> Urls { get; private set; }
        }

        /// <summary>
        /// Pairs the SiteLink taken from the clicked menu item with the Word text of every checked
        /// word.
        /// </summary>
        public class SiteLinkCheckedWordsArgs : CheckedWordsArgs
        {
            public SiteLinkCheckedWordsArgs(SiteLink sl, IEnumerable<string> checkedWords) : base(checkedWords)
            {
                SL = sl;
            }

            public SiteLink SL { get; private set;}
        }
    }
}
