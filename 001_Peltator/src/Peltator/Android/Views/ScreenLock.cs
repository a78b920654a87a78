using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Peltator.Android.Views
{
    /// <summary>
    /// Keeps an activity in its current orientation while a dialog is open, so a rotation cannot
    /// recreate the activity under the dialog.
    /// </summary>
    public static class ScreenLock
    {
        /// <summary>
        /// Requests the orientation the activity shows now; an undefined one leaves the request as
        /// it is.
        /// </summary>
        public static void LockScreenOrientation(Activity activity)
        {
            switch (activity.Resources.Configuration.Orientation)
            {
                case Orientation.Portrait:
                    activity.RequestedOrientation = ScreenOrientation.Portrait;
                    break;
                case Orientation.Landscape:
                    activity.RequestedOrientation = ScreenOrientation.Landscape;
                    break;
            }
        }

        /// <summary>
        /// Requests setBackTo; ScreenOrientation.Unspecified lets the device rotate freely again.
        /// </summary>
        public static void UnLockScreenOrientation(Activity activity, ScreenOrientation setBackTo)
        {
            activity.RequestedOrientation = setBackTo;
        }
    }
}
