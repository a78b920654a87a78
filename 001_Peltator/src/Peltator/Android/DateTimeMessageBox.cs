using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using Peltator.Android.Views;

namespace Peltator.Android
{
    /// <summary>
    /// Displays a message box that can contain text, buttons, and an icon, and then responds based on the user's selection.
    /// </summary>
    public class DateTimeMessageBox
    {
        /// <summary>
        /// Occurs when a button is clicked.
        /// </summary>
        public event EventHandler<DateTimeResult> OnButtonClick;

        private void RaiseEvent(Activity context, DateTimeResult r)
        {
            // The screen is unlocked before subscribers are notified, so a handler that starts a
            // new dialog or reads the orientation already sees the restored state. The value
            // restored is the unlockTo passed to the constructor, not whatever orientation was
            // active before the lock.
            ScreenLock.UnLockScreenOrientation(context, m_SetBackTo);

            // With no subscriber the dialog still closes and the screen is still unlocked; only
            // the notification is skipped.
            if (OnButtonClick != null)
            {
                OnButtonClick(this, r);
            }
        }

        /// <summary>
        /// This holds the orientation to return to when the dialog closes;
        /// ScreenOrientation.Unspecified is the default used by the constructors that take no
        /// unlockTo.
        /// </summary>
        private ScreenOrientation m_SetBackTo;
        /// <summary>
        /// This holds the date listener for the most recent date dialog built by this instance; it
        /// stays null in time mode.
        /// </summary>
        private OnDateChangedListener m_Listener;

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  DateTime defaultValue)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        public DateTimeMessageBox(Activity context,
                                  string title)
            : this(context, title, MessageBoxButton.OK, 0, null, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  DateTime defaultValue)
            : this(context, title, MessageBoxButton.OK, 0, null, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, null, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, null, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors)
            : this(context, title, MessageBoxButton.OK, 0, colors, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  DateTime defaultValue)
            : this(context, title, MessageBoxButton.OK, 0, colors, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, colors, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, colors, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button)
            : this(context, string.Empty, button, 0, null, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  DateTime defaultValue)
            : this(context, string.Empty, button, 0, null, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, button, 0, null, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, button, 0, null, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button)
            : this(context, title, button, 0, null, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  DateTime defaultValue)
            : this(context, title, button, 0, null, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, null, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, null, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors)
            : this(context, title, button, 0, colors, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  DateTime defaultValue)
            : this(context, title, button, 0, colors, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, colors, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, colors, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId)
            : this(context, title, button, iconResId, null, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  DateTime defaultValue)
            : this(context, title, button, iconResId, null, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, iconResId, null, DateTime.Now, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  DateTime defaultValue,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, iconResId, null, defaultValue, DateTimeFormat.Date, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  int[] colors)
            : this(context, title, button, iconResId, colors, DateTime.Now, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  int[] colors,
                                  DateTime defaultValue)
            : this(context, title, button, iconResId, colors, defaultValue, DateTimeFormat.Date, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  DateTimeFormat format)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, MessageBoxButton.OK, 0, null, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  DateTimeFormat format)
            : this(context, title, MessageBoxButton.OK, 0, null, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, title, MessageBoxButton.OK, 0, null, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, null, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, null, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  DateTimeFormat format)
            : this(context, title, MessageBoxButton.OK, 0, colors, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, title, MessageBoxButton.OK, 0, colors, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, colors, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  int[] colors,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, MessageBoxButton.OK, 0, colors, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  DateTimeFormat format)
            : this(context, string.Empty, button, 0, null, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, string.Empty, button, 0, null, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, button, 0, null, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  MessageBoxButton button,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, string.Empty, button, 0, null, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  DateTimeFormat format)
            : this(context, title, button, 0, null, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, title, button, 0, null, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, null, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, null, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  DateTimeFormat format)
            : this(context, title, button, 0, colors, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, title, button, 0, colors, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, colors, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int[] colors,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, 0, colors, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  DateTimeFormat format)
            : this(context, title, button, iconResId, null, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, title, button, iconResId, null, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, iconResId, null, DateTime.Now, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
            : this(context, title, button, iconResId, null, defaultValue, format, unlockTo)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  int[] colors,
                                  DateTimeFormat format)
            : this(context, title, button, iconResId, colors, DateTime.Now, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  int[] colors,
                                  DateTime defaultValue,
                                  DateTimeFormat format)
            : this(context, title, button, iconResId, colors, defaultValue, format, ScreenOrientation.Unspecified)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="DateTimeMessageBox"/>.
        /// </summary>
        /// <param name="context">The current <see cref="Activity"/> that requested the position.</param>
        /// <param name="title">The title that is displayed at the top of the position.</param>
        /// <param name="button"><see cref="MessageBoxButton"/> to specify the buttons that are displayed on the message box.</param>
        /// <param name="iconResId">Resource Id of the icon to display on the message box. It can be 0 for no icon.</param>
        /// <param name="colors">If you want colors beside your title, pass an array of colors. If you don't want any colors pass null here (this is default).</param>
        /// <param name="defaultValue">The default value that is set at the position dialog.</param>
        /// <param name="format">Defines whether a date or a time picker is displayed.</param>
        /// <param name="unlockTo">Defines the screen unlock state. Use ScreenOrientation.Unspecified if you don't want any screen interaction. This is recommended to prevent crashes on lower devices.</param>
        public DateTimeMessageBox(Activity context,
                                  string title,
                                  MessageBoxButton button,
                                  int iconResId,
                                  int[] colors,
                                  DateTime defaultValue,
                                  DateTimeFormat format,
                                  ScreenOrientation unlockTo)
        {
            // This is stored before anything else because RaiseEvent reads it on every exit path.
            // It is kept even when no dialog is shown below.
            m_SetBackTo = unlockTo;

            // When the activity has no window manager, no dialog is built or shown and the screen
            // is never locked. The instance then exists but never raises OnButtonClick.
            if (context.WindowManager != null)
            {
                AlertDialog.Builder myDialogBuilder = new AlertDialog.Builder(context);
                AlertDialog myDialog = myDialogBuilder.Create();

                // A title made only of whitespace is treated like no title, so the platform
                // default title area is kept. The icon and colours are then ignored too, because
                // only GetDialogTitle uses them.
                if (!string.IsNullOrEmpty(title) && !string.IsNullOrWhiteSpace(title))
                {
                    View customTitle = GetDialogTitle(context, title, iconResId, colors);
                    myDialog.SetCustomTitle(customTitle);
                }

                // The picker view is built before any button handler is attached, because every
                // handler closes over customMessage and searches it for id 666.
                View customMessage = GetDialogMessage(context, defaultValue, format);
                myDialog.SetView(customMessage);

                // cultureInfo is built from the activity but not read anywhere in this
                // constructor.
                CultureInfo cultureInfo = new CultureInfo(context);

                // MessageBoxButton.OK produces a single positive button. OKCancel and YesNo add a
                // negative button through SetButton2. Any other value, including YesNoCancel,
                // falls to the default branch, which adds a neutral Cancel through SetButton3.
                switch (button)
                {
                    case MessageBoxButton.OK:
                        // The button labels come from the platform's own string resources, so they
                        // follow the device language without resources in this project.
                        myDialog.SetButton(context.Resources.GetString(global::Android.Resource.String.Ok), (s, args) =>
                            {
                                // format is captured by each closure, so the handler reads from
                                // the same picker type that GetDialogMessage built for this
                                // dialog.
                                if (format == DateTimeFormat.Date)
                                {
                                    // Every button handler finds the picker again by the fixed id
                                    // 666 inside customMessage instead of holding a reference, so
                                    // this id must stay equal to the one assigned in
                                    // GetDialogMessage. If the two drift apart, FindViewById
                                    // returns null and DateTimeResult is built from a null picker.
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.OK));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.OK));
                                }
                            });

                        break;
                    case MessageBoxButton.OKCancel:
                        myDialog.SetButton(context.Resources.GetString(global::Android.Resource.String.Ok), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.OK));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.OK));
                                }
                            });

                        // The Cancel button still reads the picker and reports its value, unlike
                        // the dialog's CancelEvent, which reports DateTime.Now. Subscribers can
                        // tell the two apart only by MessageBoxResult.Cancel versus
                        // MessageBoxResult.None.
                        myDialog.SetButton2(context.Resources.GetString(global::Android.Resource.String.Cancel), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    // The negative button reports the same picker value as the
                                    // positive one; only the MessageBoxResult differs. Callers
                                    // decide by the result kind alone.
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.Cancel));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.Cancel));
                                }
                            });

                        break;
                    case MessageBoxButton.YesNo:
                        myDialog.SetButton(context.Resources.GetString(global::Android.Resource.String.Yes), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.Yes));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.Yes));
                                }
                            });

                        myDialog.SetButton2(context.Resources.GetString(global::Android.Resource.String.No), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.No));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.No));
                                }
                            });

                        break;
                    default:
                        // The default branch uses Yes and No like YesNo, plus a third Cancel
                        // button. Any MessageBoxButton value that is not named in the cases above
                        // gets this three-button layout.
                        myDialog.SetButton(context.Resources.GetString(global::Android.Resource.String.Yes), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.Yes));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.Yes));
                                }
                            });

                        myDialog.SetButton2(context.Resources.GetString(global::Android.Resource.String.No), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.No));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.No));
                                }
                            });

                        // SetButton3 is the neutral slot, so Cancel sits between or beside Yes and
                        // No depending on the platform's button order, not necessarily last.
                        myDialog.SetButton3(context.Resources.GetString(global::Android.Resource.String.Cancel), (s, args) =>
                            {
                                if (format == DateTimeFormat.Date)
                                {
                                    DatePicker datePicker = customMessage.FindViewById<DatePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(datePicker,
                                                                    MessageBoxResult.Cancel));
                                }
                                else
                                {
                                    TimePicker timePicker = customMessage.FindViewById<TimePicker>(666);
                                    RaiseEvent(context, new DateTimeResult(timePicker,
                                                                    MessageBoxResult.Cancel));
                                }
                            });


                        break;
                }
                // This handler is attached after the buttons, but it takes effect for the whole
                // life of the dialog; where it is registered does not change when it fires.
                myDialog.CancelEvent += delegate(object s, EventArgs args)
                    {
                        // A cancelled dialog has no picker to read, so the result carries the
                        // current time together with MessageBoxResult.None rather than the value
                        // the user was editing. Subscribers should check the result kind before
                        // trusting the value.
                        RaiseEvent(context, new DateTimeResult(DateTime.Now,
                                                        MessageBoxResult.None));
                    };

                // Show is called before SetCancelable(false) and before the orientation lock. The
                // lock therefore takes effect only once the dialog is already visible.
                myDialog.Show();
                // Once this is false, the back key cannot dismiss the dialog, so the CancelEvent
                // handler above only fires if something else cancels it. In normal use the result
                // therefore always comes from one of the buttons.
                myDialog.SetCancelable(false);
                // The orientation is locked while the dialog is open and released in RaiseEvent
                // using m_SetBackTo. Every path that ends the dialog goes through RaiseEvent, so
                // every button handler and the cancel handler must keep calling it, or the
                // activity stays locked after the dialog closes.
                ScreenLock.LockScreenOrientation(context);
            }

        }

        /// <summary>
        /// Builds the custom title as a vertical stack: a row with an optional icon and the text,
        /// then a 15-pixel gradient bar underneath.
        /// </summary>
        private View GetDialogTitle(Context context, string title, int iconResID, int[] colors)
        {
            TextView titleText = new TextView(context);
            // TextSize is read in pixels, but the new size is set in Sp. On a screen with a scale
            // factor above one, the title therefore grows by more than 1.5 times; for example a 14
            // px default on a 1.5 density screen becomes 21 sp, or about 31.5 px.
            titleText.SetTextSize(global::Android.Util.ComplexUnitType.Sp, titleText.TextSize * 1.5f);
            titleText.SetPadding(5, 2, 0, 2);
            titleText.SetTypeface(Typeface.Default, TypefaceStyle.BoldItalic);
            // Single line with an end ellipsis keeps a long title from pushing the icon and colour
            // bar out of place.
            titleText.SetSingleLine(true);
            titleText.Ellipsize = TextUtils.TruncateAt.End;
            titleText.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            titleText.Text = title;

            LinearLayout inner = new LinearLayout(context);
            inner.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            inner.Orientation = Orientation.Horizontal;
            inner.SetGravity(GravityFlags.CenterVertical);

            // A resource id of 0 means "no icon", so no ImageView is added and the text starts at
            // the left edge.
            if (iconResID != 0)
            {
                ImageView titleIcon = new ImageView(context);
                titleIcon.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                titleIcon.SetPadding(5, 5, 5, 5);
                titleIcon.SetImageResource(iconResID);
                inner.AddView(titleIcon);
            }

            // The text is added after the icon so the icon always appears on its left.
            inner.AddView(titleText);

            ImageView titleBar = new ImageView(context);
            // The bar height of 15 is in raw pixels, so it looks thinner on denser screens.
            titleBar.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, 15);
            titleBar.SetScaleType(ImageView.ScaleType.FitXy);

            // Null means the default three-colour gradient. A non-null array is passed on to
            // GradientDrawable as given, so its length and contents are the caller's
            // responsibility.
            if (colors == null)
            {
                colors = new int[]{Color.DarkKhaki,Color.Khaki,Color.OrangeRed};
            }

            // The colours are spread evenly from left to right across the bar in array order.
            GradientDrawable rectangle = new GradientDrawable(GradientDrawable.Orientation.LeftRight, colors);
            titleBar.SetBackgroundDrawable(rectangle);

            LinearLayout outer = new LinearLayout(context);
            outer.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            outer.Orientation = Orientation.Vertical;
            outer.AddView(inner);
            outer.AddView(titleBar);

            return outer;
        }
        
        /// <summary>
        /// Wraps the picker in a ScrollView so it can still be reached on short or landscape
        /// screens where the dialog cannot show it whole.
        /// </summary>
        private View GetDialogMessage(Context context, DateTime defaultValue, DateTimeFormat format)
        {
            ScrollView customLayout = new ScrollView(context);
            customLayout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            customLayout.SetPadding(14, 2, 10, 12);

            if (format == DateTimeFormat.Date)
            {
                // The listener is kept in a field so the managed object stays referenced for as
                // long as this instance lives. A new one replaces it each time a date dialog is
                // built.
                m_Listener = new OnDateChangedListener();

                DatePicker datePicker = new DatePicker(context);
                // Android's DatePicker counts months from zero (January = 0) while DateTime.Month
                // runs 1 to 12, so one is subtracted; for 15 March 2024 the picker is initialised
                // with (2024, 2, 15). Dropping the "-1" would open the dialog one month late, and
                // for a 31st it would land on a day the next month may not have.
                datePicker.Init(defaultValue.Year, defaultValue.Month-1, defaultValue.Day, m_Listener);
                datePicker.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                datePicker.SetPadding(5, 5, 5, 5);
                // This id is the only link between the picker built here and the button handlers
                // in the constructor, which look it up with FindViewById<DatePicker>(666). It must
                // not be changed without changing every lookup, and no other view inside
                // customLayout may carry the same id.
                datePicker.Id = 666;

                customLayout.AddView(datePicker);
            }
            else
            {
                TimePicker timePicker = new TimePicker(context);
                // Only hour and minute are taken from defaultValue; seconds and the date part are
                // dropped in time mode.
                timePicker.CurrentHour = new Java.Lang.Integer(defaultValue.Hour);
                timePicker.CurrentMinute = new Java.Lang.Integer(defaultValue.Minute);
                timePicker.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                timePicker.SetPadding(5, 5, 5, 5);
                // The time picker shares id 666 with the date picker. Only one of the two is ever
                // created per dialog, so the handlers tell them apart by the requested format, not
                // by id.
                timePicker.Id = 666;

                customLayout.AddView(timePicker);
            }

            return customLayout;
        }
        
        /// <summary>
        /// A Java-side listener is needed because DatePicker.Init expects a platform callback
        /// object. This one only writes each change to the console; it does not affect the value
        /// that is reported.
        /// </summary>
        private class OnDateChangedListener : Java.Lang.Object, DatePicker.IOnDateChangedListener
        {

            #region IOnDateChangedListener Members

            /// <summary>
            /// The picker calls this on every date change while the dialog is open. The value
            /// reported on a button press is read from the picker itself, not from here.
            /// </summary>
            public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                // monthOfYear is printed as the picker gives it, zero-based, so a date in March is
                // logged with month 2.
                System.Console.WriteLine("{0}.{1}.{2}", dayOfMonth, monthOfYear, year);
            }

            #endregion
        }
    }
}
