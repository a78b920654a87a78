/*
 * Shows an Android alert dialog holding an EditText, with an optional header (title, icon,
 * gradient underline) and one, two or three buttons, and reports the typed text and the chosen
 * result through the OnButtonClick event. Every constructor overload forwards to one full
 * constructor that builds the dialog and shows it at once, using GetDialogTitle for the header and
 * GetDialogMessage for the input view. A result can come from a dialog button, from the keyboard's
 * Done action, or from the dialog being cancelled, which gives MessageBoxResult.None with empty
 * text. Each of these paths goes through RaiseEvent, which first calls
 * ScreenLock.UnLockScreenOrientation with the orientation stored at construction, undoing the
 * ScreenLock.LockScreenOrientation call made after Show. The button handlers find the EditText
 * again through the view ID 666, which GetDialogMessage assigns.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Text;
using Android;
using System.Globalization;
using Android.Text.Method;
using Android.Util;
using Android.Content.PM;

using Peltator.Android.Views;

namespace Peltator.Android
{
    ///<summary>
    /// AlertDialog implementation
    /// use alertdialog to prompt EditText dialog
    ///</summary>
    public class EditMessageBox
    {
		/// <summary>
		/// Character limit used by every overload that takes no messageMaxLength. GetDialogMessage
		/// turns it into an InputFilterLengthFilter, so the EditText never holds more than 255
		/// typed characters.
		/// </summary>
		public const int DEFAULT_MAX_LENGTH = 255;

        /// <summary>
        /// Callback signature for results: the sender is this EditMessageBox, and the EditResult
        /// carries the EditText content and the MessageBoxResult for the chosen action.
        /// </summary>
        public delegate void ResultEventHandler(object sender, EditResult r);
        /// <summary>
        /// The dialog is already shown when the constructor returns, but results only arrive later,
        /// from UI callbacks. Handlers attached right after construction therefore still receive
        /// them. No handler means the result is dropped.
        /// </summary>
        public event ResultEventHandler OnButtonClick;
        /// <summary>
        /// Single exit point for every result path (buttons, Done key, cancel). The orientation
        /// unlock runs before the null check on OnButtonClick, so the screen is unlocked even when
        /// nobody listens.
        /// </summary>
        private void RaiseEvent(Activity context, EditResult r)
        {

			// Passes m_SetBackTo, the unlockTo value saved by the full constructor; the short
			// overloads save ScreenOrientation.Unspecified here.
			ScreenLock.UnLockScreenOrientation(context, m_SetBackTo);
			if (OnButtonClick != null) {
				OnButtonClick (this, r);			
			}
        }
        ///<param name="editText"> edittext's content</param> 
        ///<param name="title"> title.</param> 
        ///<param name="button"> Display button type(Default 1 button type)</param> 
        ///<param name="iconResId"> icon's resource id</param> 
        ///<param name="colors"> title's underline Gradient array</param> 
        ///<param name="inputHint"> inputHint</param>
        ///<param name="input"> input</param>
        ///<param name="unlockTo"> unlock orientation</param>

		public EditMessageBox(Activity context, string inputHint)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		/// <summary>
		/// Each overload below only fills defaults and forwards to the full constructor:
		/// DEFAULT_MAX_LENGTH, empty title and initial text, a single OK button, icon 0 (no icon),
		/// null colors (the default gradient), InputTypes.ClassText and
		/// ScreenOrientation.Unspecified. Each one overrides only the parameters it names.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint, InputTypes input)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, input, unlockTo)
		{ }

        /// <summary>
        /// A title that is empty or only whitespace is skipped by the full constructor, so passing
        /// one gives the same dialog as the title-less overloads.
        /// </summary>
        public EditMessageBox(Activity context, string inputHint, string title)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, string title, InputTypes input)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, null, input, unlockTo)
		{ }

		/// <summary>
		/// Colors feed the header's GradientDrawable, so they only appear when a non-blank title is
		/// given.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint, string title, int[] colors)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, colors, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, string title, int[] colors, InputTypes input)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, colors, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, int[] colors, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, colors, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, int[] colors, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, MessageBoxButton.OK, 0, colors, input, unlockTo)
		{ }

		/// <summary>
		/// The button value picks the button set in the full constructor. OK gives one button,
		/// OKCancel and YesNo give two, and any other value gives Yes, No and Cancel.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint, MessageBoxButton button)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, button, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, MessageBoxButton button, InputTypes input)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, button, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, MessageBoxButton button, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, button, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, MessageBoxButton button, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, string.Empty, string.Empty, button, 0, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		/// <summary>
		/// The only short overload that sets initial text. It takes two strings in the order
		/// editText then title, while the overload above takes only title. A call with one extra
		/// string argument therefore moves the meaning of both strings.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint, string editText, string title, MessageBoxButton button)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, editText, button, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, InputTypes input)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, ScreenOrientation unlockTo)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int[] colors)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, colors, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int[] colors, InputTypes input)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, colors, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int[] colors, ScreenOrientation unlockTo)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, colors, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int[] colors, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, 0, colors, input, unlockTo)
		{ }

		/// <summary>
		/// An iconResId of 0 adds no icon; any other value is loaded with SetImageResource to the
		/// left of the title text.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int iconResId)
			: this(context, inputHint,  DEFAULT_MAX_LENGTH, title, string.Empty, button, iconResId, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int iconResId, InputTypes input)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, iconResId, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int iconResId, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, iconResId, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int iconResId, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, iconResId, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int iconResId, int[] colors)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, iconResId, colors, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, string title, MessageBoxButton button, int iconResId, int[] colors, InputTypes input)
			: this(context, inputHint, DEFAULT_MAX_LENGTH, title, string.Empty, button, iconResId, colors, input, ScreenOrientation.Unspecified)
		{ }

		/// <summary>
		/// From here on, the third argument is an int messageMaxLength, so a call like (context,
		/// hint, 50) picks this group instead of the string-title overloads. The value is passed
		/// straight to InputFilterLengthFilter without a range check.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, InputTypes input)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, messageMaxLength, string.Empty, string.Empty, MessageBoxButton.OK, 0, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, InputTypes input)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, int[] colors)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, colors, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, int[] colors, InputTypes input)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, colors, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, int[] colors, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, colors, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, int[] colors, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint, messageMaxLength, title, string.Empty, MessageBoxButton.OK, 0, colors, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, MessageBoxButton button)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, button, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, MessageBoxButton button, InputTypes input)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, button, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, MessageBoxButton button, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, button, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, MessageBoxButton button, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, string.Empty, string.Empty, button, 0, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, InputTypes input)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int[] colors)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, colors, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int[] colors, InputTypes input)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, colors, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int[] colors, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, colors, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int[] colors, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, 0, colors, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int iconResId)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, iconResId, null, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int iconResId, InputTypes input)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, iconResId, null, input, ScreenOrientation.Unspecified)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int iconResId, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, iconResId, null, InputTypes.ClassText, unlockTo)
		{ }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int iconResId, InputTypes input, ScreenOrientation unlockTo)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, iconResId, null, input, unlockTo)
		{ }

		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int iconResId, int[] colors)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, iconResId, colors, InputTypes.ClassText, ScreenOrientation.Unspecified)
        { }
		public EditMessageBox(Activity context, string inputHint, int messageMaxLength, string title, MessageBoxButton button, int iconResId, int[] colors, InputTypes input)
			: this(context, inputHint,  messageMaxLength, title, string.Empty, button, iconResId, colors, input, ScreenOrientation.Unspecified)
		{ }

		/// <summary>
		/// Builds, shows and wires the dialog in the constructor itself; there is no separate Show
		/// method. The order is: save the unlock orientation, create the dialog, add the header and
		/// input view, add the buttons and the cancel handler, show the dialog, make it
		/// non-cancelable, and lock orientation. If context.WindowManager is null, none of this
		/// runs: nothing is shown, the orientation is not locked and m_BaseDialog stays null.
		/// </summary>
		public EditMessageBox(Activity context, string inputHint,  int messageMaxLength, string title, string editText, MessageBoxButton button, int iconResId, int[] colors, InputTypes input, ScreenOrientation unlockTo)
        {
			// Saved first because every result path reads it through RaiseEvent.
			m_SetBackTo = unlockTo;
			if (context.WindowManager != null) {
                AlertDialog.Builder builder = new AlertDialog.Builder(context);
                // The dialog is created from the builder before it is configured; all settings
                // below go to the AlertDialog instance directly, not to the builder.
                AlertDialog alert = builder.Create();
				// Stored before GetDialogMessage builds the EditText. That is where the Done
				// handler is created that dismisses this dialog.
				m_BaseDialog = alert;
                // Both checks together reject null, "" and whitespace-only titles such as "   ".
                // In those cases the dialog keeps no custom header at all.
                if (!string.IsNullOrEmpty(title) && !string.IsNullOrWhiteSpace(title))
                {
                    View headerView = GetDialogTitle(context, title, iconResId, colors);
                    alert.SetCustomTitle(headerView);
                }
				// Returns a ScrollView wrapping the EditText, not the EditText itself. That is why
				// the button handlers below search it with FindViewById(666) instead of casting
				// it.
				View customMessage = GetDialogMessage(context, inputHint,  editText, messageMaxLength, input, button);
                alert.SetView(customMessage);
                CultureInfo ci = new CultureInfo(context);
                // Each branch adds buttons with the platform's own localized strings (Ok, Cancel,
                // Yes, No). Each button lambda reads the EditText text at click time, so edits
                // made up to the click are included.
                if (button == MessageBoxButton.OK)
                {
                    // The text comes from the EditText with ID 666 inside customMessage. Giving
                    // that view another ID in GetDialogMessage would make this lookup return null
                    // and the cast fail when the button is pressed.
                    alert.SetButton(context.Resources.GetString(global::Android.Resource.String.Ok), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.OK)); });
                }
                else if (button == MessageBoxButton.OKCancel)
                {
                    alert.SetButton(context.Resources.GetString(global::Android.Resource.String.Ok), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.OK)); });
                    alert.SetButton2(context.Resources.GetString(global::Android.Resource.String.Cancel), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.Cancel)); });
                }
                else if (button == MessageBoxButton.YesNo)
                {
                    alert.SetButton(context.Resources.GetString(global::Android.Resource.String.Yes), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.Yes)); });
                    alert.SetButton2(context.Resources.GetString(global::Android.Resource.String.No), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.No)); });
                }
                else
                {
                    // Reached for any MessageBoxButton value other than OK, OKCancel and YesNo. It
                    // shows all three buttons and maps them to Yes, No and Cancel.
                    alert.SetButton(context.Resources.GetString(global::Android.Resource.String.Yes), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.Yes)); });
                    alert.SetButton2(context.Resources.GetString(global::Android.Resource.String.No), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.No)); });
                    alert.SetButton3(context.Resources.GetString(global::Android.Resource.String.Cancel), (s, e) => { RaiseEvent(context, new EditResult(((EditText)customMessage.FindViewById(666)).Text, MessageBoxResult.Cancel)); });
                }
                // Cancel reports MessageBoxResult.None with an empty string, dropping anything
                // typed. It also goes through RaiseEvent, so the orientation is unlocked on this
                // path too.
                alert.CancelEvent += (s, e) => { RaiseEvent(context, new EditResult(string.Empty, MessageBoxResult.None)); };
                // Asks for the soft keyboard to be visible when the dialog window appears,
                // together with the RequestFocus call in GetDialogMessage.
                alert.Window.SetSoftInputMode(SoftInput.StateVisible);
				alert.Show();
				// With cancelable set to false, the back key and touches outside the dialog do not
				// cancel it. The user then has to leave through a button or the Done action.
				alert.SetCancelable(false);
				// Called only after Show. The matching unlock happens in RaiseEvent when a result
				// is reported.
				ScreenLock.LockScreenOrientation(context);
			}
        }
		/// <summary>
		/// Builds the custom title: a horizontal row with an optional icon and the title text, then
		/// a gradient underline beneath it. Both are stacked in a vertical LinearLayout that is
		/// returned as the header view.
		/// </summary>
		private View GetDialogTitle(Context context, string title, int iconResID, int[] colors)
        {
            TextView header = new TextView(context);
            // TextSize is in pixels, so it is divided by ScaledDensity to get sp and then scaled
            // by 1.3. For example, 42 px at a scaled density of 3 gives 14 sp, and the header text
            // is set to 18.2 sp.
            float sizeInPixel = header.TextSize;
            float size_in_sp = sizeInPixel / context.Resources.DisplayMetrics.ScaledDensity;
            header.SetTextSize(ComplexUnitType.Sp, (size_in_sp * 1.3F));
            header.SetPadding(25, 22, 20, 22);
            header.SetTypeface(Typeface.Default, TypefaceStyle.BoldItalic);
            // The title is kept to one line and cut at the end with an ellipsis, so a long title
            // cannot grow the header's height.
            header.SetSingleLine(true);
            header.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
            header.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            header.Text = title;
            LinearLayout layoutHeader = new LinearLayout(context);
            layoutHeader.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutHeader.Orientation = Orientation.Horizontal;
            layoutHeader.SetGravity(GravityFlags.CenterVertical);
            // Icon 0 means none. The icon is added before the text, so it sits to the left in the
            // horizontal row.
            if (iconResID != 0)
            {
                ImageView iconImg = new ImageView(context);
                iconImg.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                iconImg.SetPadding(5, 5, 5, 5);
                iconImg.SetImageResource(iconResID);
                layoutHeader.AddView(iconImg);
            }
            layoutHeader.AddView(header);
            ImageView imgUnderline = new ImageView(context);
            // The underline is a full-width strip 15 pixels high. The gradient is set as its
            // background, and FitXy scaling stretches any content to that box.
            imgUnderline.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, 15);
            imgUnderline.SetScaleType(ImageView.ScaleType.FitXy);
            // With no colors given, the underline uses a fixed three-color gradient (DarkKhaki,
            // Khaki, OrangeRed) running left to right.
            if (colors == null)
            {
                colors = new int[] { global::Android.Graphics.Color.DarkKhaki, global::Android.Graphics.Color.Khaki, global::Android.Graphics.Color.OrangeRed };
            }
            GradientDrawable gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, colors);
            imgUnderline.SetBackgroundDrawable(gradient);
            LinearLayout header_line_layout = new LinearLayout(context);
            header_line_layout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
            header_line_layout.Orientation = Orientation.Vertical;
            // Adding the row first and the underline second puts the line below the title.
            header_line_layout.AddView(layoutHeader);
            header_line_layout.AddView(imgUnderline);
            return header_line_layout;
        }
		/// <summary>
		/// Builds the input field and its behaviour. The EditText gets the 1.3× text scaling, hint,
		/// initial text, input type, length filter, ID 666 and a Done action. It is wrapped in a
		/// ScrollView and focused, and the ScrollView is what gets returned. The button argument is
		/// only used to choose the result reported by the Done key.
		/// </summary>
		private View GetDialogMessage(Activity context, string inputHint, string editText, int messageMaxLength, InputTypes input, MessageBoxButton button)
        {
			EditText tv = new EditText(context);
			float sizeInPixel = tv.TextSize;
			float size_in_sp = sizeInPixel / context.Resources.DisplayMetrics.ScaledDensity;
			// Same pixel-to-sp conversion and 1.3× scaling as the header text, so input and title
			// grow by the same factor.
			tv.SetTextSize(ComplexUnitType.Sp, (size_in_sp * 1.3F));
			tv.Hint = inputHint;
			tv.Text = editText;
			// Makes the keyboard show a Done action. The EditorAction handler below treats it as
			// accepting the dialog.
			tv.ImeOptions = ImeAction.Done;
			tv.InputType = input;
			// This ID is how the constructor's button handlers find the field again. It must stay
			// in step with the FindViewById(666) calls there.
			tv.Id = 666;
            tv.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
            tv.SetPadding(25, 25, 25, 25);
            // SetFilters takes an array, and it holds just the length filter here. Any other
            // filter would have to be added to this array.
            IInputFilter[] fArray = new IInputFilter[1];
			fArray[0] = new InputFilterLengthFilter (messageMaxLength);
            tv.SetFilters(fArray);
			// Only the Done action is handled; other editor actions fall through unchanged. OK and
			// OKCancel dialogs report OK, while YesNo and the three-button set report Yes. Done is
			// thus treated like the first button.
			tv.EditorAction += (sender, e) => {
				if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Done)
				{
					
					if(button == MessageBoxButton.OK || button == MessageBoxButton.OKCancel)
						RaiseEvent(context, new EditResult(tv.Text, MessageBoxResult.OK));
					else
						RaiseEvent(context, new EditResult(tv.Text, MessageBoxResult.Yes));
					// Dismiss() closes the dialog after the result has been raised. Unlike Cancel() it
					// does not go through the CancelEvent handler, which would raise a second result.
					m_BaseDialog.Dismiss();
				}
			};
			// When the field gains focus, the cursor is moved to the end of the text. Typing then
			// goes after any initial text instead of before it.
			tv.FocusChange += (s,e)=>{
				if (e.HasFocus)
				{
					tv.SetSelection(tv.Text.Length);
				}
			};
            // Wrapping the field in a ScrollView lets tall content, such as multi-line input
            // types, scroll inside the dialog instead of pushing the buttons away.
            ScrollView builderScrollView = new ScrollView(context);
			builderScrollView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
            builderScrollView.SetPadding(14, 2, 10, 12);
			builderScrollView.AddView(tv);
			// Focus is requested before the view is returned and attached. The field is then the
			// focused view when the dialog opens and the soft keyboard appears.
			tv.RequestFocus();
            return builderScrollView;
        }
        /// <summary>
        /// Orientation passed to ScreenLock.UnLockScreenOrientation on every result. It is set from
        /// unlockTo as the constructor's first step.
        /// </summary>
        ScreenOrientation m_SetBackTo;
        /// <summary>
        /// Assigned only inside the WindowManager check, and used by the Done handler to dismiss
        /// the dialog.
        /// </summary>
        AlertDialog m_BaseDialog;
    }
}
