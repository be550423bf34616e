using System;
using System.Windows.Forms;

namespace AK.WinForms.Utility
{
    /// <summary>
    /// Stops the layout and drawing of a control until it is disposed, then redraws it once.
    /// </summary>
    public class LockWindowRedraw : IDisposable
    {
        private readonly Control _control;
        private readonly bool _lockRedraw;

        public LockWindowRedraw(Control control, bool lockRedraw)
        {
            _control = control;
            _lockRedraw = lockRedraw;
            if (_lockRedraw)
                _control.SuspendLayout();
        }

        public void Dispose()
        {
            if (!_lockRedraw)
                return;
            _control.ResumeLayout();
            _control.Invalidate(true);
        }
    }

    public static class Utils
    {
        /// <summary>
        /// Gives the memory of released objects back.
        /// </summary>
        public static void MinimizeRelease()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}

namespace AK.WinForms.Utility.ControlUtils
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Sets the look of a grid's columns by name.
    /// </summary>
    public class GridLayout
    {
        private readonly DataGridView _grid;

        public GridLayout(DataGridView grid)
        {
            _grid = grid;
        }

        public ColumnLayout GetColumnLayout(string columnName)
        {
            return new ColumnLayout(_grid.Columns[columnName]);
        }

        /// <summary>
        /// Names without a column are passed over: a property that another column is bound to gets
        /// no column of its own when the grid is bound again.
        /// </summary>
        public void SetColumnsVisible(IEnumerable<string> columnNames, bool visible)
        {
            foreach (var column in columnNames.Select(name => _grid.Columns[name]).Where(column => column != null))
                column.Visible = visible;
        }
    }

    /// <summary>
    /// Each setter returns the same layout, so the calls can be chained in any order.
    /// </summary>
    public class ColumnLayout
    {
        private readonly DataGridViewColumn _column;

        public ColumnLayout(DataGridViewColumn column)
        {
            _column = column;
        }

        public ColumnLayout SetWidth(int width)
        {
            _column.Width = width;
            return this;
        }

        public ColumnLayout SetHeaderText(string text)
        {
            _column.HeaderText = text;
            return this;
        }

        public ColumnLayout SetDisplayIndex(int index)
        {
            _column.DisplayIndex = index;
            return this;
        }

        public ColumnLayout SetCellAlign(DataGridViewContentAlignment align)
        {
            _column.DefaultCellStyle.Alignment = align;
            return this;
        }
    }
}

namespace AK.WinForms.Utility.Extensions
{
    using System.Drawing;
    using System.Linq;

    public static class ControlsExtensions
    {
        public static void AddImageIfNotExists(this ImageList imgList, string key, Image image)
        {
            if (!imgList.Images.ContainsKey(key))
                imgList.Images.Add(key, image);
        }

        /// <summary>
        /// Moves to the next row after the current one (going round to the top) whose cell in the
        /// column contains the text, ignoring case; the current row stays when none does.
        /// </summary>
        public static void FindNext(this DataGridView grid, string text, string columnName)
        {
            var count = grid.Rows.Count;
            var start = grid.CurrentRow == null ? -1 : grid.CurrentRow.Index;
            var row = Enumerable.Range(1, count).Select(i => grid.Rows[(start + i) % count])
                .FirstOrDefault(r => Convert.ToString(r.Cells[columnName].Value).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
            if (row != null)
                grid.CurrentCell = row.Cells[columnName];
        }
    }
}
