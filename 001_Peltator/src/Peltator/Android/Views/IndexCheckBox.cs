using System;
using Android.Content;
using Android.Widget;

namespace Peltator.Android.Views
{
    /// <summary>
    /// A CheckBox that knows its row: each change of its checked state is raised again as
    /// IndexCheckChanged together with Index.
    /// </summary>
    public class IndexCheckBox : CheckBox
    {
        public IndexCheckBox(Context context) : base(context)
        {
            CheckedChange += (sender, e) =>
            {
                if (IndexCheckChanged != null)
                {
                    IndexCheckChanged(this, new IndexEventArgs(Index, e.IsChecked));
                }
            };
        }

        public int Index { get; set; }

        public event EventHandler<IndexEventArgs> IndexCheckChanged;
    }
}
