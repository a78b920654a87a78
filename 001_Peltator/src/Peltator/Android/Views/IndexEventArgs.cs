using System;

namespace Peltator.Android.Views
{
    /// <summary>
    /// The row of an IndexCheckBox and its new checked state.
    /// </summary>
    public class IndexEventArgs : EventArgs
    {
        public IndexEventArgs(int index, bool checkState)
        {
            Index = index;
            CheckState = checkState;
        }

        public int Index { get; private set; }

        public bool CheckState { get; private set; }
    }
}
