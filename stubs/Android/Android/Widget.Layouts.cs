// Part of the stand-in for the Android framework (Mono.Android): layouts, images, progress bars, pickers and toasts.
using System;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>
	/// Stands in for the platform's layout containers, image views, progress bars, date and time
	/// pickers and toasts, keeping their state in plain properties, reading XML attributes through
	/// XmlAttributes and resolving resource references through Env.Resources.
	/// </summary>
	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			if (XmlAttributes.Of(attrs)?.Android("orientation") == "vertical")
				Orientation = Orientation.Vertical;
		}

		public LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Orientation Orientation { get; set; }

		public GravityFlags Gravity { get; private set; }

		public void SetGravity(GravityFlags gravity)
		{
			Gravity = gravity;
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
		{
			return Orientation == Orientation.Horizontal
				? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
				: new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(int width, int height, float weight) : base(width, height)
			{
				Weight = weight;
			}

			public float Weight { get; set; }

			public GravityFlags Gravity { get; set; }
		}
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout(Context context) : base(context)
		{
			Orientation = Orientation.Vertical;
		}

		public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Orientation = Orientation.Vertical;
		}

		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context)
		{
		}

		public TableRow(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}

		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context)
		{
		}

		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// A second direct child raises InvalidOperationException here, where Android throws
		/// IllegalStateException.
		/// </summary>
		public override void AddView(View child, int index)
		{
			if (ChildCount > 0)
				throw new InvalidOperationException("ScrollView can host only one direct child");
			base.AddView(child, index);
		}
	}

	/// <summary>
	/// Takes any number of children in this stub, while Android's HorizontalScrollView, like
	/// ScrollView, throws when a second direct child is added.
	/// </summary>
	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context)
		{
		}

		public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class Space : View
	{
		public Space(Context context) : base(context)
		{
		}

		public Space(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var src = XmlAttributes.Of(attrs)?.Android("src");
			if (src != null)
			{
				int id = Env.Resources.ResolveReference(src);
				if (id != 0)
					Drawable = new ResourceDrawable(id);
			}
			ContentDescription = XmlAttributes.Of(attrs)?.Text("contentDescription");
		}

		public Drawable Drawable { get; private set; }

		public string ContentDescription { get; set; }

		public ScaleType ImageScaleType { get; private set; } = ScaleType.FitCenter;

		public void SetImageResource(int resId)
		{
			Drawable = resId == 0 ? null : new ResourceDrawable(resId);
		}

		public void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
		}

		public void SetScaleType(ScaleType scaleType)
		{
			ImageScaleType = scaleType;
		}

		public enum ScaleType
		{
			Matrix,
			FitXy,
			FitStart,
			FitCenter,
			FitEnd,
			Center,
			CenterCrop,
			CenterInside,
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context)
		{
			Clickable = true;
			Focusable = true;
		}

		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Clickable = true;
			Focusable = true;
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context)
		{
		}

		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var a = XmlAttributes.Of(attrs);
			if (a == null)
				return;
			Max = a.Int("max", 100);
			Progress = a.Int("progress", 0);
			// Without a horizontal style a progress bar is the spinning wheel.
			var style = a.GetAttributeValue(string.Empty, "style");
			Indeterminate = a.Bool("indeterminate", style == null || !style.Contains("Horizontal"));
		}

		public int Max { get; set; } = 100;

		/// <summary>
		/// The setter stores any value, while Android's setProgress clamps it to the range up to
		/// Max; here only IncrementProgressBy clamps.
		/// </summary>
		public int Progress { get; set; }

		public bool Indeterminate { get; set; } = true;

		public void IncrementProgressBy(int diff)
		{
			Progress = Math.Max(0, Math.Min(Max, Progress + diff));
		}
	}

	/// <summary>
	/// Picks a date. Like the platform's, it holds a row of three number fields (day, month, year),
	/// each a "+" button, a text field and a "−" button.
	/// </summary>
	public class DatePicker : FrameLayout
	{
		static readonly CultureInfo german = new CultureInfo("de-DE");
		readonly EditText dayField;
		readonly EditText monthField;
		readonly EditText yearField;
		IOnDateChangedListener listener;
		DateTime date;

		public DatePicker(Context context) : base(context)
		{
			var root = new LinearLayout(context) { Orientation = Orientation.Vertical };
			var spinners = new LinearLayout(context) { Orientation = Orientation.Horizontal };
			dayField = AddField(context, spinners, d => d.AddDays(1), d => d.AddDays(-1));
			monthField = AddField(context, spinners, d => d.AddMonths(1), d => d.AddMonths(-1));
			yearField = AddField(context, spinners, d => d.AddYears(1), d => d.AddYears(-1));
			root.AddView(spinners);
			AddView(root);
			Show(DateTime.Today);
		}

		public DatePicker(Context context, IAttributeSet attrs) : this(context)
		{
			var id = XmlAttributes.Of(attrs)?.Android("id");
			if (id != null)
				Id = Env.Resources.ResolveReference(id);
		}

		public int Year { get { return date.Year; } }

		/// <summary>The month, counted from 0 for January.</summary>
		public int Month { get { return date.Month - 1; } }

		public int DayOfMonth { get { return date.Day; } }

		public DateTime DateTime { get { return date; } }

		public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
		{
			Show(new DateTime(year, monthOfYear + 1, dayOfMonth));
			listener = onDateChangedListener;
		}

		public void UpdateDate(int year, int month, int dayOfMonth)
		{
			SetDate(new DateTime(year, month + 1, dayOfMonth));
		}

		/// <summary>The device's input for the picker: a date as dd.MM.yyyy or yyyy-MM-dd.</summary>
		internal void SetFromText(string text)
		{
			var formats = new[] { "d.M.yyyy", "dd.MM.yyyy", "yyyy-MM-dd", "yyyy-M-d" };
			if (!DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
				throw new FormatException("not a date (dd.MM.yyyy): " + text);
			SetDate(value);
		}

		void SetDate(DateTime value)
		{
			if (value == date)
				return;
			Show(value);
			listener?.OnDateChanged(this, Year, Month, DayOfMonth);
		}

		void Show(DateTime value)
		{
			date = value.Date;
			dayField.Text = date.Day.ToString(CultureInfo.InvariantCulture);
			// Month names are always German abbreviations here, whereas Android's picker uses the
			// device locale.
			monthField.Text = german.DateTimeFormat.GetAbbreviatedMonthName(date.Month);
			yearField.Text = date.Year.ToString(CultureInfo.InvariantCulture);
		}

		EditText AddField(Context context, LinearLayout row, Func<DateTime, DateTime> up, Func<DateTime, DateTime> down)
		{
			var field = new LinearLayout(context) { Orientation = Orientation.Vertical };
			var increment = new Button(context) { Text = "+" };
			increment.Click += (s, e) => SetDate(up(date));
			var text = new EditText(context);
			var decrement = new Button(context) { Text = "-" };
			decrement.Click += (s, e) => SetDate(down(date));
			field.AddView(increment);
			field.AddView(text);
			field.AddView(decrement);
			row.AddView(field);
			return text;
		}

		public interface IOnDateChangedListener
		{
			void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}
	}

	public class TimePicker : FrameLayout
	{
		int hour = DateTime.Now.Hour;
		int minute = DateTime.Now.Minute;

		public TimePicker(Context context) : base(context)
		{
		}

		public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Java.Lang.Integer CurrentHour
		{
			get { return new Java.Lang.Integer(hour); }
			set { hour = (int)value; }
		}

		public Java.Lang.Integer CurrentMinute
		{
			get { return new Java.Lang.Integer(minute); }
			set { minute = (int)value; }
		}

		/// <summary>The device's input for the picker: a time as HH:mm.</summary>
		internal void SetFromText(string text)
		{
			if (!DateTime.TryParseExact(text.Trim(), new[] { "H:mm", "HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
				throw new FormatException("not a time (HH:mm): " + text);
			hour = value.Hour;
			minute = value.Minute;
		}
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	/// <summary>A short message; the device lists it once on its next screen.</summary>
	public class Toast : Java.Lang.Object
	{
		string text;

		Toast(string text, ToastLength duration)
		{
			this.text = text;
			Duration = duration;
		}

		public ToastLength Duration { get; set; }

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text, duration);
		}

		public static Toast MakeText(Context context, int resId, ToastLength duration)
		{
			return new Toast(context.GetString(resId), duration);
		}

		public void SetText(string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Passes the text to Env.Report instead of displaying it, and Duration is not used.
		/// </summary>
		public void Show()
		{
			Env.Report("toast: " + text);
		}

		/// <summary>
		/// Does nothing in this stub; Android's Cancel hides a toast that is showing or drops one
		/// still waiting to show.
		/// </summary>
		public void Cancel()
		{
		}
	}
}
