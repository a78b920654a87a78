// Part of the stand-in for the Android framework (Mono.Android): text widgets (TextView, EditText, buttons, check boxes).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	/// <summary>Shows a text. Every change, typed or set, goes through the input filters and raises TextChanged.</summary>
	public class TextView : View
	{
		/// <summary>
		/// Stands in for the platform's text widgets. TextView keeps its text as a string and sends
		/// every set, append and typed character through one Replace step, which runs the input
		/// filters and raises TextChanged. EditText adds a selection that follows each edit. The
		/// check and radio buttons keep a checked state, and RadioGroup keeps that state exclusive
		/// among its children.
		/// </summary>
		string text = string.Empty;
		IInputFilter[] filters = new IInputFilter[0];
		float textSize = 14f * DeviceInfo.Metrics.ScaledDensity;
		string acceptedCharacters;

		public TextView(Context context) : base(context)
		{
		}

		public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			var a = XmlAttributes.Of(attrs);
			if (a == null)
				return;
			var inputType = a.Android("inputType");
			if (inputType != null)
				InputType = ParseInputType(inputType);
			if (a.Bool("password", false))
				InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
			var ime = a.Android("imeOptions");
			if (ime != null)
				ImeOptions = ParseImeAction(ime);
			var size = a.Android("textSize");
			if (size != null)
				textSize = Env.Resources.ResolveDimension(size, textSize);
			acceptedCharacters = a.Text("digits");
			int maxLength = a.Int("maxLength", -1);
			if (maxLength >= 0)
				filters = new IInputFilter[] { new InputFilterLengthFilter(maxLength) };
			SingleLine = a.Bool("singleLine", false);
			var width = a.Android("width");
			if (width != null)
				SetWidth((int)Env.Resources.ResolveDimension(width, 0));
			Hint = a.Text("hint");
			var initial = a.Text("text");
			if (initial != null)
				text = initial;
		}

		public TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public virtual string Text
		{
			get { return text; }
			set { Replace(0, text.Length, value ?? string.Empty, true); }
		}

		public string Hint { get; set; }

		public InputTypes InputType { get; set; }

		public ImeAction ImeOptions { get; set; }

		public TextUtils.TruncateAt? Ellipsize { get; set; }

		internal bool SingleLine { get; private set; }

		internal Color? TextColor { get; private set; }

		internal Typeface Typeface { get; private set; }

		public float TextSize { get { return textSize; } }

		public Paint Paint
		{
			get { return paint ?? (paint = new Paint { TextSize = textSize }); }
		}

		Paint paint;

		public void Append(string value)
		{
			Replace(text.Length, text.Length, value ?? string.Empty, false);
		}

		public void SetTextSize(ComplexUnitType unit, float size)
		{
			textSize = TypedValue.ApplyDimension(unit, size, DeviceInfo.Metrics);
			if (paint != null)
				paint.TextSize = textSize;
		}

		public void SetTextColor(Color color) { TextColor = color; }

		public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = Typeface.Create(tf, style); }

		public void SetSingleLine() { SetSingleLine(true); }

		public void SetSingleLine(bool singleLine) { SingleLine = singleLine; }

		public void SetWidth(int pixels) { SetExplicitWidth(pixels); }

		public void SetFilters(IInputFilter[] filters) { this.filters = filters?.ToArray() ?? new IInputFilter[0]; }

		public IInputFilter[] GetFilters() { return filters.ToArray(); }

		/// <summary>The editor's action key (Done, Next …) pressed in this field.</summary>
		public void OnEditorAction(ImeAction actionCode)
		{
			// Only raises EditorAction; Android's onEditorAction, when no listener handles the
			// action, also moves focus for Next and hides the keyboard for Done.
			EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));
		}

		internal override int MeasureContentWidth()
		{
			return (int)Math.Ceiling(Paint.MeasureText(text)) + PaddingLeftValue + PaddingRightValue;
		}

		internal bool IsPassword
		{
			get
			{
				var variation = InputType & ~InputTypes.MaskClass & (InputTypes)0xff0;
				var cls = InputType & InputTypes.MaskClass;
				return cls == InputTypes.ClassText && (variation == InputTypes.TextVariationPassword || variation == InputTypes.TextVariationWebPassword)
					|| cls == InputTypes.ClassNumber && variation == InputTypes.NumberVariationPassword;
			}
		}

		/// <summary>
		/// Typing: the whole text is selected and deleted, then each character is typed, as the keyboard
		/// sends it. Characters the field's keyboard does not have are not typed.
		/// </summary>
		internal void Type(string newText)
		{
			if (text.Length > 0)
				Replace(0, text.Length, string.Empty, false);
			foreach (var c in newText ?? string.Empty)
			{
				if (!Accepts(c))
					continue;
				Replace(text.Length, text.Length, c.ToString(), false);
			}
		}

		bool Accepts(char c)
		{
			if (acceptedCharacters != null)
				return acceptedCharacters.IndexOf(c) >= 0;
			var cls = InputType & InputTypes.MaskClass;
			if (cls == InputTypes.ClassNumber)
				return char.IsDigit(c)
					|| c == '.' && (InputType & InputTypes.NumberFlagDecimal) != 0
					|| c == '-' && (InputType & InputTypes.NumberFlagSigned) != 0;
			if (cls == InputTypes.ClassPhone)
				return char.IsDigit(c) || "+-()#*,;/. N".IndexOf(c) >= 0;
			if (cls == InputTypes.ClassDatetime)
				return char.IsDigit(c) || "./-: ".IndexOf(c) >= 0;
			return SingleLine ? c != '\n' : true;
		}

		/// <summary>One edit: the range [start, end) is replaced; filters may change the inserted text.</summary>
		void Replace(int start, int end, string replacement, bool wholeText)
		{
			Java.Lang.ICharSequence source = new SpannedText(replacement);
			// Setting the whole text hands the filters an empty destination, as setText does.
			var dest = new SpannedText(wholeText ? string.Empty : text);
			int dstart = wholeText ? 0 : start;
			int dend = wholeText ? 0 : end;
			foreach (var filter in filters)
			{
				var filtered = filter.FilterFormatted(source, 0, source.Length(), dest, dstart, dend);
				if (filtered != null)
					source = filtered;
			}
			var inserted = source.ToString();
			int before = end - start;
			text = text.Substring(0, start) + inserted + text.Substring(end);
			OnTextChanged(start, before, inserted.Length);
		}

		internal virtual void OnTextChanged(int start, int before, int after)
		{
			TextChanged?.Invoke(this, new TextChangedEventArgs(text, start, before, after));
		}

		internal static InputTypes ParseInputType(string value)
		{
			InputTypes result = 0;
			foreach (var part in value.Split('|').Select(p => p.Trim()))
			{
				switch (part)
				{
					case "text": result |= InputTypes.ClassText; break;
					case "textPassword": result |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
					case "textVisiblePassword": result |= InputTypes.ClassText | InputTypes.TextVariationVisiblePassword; break;
					case "textEmailAddress": result |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
					case "textMultiLine": result |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
					case "textCapCharacters": result |= InputTypes.ClassText | InputTypes.TextFlagCapCharacters; break;
					case "textCapWords": result |= InputTypes.ClassText | InputTypes.TextFlagCapWords; break;
					case "textCapSentences": result |= InputTypes.ClassText | InputTypes.TextFlagCapSentences; break;
					case "number": result |= InputTypes.ClassNumber; break;
					case "numberDecimal": result |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
					case "numberSigned": result |= InputTypes.ClassNumber | InputTypes.NumberFlagSigned; break;
					case "numberPassword": result |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
					case "phone": result |= InputTypes.ClassPhone; break;
					case "datetime": result |= InputTypes.ClassDatetime; break;
					case "date": result |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate; break;
					case "time": result |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationTime; break;
					case "none": break;
					default: result |= InputTypes.ClassText; break;
				}
			}
			return result;
		}

		static ImeAction ParseImeAction(string value)
		{
			switch (value.Split('|')[0].Trim())
			{
				case "actionDone": return ImeAction.Done;
				case "actionNext": return ImeAction.Next;
				case "actionGo": return ImeAction.Go;
				case "actionSearch": return ImeAction.Search;
				case "actionSend": return ImeAction.Send;
				case "actionPrevious": return ImeAction.Previous;
				case "actionNone": return ImeAction.None;
				default: return ImeAction.Unspecified;
			}
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(ImeAction actionId)
			{
				ActionId = actionId;
			}

			public ImeAction ActionId { get; }

			public bool Handled { get; set; } = true;
		}
	}

	/// <summary>An editable text field: the device types into it.</summary>
	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
			Init();
			InputType = InputTypes.ClassText;
		}

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init();
			if (XmlAttributes.Of(attrs)?.Android("inputType") == null && XmlAttributes.Of(attrs)?.Android("password") == null)
				InputType = InputTypes.ClassText;
		}

		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
		{
		}

		public EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Init();
			InputType = InputTypes.ClassText;
		}

		void Init()
		{
			Focusable = true;
			Clickable = true;
		}

		public int SelectionStart { get; private set; }

		public int SelectionEnd { get; private set; }

		public void SetSelection(int index)
		{
			SetSelection(index, index);
		}

		public void SetSelection(int start, int stop)
		{
			// Throws when start exceeds stop, while Android accepts a reversed selection and
			// throws IndexOutOfBoundsException only for positions outside the text.
			if (start < 0 || stop > Text.Length || start > stop)
				throw new IndexOutOfRangeException("setSelection " + start + ", " + stop + " is out of bounds");
			SelectionStart = start;
			SelectionEnd = stop;
		}

		public void SelectAll()
		{
			SetSelection(0, Text.Length);
		}

		internal override void OnTextChanged(int start, int before, int after)
		{
			SelectionStart = SelectionEnd = Math.Min(start + after, Text.Length);
			base.OnTextChanged(start, before, after);
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
			Clickable = true;
		}

		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Clickable = true;
		}

		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Clickable = true;
		}

		public Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Clickable = true;
		}
	}

	/// <summary>A button with a checked state; a tap toggles it.</summary>
	public abstract class CompoundButton : Button
	{
		bool isChecked;

		protected CompoundButton(Context context) : base(context)
		{
		}

		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			isChecked = XmlAttributes.Of(attrs)?.Bool("checked", false) ?? false;
		}

		protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		internal event Action<CompoundButton> CheckedChangedInternal;

		public virtual bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value)
					return;
				isChecked = value;
				CheckedChangedInternal?.Invoke(this);
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public virtual void Toggle()
		{
			Checked = !Checked;
		}

		public override bool PerformClick()
		{
			Toggle();
			return base.PerformClick();
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context)
		{
		}

		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context)
		{
		}

		public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	/// <summary>A radio button: a tap checks it; only its group unchecks it.</summary>
	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context)
		{
		}

		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void Toggle()
		{
			if (!Checked)
				Checked = true;
		}
	}

	/// <summary>Keeps one of its radio buttons checked: checking one unchecks the others.</summary>
	public class RadioGroup : LinearLayout
	{
		bool updating;

		public RadioGroup(Context context) : base(context)
		{
			Orientation = Orientation.Vertical;
		}

		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			if (XmlAttributes.Of(attrs)?.Android("orientation") != "horizontal")
				Orientation = Orientation.Vertical;
			var checkedButton = XmlAttributes.Of(attrs)?.Android("checkedButton");
			if (checkedButton != null)
				initialCheck = Env.Resources.ResolveReference(checkedButton);
		}

		int initialCheck;

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public int CheckedRadioButtonId
		{
			get
			{
				for (int i = 0; i < ChildCount; i++)
					if (GetChildAt(i) is RadioButton radio && radio.Checked)
						return radio.Id;
				return NoId;
			}
		}

		/// <summary>
		/// An id that no child has, NoId included, leaves the buttons as they are, whereas
		/// Android's check(-1) clears the group.
		/// </summary>
		public void Check(int id)
		{
			for (int i = 0; i < ChildCount; i++)
				if (GetChildAt(i) is RadioButton radio && radio.Id == id)
					radio.Checked = true;
		}

		/// <summary>
		/// No CheckedChange is raised here, because OnRadioChanged ignores buttons that become
		/// unchecked; Android's clearCheck notifies its listener with -1.
		/// </summary>
		public void ClearCheck()
		{
			for (int i = 0; i < ChildCount; i++)
				if (GetChildAt(i) is RadioButton radio)
					radio.Checked = false;
		}

		internal override void OnChildAdded(View child)
		{
			if (!(child is RadioButton radio))
				return;
			radio.CheckedChangedInternal += OnRadioChanged;
			if (initialCheck != 0 && radio.Id == initialCheck)
				radio.Checked = true;
			else if (radio.Checked)
				OnRadioChanged(radio);
		}

		void OnRadioChanged(CompoundButton changed)
		{
			if (updating || !changed.Checked)
				return;
			updating = true;
			try
			{
				for (int i = 0; i < ChildCount; i++)
					if (GetChildAt(i) is RadioButton radio && radio != changed)
						radio.Checked = false;
			}
			finally
			{
				updating = false;
			}
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(changed.Id));
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(int checkedId)
			{
				CheckedId = checkedId;
			}

			public int CheckedId { get; }
		}
	}

	/// <summary>A text with a check mark, as in the rows of choice lists.</summary>
	public class CheckedTextView : TextView
	{
		public CheckedTextView(Context context) : base(context)
		{
		}

		public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Checked = XmlAttributes.Of(attrs)?.Bool("checked", false) ?? false;
		}

		public bool Checked { get; set; }

		public void Toggle()
		{
			Checked = !Checked;
		}
	}
}
