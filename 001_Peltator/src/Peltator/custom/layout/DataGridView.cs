using System;
using System.Data;
using System.Linq;
using Android.Content;

namespace peltator.custom.layout
{
    /// <summary>
    /// Shows a DataTable as rows of text, one cell per column. A tap on a row selects it (and only
    /// it) and raises RowClickEvent.
    /// </summary>
    public class DataGridView : OwnTableLayout
    {
        private Padding m_TablePadding;
        private int m_SelectedIndex = -1;

        public DataGridView(Context context) : base(context)
        {
        }

        public event EventHandler<RowClickEventArgs> RowClickEvent;

        public Padding TablePadding
        {
            get { return m_TablePadding; }
            set
            {
                m_TablePadding = value;
                SetPadding(value.Left, value.Top, value.Right, value.Bottom);
            }
        }

        /// <summary>
        /// Text size of the cells in pixels; 0 or less keeps the default.
        /// </summary>
        public int DisplayedTextSize
        {
            get { return CellTextSize; }
            set { CellTextSize = value; }
        }

        /// <summary>
        /// The table Show displays.
        /// </summary>
        public DataTable DataSource { get; set; }

        /// <summary>
        /// Position of the selected row, or -1 when none is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
        }

        /// <summary>
        /// The values of the selected row, column by column, or null when none is selected.
        /// </summary>
        public object[] SelectedValue
        {
            get { return m_SelectedIndex == -1 ? null : DataSource.Rows[m_SelectedIndex].ItemArray; }
        }

        /// <summary>
        /// Replaces the rows shown with those of DataSource; the selection is cleared.
        /// </summary>
        public void Show()
        {
            while (ChildCount > 0)
            {
                RemoveRow(0);
            }
            m_SelectedIndex = -1;
            foreach (DataRow row in DataSource.Rows)
            {
                AddTextRow(row.ItemArray.Select(value => Convert.ToString(value)).ToArray());
            }
        }

        protected override void OnRowClick(int row)
        {
            if (m_SelectedIndex != -1)
            {
                SetRowSelected(m_SelectedIndex, false);
            }
            m_SelectedIndex = row;
            SetRowSelected(row, true);
            if (RowClickEvent != null)
            {
                RowClickEvent(this, new RowClickEventArgs());
            }
        }
    }
}
