// Part of the stand-in for the Android framework (Mono.Android): dialogs (Dialog, AlertDialog and its Builder, ProgressDialog, DatePickerDialog).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	/// <summary>A window over an activity. Shown, the device lists it and can press its buttons.</summary>
	public class Dialog : Java.Lang.Object
	{
		bool created;
		bool canceled;

		public Dialog(Context context)
		{
			Context = context;
			Owner = Env.ActivityOf(context);
			Root = new FrameLayout(context);
			Root.Window = this;
		}

		public Context Context { get; }

		internal Activity Owner { get; }

		/// <summary>The dialog's views (custom title, list, custom view).</summary>
		internal FrameLayout Root { get; }

		internal string TitleText { get; private set; }

		internal bool Cancelable { get; private set; } = true;

		public bool IsShowing { get; private set; }

		public Window Window { get; } = new Window();

		public event EventHandler CancelEvent;
		public event EventHandler DismissEvent;
		public event EventHandler ShowEvent;

		public void SetTitle(string title)
		{
			TitleText = title;
		}

		public void SetTitle(int titleId)
		{
			TitleText = Context.GetString(titleId);
		}

		public void SetCancelable(bool flag)
		{
			Cancelable = flag;
		}

		/// <summary>
		/// Ignored in this stub; on Android it sets whether a touch outside the window cancels the
		/// dialog.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel)
		{
		}

		public void SetContentView(View view)
		{
			Root.RemoveAllViews();
			Root.AddView(view);
		}

		public void SetContentView(int layoutResID)
		{
			Root.RemoveAllViews();
			LayoutInflater.From(Context).Inflate(layoutResID, Root, true);
		}

		public View FindViewById(int id)
		{
			return Root.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		internal void EnsureCreated()
		{
			if (created)
				return;
			created = true;
			OnCreate(null);
		}

		public virtual void Show()
		{
			if (!MainThread.IsCurrent)
				throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
			if (IsShowing)
				return;
			EnsureCreated();
			IsShowing = true;
			canceled = false;
			Env.Dialogs.Add(this);
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		public void Hide()
		{
			IsShowing = false;
			Env.Dialogs.Remove(this);
		}

		public void Dismiss()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			Env.Dialogs.Remove(this);
			if (Env.Focus != null && Env.Focus.RootView == Root)
				Env.SetFocus(null);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public void Cancel()
		{
			if (!canceled)
			{
				canceled = true;
				CancelEvent?.Invoke(this, EventArgs.Empty);
			}
			Dismiss();
		}
	}

	/// <summary>A dialog with a title, a message or a list, a custom view and up to three buttons.</summary>
	public class AlertDialog : Dialog
	{
		internal enum ListMode
		{
			None,
			Items,
			SingleChoice,
			MultiChoice,
		}

		internal sealed class DialogButton
		{
			public string Text;
			public EventHandler<DialogClickEventArgs> Handler;
		}

		internal readonly SortedDictionary<int, DialogButton> Buttons = new SortedDictionary<int, DialogButton>();
		internal ListMode Mode;
		EventHandler<DialogClickEventArgs> itemHandler;
		EventHandler<DialogMultiChoiceClickEventArgs> multiChoiceHandler;

		protected AlertDialog(Context context) : base(context)
		{
		}

		internal string Message { get; private set; }

		internal View CustomTitle { get; private set; }

		internal View CustomView { get; private set; }

		public ListView ListView { get; private set; }

		public void SetMessage(string message)
		{
			Message = message;
		}

		/// <summary>
		/// The icon is ignored here; on Android it is shown beside the title.
		/// </summary>
		public void SetIcon(int iconId)
		{
		}

		public void SetCustomTitle(View customTitleView)
		{
			if (CustomTitle != null)
				Root.RemoveView(CustomTitle);
			CustomTitle = customTitleView;
			if (customTitleView != null)
				Root.AddView(customTitleView, 0);
		}

		public void SetView(View view)
		{
			if (CustomView != null)
				Root.RemoveView(CustomView);
			CustomView = view;
			if (view != null)
				Root.AddView(view);
		}

		public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
		{
			SetButton((int)DialogButtonType.Positive, text, handler);
		}

		public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler)
		{
			SetButton((int)DialogButtonType.Negative, text, handler);
		}

		public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler)
		{
			SetButton((int)DialogButtonType.Neutral, text, handler);
		}

		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
		{
			Buttons[whichButton] = new DialogButton { Text = text, Handler = handler };
		}

		internal void SetList(ListMode mode, IListAdapter adapter, bool[] checkedItems, int checkedItem,
			EventHandler<DialogClickEventArgs> onClick, EventHandler<DialogMultiChoiceClickEventArgs> onMultiChoice)
		{
			Mode = mode;
			itemHandler = onClick;
			multiChoiceHandler = onMultiChoice;
			var list = new ListView(Context);
			list.ChoiceMode = mode == ListMode.MultiChoice ? ChoiceMode.Multiple : mode == ListMode.SingleChoice ? ChoiceMode.Single : ChoiceMode.None;
			list.Adapter = adapter;
			if (checkedItems != null)
				for (int i = 0; i < checkedItems.Length; i++)
					list.SetItemChecked(i, checkedItems[i]);
			if (checkedItem >= 0)
				list.SetItemChecked(checkedItem, true);
			list.ItemClick += (sender, e) => OnItemTapped(e.Position);
			ListView = list;
			Root.AddView(list, CustomTitle == null ? 0 : 1);
		}

		void OnItemTapped(int position)
		{
			switch (Mode)
			{
				case ListMode.MultiChoice:
					multiChoiceHandler?.Invoke(this, new DialogMultiChoiceClickEventArgs(position, ListView.IsItemChecked(position)));
					break;
				case ListMode.SingleChoice:
					itemHandler?.Invoke(this, new DialogClickEventArgs(position));
					break;
				default:
					itemHandler?.Invoke(this, new DialogClickEventArgs(position));
					Dismiss();
					break;
			}
		}

		/// <summary>The device's press on a button: its handler runs, then the dialog closes.</summary>
		internal virtual void PressButton(int which)
		{
			if (!Buttons.TryGetValue(which, out var button))
				throw new ArgumentException("The dialog has no such button");
			button.Handler?.Invoke(this, new DialogClickEventArgs(which));
			Dismiss();
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			string title;
			string message;
			View view;
			View customTitle;
			bool cancelable = true;
			readonly Dictionary<int, DialogButton> buttons = new Dictionary<int, DialogButton>();
			ListMode mode;
			IListAdapter adapter;
			bool[] checkedItems;
			int checkedItem = -1;
			EventHandler<DialogClickEventArgs> itemHandler;
			EventHandler<DialogMultiChoiceClickEventArgs> multiChoiceHandler;

			public Builder(Context context)
			{
				this.context = context;
			}

			public Context Context { get { return context; } }

			public Builder SetTitle(string title) { this.title = title; return this; }
			public Builder SetTitle(int titleId) { return SetTitle(context.GetString(titleId)); }
			public Builder SetMessage(string message) { this.message = message; return this; }
			public Builder SetMessage(int messageId) { return SetMessage(context.GetString(messageId)); }
			/// <summary>
			/// Ignored, like the dialog's own SetIcon; on Android the icon is shown beside the
			/// title.
			/// </summary>
			public Builder SetIcon(int iconId) { return this; }
			public Builder SetView(View view) { this.view = view; return this; }
			public Builder SetCustomTitle(View customTitleView) { customTitle = customTitleView; return this; }
			public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Positive, text, handler); }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Positive, context.GetString(textId), handler); }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Negative, text, handler); }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Negative, context.GetString(textId), handler); }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Neutral, text, handler); }
			public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Neutral, context.GetString(textId), handler); }

			Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				buttons[(int)which] = new DialogButton { Text = text, Handler = handler };
				return this;
			}

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
			{
				return List(ListMode.Items, new ArrayAdapter<string>(context, Resource.Layout.SelectDialogItem, items), handler);
			}

			public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler)
			{
				return SetItems(context.Resources.GetStringArray(itemsId), handler);
			}

			public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
			{
				return List(ListMode.Items, adapter, handler);
			}

			public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				this.checkedItem = checkedItem;
				return List(ListMode.SingleChoice, new ArrayAdapter<string>(context, Resource.Layout.SelectDialogSingleChoice, items), handler);
			}

			public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler)
			{
				this.checkedItems = checkedItems;
				multiChoiceHandler = handler;
				return List(ListMode.MultiChoice, new ArrayAdapter<string>(context, Resource.Layout.SelectDialogMultichoice, items), null);
			}

			Builder List(ListMode mode, IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
			{
				this.mode = mode;
				this.adapter = adapter;
				itemHandler = handler;
				return this;
			}

			public AlertDialog Create()
			{
				var dialog = new AlertDialog(context);
				if (title != null)
					dialog.SetTitle(title);
				dialog.SetMessage(message);
				if (customTitle != null)
					dialog.SetCustomTitle(customTitle);
				if (mode != ListMode.None)
					dialog.SetList(mode, adapter, checkedItems, checkedItem, itemHandler, multiChoiceHandler);
				if (view != null)
					dialog.SetView(view);
				foreach (var button in buttons)
					dialog.Buttons[button.Key] = button.Value;
				dialog.SetCancelable(cancelable);
				return dialog;
			}

			public AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}

	/// <summary>A dialog with a message and a spinning wheel or a progress bar.</summary>
	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}

		public ProgressDialogStyle Style { get; private set; }

		public int Max { get; set; } = 100;

		public int Progress { get; set; }

		public bool Indeterminate { get; set; }

		public void SetProgressStyle(ProgressDialogStyle style)
		{
			Style = style;
		}

		public void IncrementProgressBy(int diff)
		{
			Progress += diff;
		}

		public static ProgressDialog Show(Context context, string title, string message)
		{
			return Show(context, title, message, false, false);
		}

		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
		{
			return Show(context, title, message, indeterminate, false);
		}

		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
		{
			var dialog = new ProgressDialog(context);
			dialog.SetTitle(title);
			dialog.SetMessage(message);
			dialog.Indeterminate = indeterminate;
			dialog.SetCancelable(cancelable);
			dialog.Show();
			return dialog;
		}
	}

	/// <summary>A dialog holding a date picker; its positive button reports the date.</summary>
	public class DatePickerDialog : AlertDialog
	{
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			if (callBack != null)
				DateSet += callBack;
			DatePicker = new DatePicker(context) { Id = Resource.Id.DatePicker };
			DatePicker.Init(year, monthOfYear, dayOfMonth, null);
			SetView(DatePicker);
			SetButton((int)DialogButtonType.Positive, context.GetString(Resource.String.Ok), null);
			SetButton((int)DialogButtonType.Negative, context.GetString(Resource.String.Cancel), null);
		}

		public DatePicker DatePicker { get; }

		public event EventHandler<DateSetEventArgs> DateSet;

		public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
		{
			DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
		}

		internal override void PressButton(int which)
		{
			if (which == (int)DialogButtonType.Positive)
				DateSet?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
			base.PressButton(which);
		}

		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
			{
				View = view;
				Year = year;
				MonthOfYear = monthOfYear;
				DayOfMonth = dayOfMonth;
			}

			public DatePicker View { get; }
			public int Year { get; }
			public int MonthOfYear { get; }
			public int DayOfMonth { get; }
			public DateTime Date { get { return new DateTime(Year, MonthOfYear + 1, DayOfMonth); } }
		}
	}
}
