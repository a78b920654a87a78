using System;

namespace peltator.custom.layout
{
    /// <summary>
    /// Raised by DataGridView after a tapped row was selected; SelectedIndex names it.
    /// </summary>
    public class RowClickEventArgs : EventArgs
    {
    }
}
