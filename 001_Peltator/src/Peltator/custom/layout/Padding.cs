/*
 * Four pixel insets, fixed at construction by private setters; DataGridView.TablePadding passes
 * them to SetPadding as left, top, right, bottom.
 */
namespace peltator.custom.layout
{
    /// <summary>
    /// Space in pixels around a table's content (DataGridView.TablePadding).
    /// </summary>
    public struct Padding
    {
        /// <summary>
        /// A default Padding, made without this constructor, has every side at 0.
        /// </summary>
        public Padding(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }
    }
}
