using Android.App;
using Peltator.Android;

namespace GalriRo
{
    /// <summary>
    /// Interim: the settings screen's share of the CustomMessageBox that MibelioIsWorkingView.cs
    /// declares. Delete this file once MibelioIsWorkingView.cs is in the build.
    /// </summary>
    internal class CustomMessageBox : MessageBox
    {
        public CustomMessageBox(Activity context, string message, MessageBoxButton button) : base(context, message, button)
        {
        }

        public override int DisplayYes()
        {
            return Resource.String.OkString;
        }

        public override int DisplayNo()
        {
            return Resource.String.CancelString;
        }
    }
}
