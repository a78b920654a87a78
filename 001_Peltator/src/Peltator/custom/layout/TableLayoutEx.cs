using Android.Content;
using Android.Util;

namespace peltator.custom.layout
{
    /// <summary>
    /// The name the app's activities and layouts use for Peltator.Android.Views.TableLayoutEx; its
    /// events and their argument types are inherited from there, so both names work.
    /// </summary>
    public class TableLayoutEx : Peltator.Android.Views.TableLayoutEx
    {
        public TableLayoutEx(Context context) : base(context)
        {
        }

        public TableLayoutEx(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
