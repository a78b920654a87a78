using System.Linq;


namespace peltator.custom.layout
{
    /// <summary>
    /// Define a direction for a specified column. It might be obsolete when C#4 with support for named parameters.
    /// </summary>
    public class ColumnSortDirection
    {
        /// <summary>
        /// colindex is zero-based, matching the ColumnIndex property's range of 0..n-1.
        /// </summary>
        public ColumnSortDirection(int colindex, OwnTableLayout.SortDirection dir)
        {
            this.ColumnIndex = colindex;
            this.Direction = dir;
        }
        /// <summary>
        /// Leaves ColumnIndex at 0 and Direction at its enum default until the properties are set.
        /// </summary>
        public ColumnSortDirection()
        {
        }

        /// <summary>
        /// Column index from 0..n-1
        /// </summary>
        public int ColumnIndex { get; set;  }
        /// <summary>
        ///  Direction to sort
        /// </summary>
        public OwnTableLayout.SortDirection Direction { get; set; }
    }
}
