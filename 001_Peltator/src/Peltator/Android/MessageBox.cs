/*
 * Shows a modal Android alert dialog with a message, an optional title and one of four button
 * sets, and reports the pressed button through OnButtonClick. Every convenience constructor
 * forwards to the full one. That constructor builds and shows the dialog at once, locks the screen
 * orientation, and wires each button and the cancel path to RaiseEvent. RaiseEvent restores the
 * orientation saved in m_SetBackTo before it notifies listeners. Clicks arrive through callbacks
 * after the constructor returns, so subscribers attached after construction still receive them.
 * Button labels come from virtual methods that subclasses can override with their own string
 * resource ids.
 */
namespace Peltator.Android
{
	using System;
	using global::Android.App;
	using global::Android.Content;
	using global::Android.Content.PM;
	using global::Android.Graphics;
	using global::Android.Graphics.Drawables;
	using global::Android.Util;
	using global::Android.Views;
	using global::Android.Widget;
	using Peltator.Android.Views;

	public class MessageBox
	{
		/// <summary>
		/// Orientation handed to ScreenLock.UnLockScreenOrientation when the dialog closes; each
		/// constructor without an unlockTo argument passes Unspecified.
		/// </summary>
		private ScreenOrientation m_SetBackTo = ScreenOrientation.Unspecified;

		/// <summary>
		/// The shorter constructors differ only in which arguments they supply; the rest default to
		/// an empty title, a single OK button, icon id 0, null colors and Unspecified orientation.
		/// </summary>
		public MessageBox(Activity context, string message) : this(context, message, string.Empty, MessageBoxButton.OK, 0, null, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, ScreenOrientation unlockTo)
			: this(context, message, string.Empty, MessageBoxButton.OK, 0, null, unlockTo)
		{
		}


		public MessageBox(Activity context, string message, string title)
			: this(context, message, title, MessageBoxButton.OK, 0, null, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, string title, ScreenOrientation unlockTo)
			: this(context, message, title, MessageBoxButton.OK, 0, null, unlockTo)
		{
		}

		public MessageBox(Activity context, string message, string title, int[] colors)
			: this(context, message, title, MessageBoxButton.OK, 0, colors, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, string title, int[] colors, ScreenOrientation unlockTo)
			: this(context, message, title, MessageBoxButton.OK, 0, colors, unlockTo)
		{
		}

		public MessageBox(Activity context, string message, MessageBoxButton button)
			: this(context, message, string.Empty, button, 0, null, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, MessageBoxButton button, ScreenOrientation unlockTo)
			: this(context, message, string.Empty, button, 0, null, unlockTo)
		{
		}


