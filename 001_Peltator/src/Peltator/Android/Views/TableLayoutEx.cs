using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using peltator.custom.layout;

namespace Peltator.Android.Views
{
    /// <summary>
    /// A table of text rows for editing: cells marked clickable raise CellClick, a tap elsewhere on
    /// a row toggles its selection and raises RowSelectionChanged. Layouts and callers may also
    /// name it peltator.custom.layout.TableLayoutEx, which adds nothing.
    /// </summary>
    public class TableLayoutEx : OwnTableLayout
    {
        private int[] m_ColumnWidths;

        public TableLayoutEx(Context context) : base(context)
        {
        }

        public TableLayoutEx(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CellClickEventArgs> CellClick;

        public event EventHandler<SelectionEventArgs> RowSelectionChanged;

        /// <summary>
        /// Text size of the cells in pixels (as ResourceValues.GetTextAppearanceLarge gives it);
        /// 0 or less keeps the default.
        /// </summary>
        public int TextSize
        {
            get { return CellTextSize; }
            set { CellTextSize = value; }
        }

        /// <summary>
        /// Width in pixels of each column, by position; columns beyond the array keep their own
        /// width.
        /// </summary>
        public int[] ColumnWidths
        {
            get { return m_ColumnWidths; }
            set
            {
                m_ColumnWidths = value;
                RestyleCells();
            }
        }

        /// <summary>
        /// Appends a row. A cell whose clickable entry is true raises CellClick instead of
        /// selecting the row. The tag is not kept, as nothing here reads it back.
        /// </summary>
        public void AddRow(string[] cells, object tag, bool[] clickable)
        {
            var row = AddTextRow(cells);
            for (int column = 0; column < cells.Length && column < clickable.Length; column++)
            {
                if (clickable[column])
                {
                    int col = column;
                    row.GetChildAt(column).Click += (sender, e) =>
                    {
                        if (CellClick != null)
                        {
                            CellClick(this, new CellClickEventArgs(IndexOfChild(row), col));
                        }
                    };
                }
            }
        }

        public void SetValue(int row, int col, string value)
        {
            GetCell(row, col).Text = value;
        }

        /// <summary>
        /// Removes the rows at the given positions, all counted before the first removal. Positions
        /// past the last row are skipped, so a caller may clear as many rows as its own list holds.
        /// </summary>
        public void DeleteRow(params int[] rows)
        {
            foreach (int row in rows.Distinct().Where(r => r < ChildCount).OrderByDescending(r => r))
            {
                RemoveRow(row);
            }
        }

        /// <summary>
        /// Positions of the selected rows in ascending order.
        /// </summary>
        public IEnumerable<int> GetSelectedRowIds()
        {
            return Enumerable.Range(0, ChildCount).Where(IsRowSelected).ToList();
        }

        protected override void OnRowClick(int row)
        {
            SetRowSelected(row, !IsRowSelected(row));
            if (RowSelectionChanged != null)
            {
                RowSelectionChanged(this, new SelectionEventArgs());
            }
        }

        protected override void StyleCell(TextView cell, int column)
        {
            base.StyleCell(cell, column);
            if (m_ColumnWidths != null && column < m_ColumnWidths.Length)
            {
                cell.SetWidth(m_ColumnWidths[column]);
            }
        }

        public class CellClickEventArgs : EventArgs
        {
            public CellClickEventArgs(int row, int column)
            {
                Row = row;
                Column = column;
            }

            public int Row { get; private set; }

            public int Column { get; private set; }
        }

        public class SelectionEventArgs : EventArgs
        {
        }
    }
}
