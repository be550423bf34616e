using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AK.Utility;
using AK.WinForms.Utility.Sort;

namespace AK.WinForms.Utility.UserControls
{
    public class FindEventArgs : EventArgs
    {
        public FindEventArgs(string findText)
        {
            FindText = findText;
        }

        public string FindText { get; private set; }
    }

    /// <summary>
    /// A text box that raises Find with its text on Enter or on its button.
    /// </summary>
    public class ucFindBox : UserControl
    {
        private readonly TextBox _txtFind = new TextBox { Dock = DockStyle.Fill };

        public event EventHandler<FindEventArgs> Find;

        public ucFindBox()
        {
            var btnFind = new Button { Dock = DockStyle.Right, Width = 24, Text = ">" };
            btnFind.Click += (s, e) => OnFind();
            _txtFind.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    OnFind();
            };
            Controls.Add(_txtFind);
            Controls.Add(btnFind);
        }

        protected virtual void OnFind()
        {
            if (Find != null)
                Find(this, new FindEventArgs(_txtFind.Text));
        }
    }

    public class SelectionChangedArgs : EventArgs
    {
        public SelectionChangedArgs(int countSel)
        {
            CountSel = countSel;
        }

        public int CountSel { get; private set; }
    }

    /// <summary>
    /// A grid of items with a check column bound to Checked; the columns are made from the item's
    /// public properties and named after them.
    /// </summary>
    public class SelectableGridControl<T> : UserControl where T : class, ISelectable
    {
        private const string CHECKED = "Checked";
        private readonly Label _lblSelected = new Label { Dock = DockStyle.Bottom, Height = 18 };

        public event EventHandler<SelectionChangedArgs> AfterChangeSelect;

        public SelectableGridControl()
        {
            DataGrid = new DataGridView { Dock = DockStyle.Fill, RowHeadersVisible = false, AllowUserToAddRows = false };
            // Mono binds a grid again when its window is made, which drops the layout that the
            // owner gives the columns; the window is made here, before any source is bound.
            DataGrid.CreateControl();
            // A check is committed at once, so the count follows every click.
            DataGrid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (DataGrid.IsCurrentCellDirty && DataGrid.CurrentCell.OwningColumn.Name == CHECKED)
                    DataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            // Mono toggles a check box without marking the cell dirty, so its click commits it.
            DataGrid.CellContentClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && DataGrid.Columns[e.ColumnIndex].Name == CHECKED)
                    DataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            DataGrid.CellValueChanged += (s, e) =>
            {
                if (e.RowIndex >= 0 && DataGrid.Columns[e.ColumnIndex].Name == CHECKED)
                    OnAfterChangeSelect();
            };
            Controls.Add(DataGrid);
            Controls.Add(_lblSelected);
        }

        [Browsable(false)]
        public DataGridView DataGrid { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<T> Source { get; set; }

        public bool InSetSelection { get; set; }

        public bool SelectManagerReinitialization { get; set; }

        public bool SelectedInfoVisible
        {
            get { return _lblSelected.Visible; }
            set { _lblSelected.Visible = value; }
        }

        /// <summary>
        /// Binds the grid to source again, which makes its columns anew after the owner's own
        /// ones; the check column is then put first, so it stays column 0 and is shown first.
        /// </summary>
        public void IniSource(List<T> source)
        {
            Source = source;
            DataGrid.DataSource = null;
            DataGrid.DataSource = new SortableBindingList2<T>(source, true);
            var check = DataGrid.Columns[CHECKED];
            DataGrid.Columns.Remove(check);
            DataGrid.Columns.Insert(0, check);
            check.DisplayIndex = 0;
            OnAfterChangeSelect();
        }

        public void Sort(DataGridViewColumn column, ListSortDirection direction)
        {
            DataGrid.Sort(column, direction);
        }

        public int GetCountSel()
        {
            return Source == null ? 0 : Source.Count(item => item.Checked);
        }

        public T GetCurrentObject()
        {
            return DataGrid.CurrentRow == null ? null : DataGrid.CurrentRow.DataBoundItem as T;
        }

        protected virtual void OnAfterChangeSelect()
        {
            var count = GetCountSel();
            _lblSelected.Text = "Выбрано: " + count;
            if (AfterChangeSelect != null)
                AfterChangeSelect(this, new SelectionChangedArgs(count));
        }
    }
}

namespace AK.WinForms.Utility.UserControls.SelectForm
{
    /// <summary>
    /// A combo box that lists values by their text and gives back the chosen value.
    /// </summary>
    public static class ComboBoxSelectExtensions
    {
        /// <summary>
        /// allItemText, when given, heads the list as the choice of every item, with the value
        /// default(T).
        /// </summary>
        public static void SetComboTupleSource<T>(this ComboBox cmb, IEnumerable<Tuple<T, string>> items, string allItemText = null)
        {
            var list = items.ToList();
            if (allItemText != null)
                list.Insert(0, new Tuple<T, string>(default(T), allItemText));
            cmb.DisplayMember = "Item2";
            cmb.ValueMember = "Item1";
            cmb.DataSource = list;
        }

        public static void SetSelectedValue<T>(this ComboBox cmb, T value)
        {
            cmb.SelectedValue = value;
        }

        public static T GetSelectedValue<T>(this ComboBox cmb)
        {
            return (T)cmb.SelectedValue;
        }
    }
}

namespace AK.WinForms.Utility.Sort
{
    /// <summary>
    /// A binding list over the given list that the grid can sort by any column; the sort reorders
    /// the given list.
    /// </summary>
    public class SortableBindingList2<T> : BindingList<T>
    {
        private readonly bool _allowSort;
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        public SortableBindingList2(IList<T> list, bool allowSort)
            : base(list)
        {
            _allowSort = allowSort;
        }

        protected override bool SupportsSortingCore
        {
            get { return _allowSort; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(item => prop.GetValue(item)).ToList()
                : Items.OrderByDescending(item => prop.GetValue(item)).ToList();
            Items.Clear();
            sorted.ForEach(Items.Add);
            _isSorted = true;
            _sortProperty = prop;
            _sortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