		public MessageBox(Activity context, string message, string title, MessageBoxButton button)
			: this(context, message, title, button, 0, null, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, ScreenOrientation unlockTo)
			: this(context, message, title, button, 0, null, unlockTo)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, int[] colors)
			: this(context, message, title, button, 0, colors, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, int[] colors, ScreenOrientation unlockTo)
			: this(context, message, title, button, 0, colors, unlockTo)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId)
			: this(context, message, title, button, iconResId, null, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId, ScreenOrientation unlockTo)
			: this(context, message, title, button, iconResId, null, unlockTo)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId, int[] colors)
			: this(context, message, title, button, iconResId, colors, ScreenOrientation.Unspecified)
		{
		}

		public MessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId, int[] colors, ScreenOrientation unlockTo)
		{
			m_SetBackTo = unlockTo;
			// Without a window manager nothing is built or shown, so OnButtonClick never fires and
			// the orientation is not locked.
			if (context.WindowManager != null)
			{
				var dialog = new AlertDialog.Builder(context).Create();

				// IsNullOrWhiteSpace alone already rejects null, empty and blank titles; a title
				// of only spaces leaves the dialog without a title.
				if (!string.IsNullOrEmpty(title) && !string.IsNullOrWhiteSpace(title))
				{
					dialog.SetTitle(title);
				}

				dialog.SetMessage(message);

				var iculture = new CultureInfo(context);

				// OK gives one button and OKCancel an OK and Cancel pair; YesNo gets Yes and No,
				// and any other value falls to the last branch with Yes, No and a third Cancel
				// button.
				if (button == MessageBoxButton.OK)
				{
					// Labels are resource ids from the Display methods, resolved through the
					// activity's resources, so overrides change the text without touching this
					// code.
					dialog.SetButton(context.Resources.GetString(this.DisplayOK()), (sender, e) => RaiseEvent(context, MessageBoxResult.OK));
				}
				else if (button == MessageBoxButton.OKCancel)
				{
					dialog.SetButton(context.Resources.GetString(this.DisplayOK()), (sender, e) => RaiseEvent(context, MessageBoxResult.OK));
					dialog.SetButton2(context.Resources.GetString(this.DisplayCancel()), (sender, e) => RaiseEvent(context, MessageBoxResult.Cancel));
				}
				else if (button == MessageBoxButton.YesNo)
				{
					dialog.SetButton(context.Resources.GetString(this.DisplayYes()), (sender, e) => this.RaiseEvent(context, MessageBoxResult.Yes));
					dialog.SetButton2(context.Resources.GetString(this.DisplayNo()), (sender, e) => this.RaiseEvent(context, MessageBoxResult.No));
				}
				else
				{
					dialog.SetButton(context.Resources.GetString(this.DisplayYes()), (sender, e) => this.RaiseEvent(context, MessageBoxResult.Yes));
					dialog.SetButton2(context.Resources.GetString(this.DisplayNo()), (sender, e) => this.RaiseEvent(context, MessageBoxResult.No));
					dialog.SetButton3(context.Resources.GetString(this.DisplayCancel()), (sender, e) => this.RaiseEvent(context, MessageBoxResult.Cancel));
				}

				// Cancelling reports None, so listeners can tell it apart from a pressed button;
				// it also restores the orientation.
				dialog.CancelEvent += (sender, e) => this.RaiseEvent(context, MessageBoxResult.None);

				dialog.Show();
				// Cancelable is switched off after Show, so the back key no longer dismisses the
				// dialog while it is open.
				dialog.SetCancelable(false);
				// The lock stays until RaiseEvent unlocks it to m_SetBackTo.
				ScreenLock.LockScreenOrientation(context);
			}
		}

		/// <summary>
		/// Signature of OnButtonClick; sender is the MessageBox and r the button pressed, or None
		/// on cancel.
		/// </summary>
		public delegate void ResultEventHandler(object sender, MessageBoxResult r);

		public event ResultEventHandler OnButtonClick;

		/// <summary>
		/// Unlocks before notifying, so handlers run with the orientation already set back to
		/// m_SetBackTo; with no subscriber only the unlock happens.
		/// </summary>
		private void RaiseEvent(Activity context, MessageBoxResult r)
		{
			ScreenLock.UnLockScreenOrientation(context, m_SetBackTo);
			if (this.OnButtonClick != null)
			{
				this.OnButtonClick(this, r);
			}
		}

		/// <summary>
		/// The four Display methods return Android framework string ids. They are called from the
		/// base constructor, so an override runs before the subclass constructor body and must not
		/// rely on fields that body sets.
		/// </summary>
		public virtual int DisplayYes()
		{
			return global::Android.Resource.String.Yes;
		}

		public virtual int DisplayNo()
		{
			return global::Android.Resource.String.No;
		}

		public virtual int DisplayOK()
		{
			return global::Android.Resource.String.Ok;
		}

		public virtual int DisplayCancel()
		{
			return global::Android.Resource.String.Cancel;
		}

		/// <summary>
		/// Builds a custom title view. A horizontal row holds the icon when iconResID is not 0,
		/// followed by a single-line bold-italic title cut with an ellipsis at the end. That row is
		/// stacked above a 15-pixel gradient strip.
		/// </summary>
		private View GetDialogTitle(Context context, string title, int iconResID, int[] colors)
		{
			var tv = new TextView(context);
			// The new size is 1.5 times the view's current TextSize value, applied in sp units.
			tv.SetTextSize(ComplexUnitType.Sp, tv.TextSize * 1.5f);
			tv.SetPadding(5, 2, 0, 2);
			tv.SetTypeface(Typeface.Default, TypefaceStyle.BoldItalic);
			tv.SetSingleLine(true);
			tv.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
			tv.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
			tv.Text = title;

			var titleLayout = new LinearLayout(context);
			titleLayout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
			titleLayout.Orientation = global::Android.Widget.Orientation.Horizontal;
			titleLayout.SetGravity(GravityFlags.CenterVertical);

			if (iconResID != 0)
			{
				var image = new ImageView(context);
				image.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
				image.SetPadding(5, 5, 5, 5);
				image.SetImageResource(iconResID);
				titleLayout.AddView(image);
			}

			titleLayout.AddView(tv);

			var lowerDiv = new ImageView(context);
			lowerDiv.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, 15);
			lowerDiv.SetScaleType(ImageView.ScaleType.FitXy);
			// Null colors fall back to a three-color khaki-to-orange-red gradient; the colors run
			// left to right across the strip.
			if (colors == null)
			{
				colors = new int[] { Color.DarkKhaki, Color.Khaki, Color.OrangeRed };
			}

			var layered_gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, colors);
			lowerDiv.SetBackgroundDrawable(layered_gradient);

			var titleHandle = new LinearLayout(context);
			titleHandle.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
			titleHandle.Orientation = global::Android.Widget.Orientation.Vertical;
			titleHandle.AddView(titleLayout);
			titleHandle.AddView(lowerDiv);

			return titleHandle;
		}

		/// <summary>
		/// Wraps the message, bold at 20 dip, in a ScrollView so text longer than the dialog can be
		/// scrolled.
		/// </summary>
		private View GetDialogMessage(Context context, string message)
		{
			var msg = new TextView(context);
			msg.Text = message;
			msg.SetTextSize(ComplexUnitType.Dip, 20);
			msg.SetTypeface(null, TypefaceStyle.Bold);
			msg.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
			msg.SetPadding(5, 5, 5, 5);

			var bottomLayout = new ScrollView(context);
			bottomLayout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
			bottomLayout.SetPadding(14, 2, 10, 12);
			bottomLayout.AddView(msg);
			return bottomLayout;
		}
	}
}
