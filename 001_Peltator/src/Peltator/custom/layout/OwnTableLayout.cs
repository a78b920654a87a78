using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace peltator.custom.layout
{
    /// <summary>
    /// The base of the library's tables (TableLayoutEx, DataGridView): one TableRow per row, one
    /// TextView per cell, a row tap reported with the row's position, selected rows highlighted.
    /// SortDirection is the direction a ColumnSortDirection names; the table itself does not sort.
    /// </summary>
    public class OwnTableLayout : TableLayout
    {
        public enum SortDirection
        {
            Ascending,
            Descending
        }

        private readonly HashSet<View> m_SelectedRows = new HashSet<View>();
        private int m_CellTextSize;

        public OwnTableLayout(Context context) : base(context)
        {
        }

        public OwnTableLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Text size of every cell in pixels, for the rows shown and later ones; 0 or less keeps
        /// the TextView default.
        /// </summary>
        protected int CellTextSize
        {
            get { return m_CellTextSize; }
            set
            {
                m_CellTextSize = value;
                RestyleCells();
            }
        }

        /// <summary>
        /// Appends a row with one cell per text. A tap on the row, or on a cell without its own
        /// click handler, calls OnRowClick with the row's position at that moment.
        /// </summary>
        protected TableRow AddTextRow(string[] cells)
        {
            var row = new TableRow(Context);
            for (int column = 0; column < cells.Length; column++)
            {
                var cell = new TextView(Context);
                cell.Text = cells[column];
                StyleCell(cell, column);
                row.AddView(cell);
            }
            row.Click += (sender, e) => OnRowClick(IndexOfChild(row));
            AddView(row);
            return row;
        }

        protected TextView GetCell(int row, int column)
        {
            return (TextView)((ViewGroup)GetChildAt(row)).GetChildAt(column);
        }

        protected virtual void OnRowClick(int row)
        {
        }

        protected virtual void StyleCell(TextView cell, int column)
        {
            if (m_CellTextSize > 0)
            {
                cell.SetTextSize(ComplexUnitType.Px, m_CellTextSize);
            }
        }

        protected void RestyleCells()
        {
            for (int row = 0; row < ChildCount; row++)
            {
                var cells = (ViewGroup)GetChildAt(row);
                for (int column = 0; column < cells.ChildCount; column++)
                {
                    StyleCell((TextView)cells.GetChildAt(column), column);
                }
            }
        }

        protected bool IsRowSelected(int row)
        {
            return m_SelectedRows.Contains(GetChildAt(row));
        }

        protected void SetRowSelected(int row, bool selected)
        {
            var view = GetChildAt(row);
            if (selected)
            {
                m_SelectedRows.Add(view);
            }
            else
            {
                m_SelectedRows.Remove(view);
            }
            view.SetBackgroundColor(selected ? Color.LightGray : Color.Transparent);
        }

        /// <summary>
        /// Removes the row and its selection; the rows below move up by one.
        /// </summary>
        protected void RemoveRow(int row)
        {
            m_SelectedRows.Remove(GetChildAt(row));
            RemoveViewAt(row);
        }
    }
}
