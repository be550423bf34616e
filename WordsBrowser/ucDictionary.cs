/*
 * Shows a list of DictWordLink entries in a grid, with the Word property drawn as a clickable
 * link, and reports user actions to the host through events. Entries come either from the
 * GetSource delegate (RefreshDict() and the Refresh button) or from a task (RefreshDict(Task)).
 * Both paths end in IniSourceAndLayout, which binds the grid, adds the link column and its
 * handlers on the first load only, and reapplies the layout. ApplyFilter rebinds the grid to a
 * prefix-filtered subset of the same _source list. Right-click handlers select the row under the
 * cursor and store its entry in the menu item's Tag, and the menu click turns that into an
 * AddToTraceable event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;

using AK.Data;
using AK.Utility;
using AK.WinForms.Utility.ControlUtils;
using AK.WinForms.Utility.Sort;
using WordsBrowser.Common;
using System.Threading;
using AK.Utility.PropertyNameExtensions;


namespace WordsBrowser
{
	public partial class ucDictionary : UserControl
	{
		public ucDictionary()
		{
			InitializeComponent();
		}

		/// <summary>
		/// With the panel shown, the grid is shrunk by the panel's height so the two do not
		/// overlap: a 373-pixel control minus a 24-pixel panel leaves 349 for the grid.
		/// </summary>
		private void ucDictionary_Load(object sender, EventArgs e)
		{
			if(this.Details == ShowDetails.Show)
			{
				this.pnDetails.Visible = true;
				this.dgv.Height = this.Height - this.pnDetails.Height;
			}
			else
			{
				this.pnDetails.Visible = false;
			}
		}

        /// <summary>
        /// The full list from the last load. Filtering reads from it and never replaces it, and the
        /// menu click searches it for matching entries.
        /// </summary>
        private IList<DictWordLink> _source;

        /// <summary>
        /// Guards IniSourceAndLayout so the link column and the grid handlers are added only on the
        /// first load.
        /// </summary>
        private bool _linkColAdded;

        /// <summary>
        /// Decides whether the bottom panel with the Refresh button is shown. The Load handler is
        /// the only code that reads it, so it must be set before the control loads.
        /// </summary>
        public enum ShowDetails
        {
            None,
            Show
        }

        /// <summary>
        /// Отображать дополнительную инфу о словаре
        /// </summary>
        public ShowDetails Details 
        {
            get;
            set;
        }

        public event EventHandler<ClickDWLinkArgs> ClickDWLink;

        public event EventHandler<AddToTraceableArgs> AddToTraceable;

        public event EventHandler NotFoundByFilter;

        /// <summary>
        /// Raised only when a task-based refresh completes. The synchronous RefreshDict and the
        /// Refresh button do not raise it.
        /// </summary>
        public event EventHandler AfterInitSource;

        public event EventHandler AfterRefresh;

        /// <summary>
        /// Must be set before RefreshDict() or the Refresh button is used. Each call enumerates it
        /// afresh and copies the result into a new list.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Func<IEnumerable<DictWordLink>> GetSource
        {
            get;
            set;
        }

        /// <summary>
        /// Если установлено в true, то не совпадения внутри DataGridView не установятся, а выключится режим фильтрации.
        /// Да, поведение странное.
        /// </summary>
        [DefaultValue(false)]
        public bool CheckFoundByFilter
        { get; set; }

        /// <summary>
        /// Для обновления списка после его обращения
        /// </summary>
        public void RefreshDict()
        {
            _source = GetSource().ToList();
            IniSourceAndLayout();
        }

        /// <summary>
        /// Captured on the first task-based refresh, so that first call must come from the UI
        /// thread. Later continuations reuse it wherever the call comes from.
        /// </summary>
        private TaskScheduler _uiScheduler;

        public void RefreshDict(Task<List<DictWordLink>> sourceTask)
        {
            if(_uiScheduler == null)
                _uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // The continuation runs only if the task completed successfully, so reading Result
            // cannot throw. A faulted or cancelled task leaves the grid and _source unchanged and
            // raises nothing. It runs on the UI scheduler because it touches the grid.
            sourceTask.ContinueWith( t =>
               {
                   _source = t.Result;
                   IniSourceAndLayout();
                   OnAfterInitSource(EventArgs.Empty);
               }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, _uiScheduler);
        }

        private void IniSourceAndLayout()
        {
            // A new sortable list wrapping _source is bound on every load, which recreates the
            // grid rows.
            dgv.DataSource = new SortableBindingList2<DictWordLink>(_source, true);
            // Without this guard, each reload would add another HyperLink column and subscribe the
            // click and tooltip handlers again, so one click would raise ClickDWLink several
            // times.
            if(!_linkColAdded)
            {
                AddLinkColumn();
                _linkColAdded = true;

                SetGridEvents();

            }
            IniLayout();
        }

        private void SetGridEvents()
        {
            // Only clicks in the link column raise ClickDWLink, which carries the entry bound to
            // the clicked row.
            dgv.CellContentClick += (s, e) =>
                {
                    if(e.ColumnIndex == dgv.Columns["HyperLink"].Index)
                    {
                        OnClickDWLink(new ClickDWLinkArgs(((DictWordLink)dgv.Rows[e.RowIndex].DataBoundItem)));
                    }
                };

            // The link column shows the word, so its tooltip shows the Link cell value of the same
            // row instead.
            dgv.CellToolTipTextNeeded += (s, e) =>
                {
                    if(e.ColumnIndex == dgv.Columns["HyperLink"].Index)
                    {
                        e.ToolTipText = dgv.Rows[e.RowIndex].Cells["Link"].Value.ToString();
                    }
                };
        }

        /// <summary>
        /// Called after every rebind, because a new data source produces new rows whose link
        /// colours must be set again.
        /// </summary>
        private void IniLayout()
        {
            GridLayout layout = new GridLayout(dgv);

            dgv.AllowUserToAddRows = false;
            dgv.RowHeadersVisible = false;
            dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgv.ColumnHeadersVisible = false;

            // Every column except index 0 becomes read-only. Which property sits at index 0
            // depends on the order in which the grid generated its columns.
            foreach(var item  in from DataGridViewColumn col in dgv.Columns
                                 where col.Index != 0
                                 select col)
            {
                item.ReadOnly = true;
            }

            DictWordLink wiv = _source.FirstOrDefault();

            // Passes the names of nine entry properties to GridLayout together with false. The
            // names are taken from property expressions, so they follow the entry type's actual
            // property names.
            layout.SetColumnsVisible(new string[] { 
                wiv.PropertyName(() => wiv.Id), 
                wiv.PropertyName(() => wiv.Word), 
                wiv.PropertyName(() => wiv.Link), 
                wiv.PropertyName(() => wiv.ObjectState), 
                wiv.PropertyName(() => wiv.Checked), 
                wiv.PropertyName(() => wiv.SR),
                wiv.PropertyName(() => wiv.StartDate),
                wiv.PropertyName(() => wiv.RepeatDate),
                wiv.PropertyName(() => wiv.IsSite)
            }, false);

            // Selected links get the highlight text colour so they stay readable on the selection
            // background. Other links are purple if visited and blue if not.
            foreach(DataGridViewRow dgvRow in dgv.Rows)//окрашивает link при загрузке
            {
                foreach(DataGridViewLinkCell linkCell in dgvRow.Cells.OfType<DataGridViewLinkCell>())
                {
                    if(linkCell.Selected)
                    {
                        linkCell.LinkColor = System.Drawing.SystemColors.HighlightText;
                    }
                    else
                    {
                        linkCell.LinkColor = linkCell.LinkVisited ? Color.Purple : Color.Blue;
                    }
                }
            }
        }

        /// <summary>
        /// The column is bound to Word, so each row's link text is its word. It is named HyperLink,
        /// the name that the click and tooltip handlers look up.
        /// </summary>
        private void AddLinkColumn()
        {
            DataGridViewLinkColumn colLnk = new DataGridViewLinkColumn();

            colLnk.Name = "HyperLink";
            colLnk.HeaderText = "Ссылка";
            colLnk.DataPropertyName = "Word";
            colLnk.Width = 150;
            // Added before the colour is set: Mono's column sets it on the grid's rows as well.
            dgv.Columns.Add(colLnk);
            colLnk.VisitedLinkColor = Color.Green;
        }


        /// <summary>
        /// Matches with StartsWith, which is case-sensitive and culture-aware, so the filter "ca"
        /// keeps "cat" but not "Cat". The grid is rebound to a plain List, not the sortable
        /// wrapper, while _source keeps the full set for the next filter or the menu search.
        /// </summary>
        public void ApplyFilter(string filter)
        {
            // In the default mode any result is shown, including an empty one, which leaves an
            // empty grid.
            if(!CheckFoundByFilter)
            {
                dgv.DataSource = _source.Where(dwl => dwl.Word.StartsWith(filter)).ToList();
                IniLayout();
            }
            else
            {

                // When no entry matches, NotFoundByFilter is raised and the method returns, so the
                // grid keeps whatever it showed before.
                if((_source.Where(dwl => dwl.Word.StartsWith(filter)).Count()) == 0)
                {
                    OnNotFoundByFilter(EventArgs.Empty);
                    return;
                }

                dgv.DataSource = _source.Where(dwl => dwl.Word.StartsWith(filter)).ToList();
                IniLayout();
            }
        }

        /// <summary>
        /// Drops every AfterInitSource subscriber at once, so a handler subscribed for one load
        /// does not run on later task-based refreshes.
        /// </summary>
        public void ResetAfterInitSource()
        {
            AfterInitSource = null;
        }

        private void dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// The link cells currently drawn in the highlight colour, kept so the next selection
        /// change can turn exactly those back to blue.
        /// </summary>
        private HashSet<DataGridViewLinkCell> _selectedCells = new HashSet<DataGridViewLinkCell>();


        /// <summary>
        /// First turns the previously highlighted links back to blue, then highlights the link
        /// cells in the new selection and remembers them.
        /// </summary>
        private void dgv_SelectionChanged(object sender, EventArgs e)
        {
            foreach(DataGridViewLinkCell selectedCell in _selectedCells)
            {
                if(_selectedCells.Contains(selectedCell))
                {
                    selectedCell.LinkColor = Color.Blue;
                }
            }

            _selectedCells.Clear();

            foreach(DataGridViewLinkCell linkCell in (sender as DataGridView).SelectedCells.OfType<DataGridViewLinkCell>())
            {
                if(linkCell.Selected)
                {
                    linkCell.LinkColor = SystemColors.HighlightText;
                    _selectedCells.Add(linkCell);
                }
            }
        }


        /// <summary>
        /// Turns the unselected link cells in the row being left back to blue. Selected cells keep
        /// the highlight colour.
        /// </summary>
        private void dgv_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            foreach(DataGridViewLinkCell linkCell in (sender as DataGridView).Rows[e.RowIndex].Cells.OfType<DataGridViewLinkCell>())
            {
                if(!linkCell.Selected)
                {
                    linkCell.LinkColor = Color.Blue;
                }
            }
        }

        private void dgv_MouseClick(object sender, MouseEventArgs e)
        {
            // A right-click below the rows clears the selection and hands no word to the menu.
            if(e.Button == MouseButtons.Right && dgv.HitTest(e.X, e.Y).RowIndex == -1)
            {
                dgv_CellContextMenuStripNeeded(sender, new DataGridViewCellContextMenuStripNeededEventArgs(-1, -1));
            }
        }

        private void dgv_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right) // вызывает контекстное окно            
            {
                // Mono never raises CellContextMenuStripNeeded, so the row is handed on here too.
                dgv_CellContextMenuStripNeeded(sender, new DataGridViewCellContextMenuStripNeededEventArgs(e.ColumnIndex, e.RowIndex));
                // Clears the visited flag, so a right-clicked link is drawn with LinkColor rather
                // than the column's green visited colour.
                if((sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewLinkCell)
                {
                    var linkCell = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
                    linkCell.LinkVisited = false;
                }
            }
        }

        /// <summary>
        /// addTraceableToolStripMenuItem_Click later reads the entry stored in the menu item's Tag,
        /// so this must run before the menu item is clicked.
        /// </summary>
        private void dgv_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Right-click selects the row under the cursor so the menu acts on it; off the rows
            // (-1) the selection stays cleared and the menu gets no word.
            dgv.ClearSelection();
            int row = e.RowIndex;
            if(e.RowIndex != -1)
            {
                dgv.Rows[row].Selected = true;
            }

            // SelectedRows lists only whole selected rows. When no row was selected above, it is
            // empty and the Tag is cleared.
            if(dgv.SelectedRows.Count > 0)
            {
                addTraceableToolStripMenuItem.Tag = dgv.SelectedRows[0].DataBoundItem;
            }
            else
            {
                addTraceableToolStripMenuItem.Tag = null;
            }
        }

        private void addTraceableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DictWordLink addingWord = (DictWordLink)(sender as ToolStripMenuItem).Tag;
            // A null Tag means the menu was opened off the rows, so nothing is raised.
            if(addingWord == null)
                return;
            // The query is lazy: it scans _source when the handler enumerates it, not here, so a
            // reload in between changes the result. It yields every entry with the same StartDate,
            // Word and Link, including the clicked one; for example, two "cat" entries that share
            // a link and a start date are both passed.
            var newWords = _source.Where( dwl => dwl.StartDate == addingWord.StartDate && dwl.Word == addingWord.Word && dwl.Link == addingWord.Link);
            AddToTraceableArgs args = new AddToTraceableArgs(addingWord, newWords);
            OnAddToTraceable(args);
        }

        protected virtual void OnAfterInitSource(EventArgs e)
        {
            if(AfterInitSource != null)
                AfterInitSource(this, e);
        }

        protected virtual void OnAddToTraceable(AddToTraceableArgs e)
        {
            EventHandler<AddToTraceableArgs> handler = AddToTraceable;
            if(handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnClickDWLink(ClickDWLinkArgs e)
        {
            EventHandler<ClickDWLinkArgs> handler = ClickDWLink;
            if(handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnNotFoundByFilter(EventArgs e)
        {
            if(NotFoundByFilter != null)
                NotFoundByFilter(this, e);
        }

        protected virtual void OnAfterRefresh(EventArgs e)
        {
            EventHandler handler = AfterRefresh;
            if(handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Reloads synchronously from GetSource and then raises AfterRefresh. AfterInitSource is
        /// not raised on this path.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshDict();
            OnAfterRefresh(EventArgs.Empty);
        }
    }
}
