/*
 * A checkable entry: its checked flag, display text and any attached object.
 */
using Peltator.Android.General;

namespace Peltator.Android.Adapter
{
    public interface ICheckboxAdapterItem
    {
        bool CheckedValue { get; set; }
        string DisplayValue { get; set; }
        object Anything { get; set; }
    }

}
