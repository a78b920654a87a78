// Part of the stand-in for the Android framework (Mono.Android): Android.Views (views, groups, inflaters, menus, windows).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		CenterHorizontal = 1,
		Left = 3,
		Right = 5,
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Bottom = 80,
		FillHorizontal = 7,
		FillVertical = 112,
		Fill = 119,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0,
		StateUnchanged = 1,
		StateHidden = 2,
		StateAlwaysHidden = 3,
		StateVisible = 4,
		StateAlwaysVisible = 5,
		AdjustResize = 16,
		AdjustPan = 32,
	}

	public enum SurfaceOrientation
	{
		Rotation0 = 0,
		Rotation90 = 1,
		Rotation180 = 2,
		Rotation270 = 3,
	}

	public interface IViewParent
	{
	}

	public interface IContextMenuContextMenuInfo
	{
	}

	/// <summary>A touch, as the device's tap delivers it.</summary>
	public sealed class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action, float x, float y)
		{
			Action = action;
			X = x;
			Y = y;
		}

		public MotionEventActions Action { get; }

		float X { get; }

		float Y { get; }

		public float GetX() { return X; }

		public float GetY() { return Y; }
	}

	/// <summary>The base of everything on screen: it holds its state and raises its events.</summary>
	public class View : Java.Lang.Object
	{
		public const int NoId = -1;

		int id = NoId;
		ViewStates visibility = ViewStates.Visible;
		bool enabled = true;
		int explicitWidth = -1;

		public View(Context context)
		{
			Context = context;
		}

		public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
		{
			var a = XmlAttributes.Of(attrs);
			if (a == null)
				return;
			var idText = a.Android("id");
			if (idText != null)
				id = Env.Resources.ResolveReference(idText);
			switch (a.Android("visibility"))
			{
				case "invisible": visibility = ViewStates.Invisible; break;
				case "gone": visibility = ViewStates.Gone; break;
			}
			enabled = a.Bool("enabled", true);
			Clickable = a.Bool("clickable", Clickable);
			Focusable = a.Bool("focusable", Focusable);
			var tag = a.Android("tag");
			if (tag != null)
				Tag = Env.Resources.ResolveText(tag);
			var width = a.Android("layout_width");
			var height = a.Android("layout_height");
			if (width != null || height != null)
				LayoutParameters = new ViewGroup.LayoutParams(a.LayoutSize(width), a.LayoutSize(height));
			var minWidth = a.Android("minWidth");
			if (minWidth != null)
				explicitWidth = (int)Env.Resources.ResolveDimension(minWidth, -1);
		}

		public View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Context = Env.App;
		}

		public event EventHandler Click;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public Context Context { get; }

		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		public virtual ViewStates Visibility
		{
			get { return visibility; }
			set { visibility = value; }
		}

		public virtual bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public virtual bool Clickable { get; set; }

		public virtual bool LongClickable { get; set; }

		public virtual bool Focusable { get; set; }

		public Java.Lang.Object Tag { get; set; }

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public IViewParent Parent { get { return ParentGroup; } }

		internal ViewGroup ParentGroup { get; set; }

		/// <summary>The window a view lives in (an activity's content or a dialog): the top of its parents.</summary>
		public View RootView
		{
			get
			{
				View view = this;
				while (view.ParentGroup != null)
					view = view.ParentGroup;
				return view;
			}
		}

		public IBinder WindowToken
		{
			get { return IsAttached ? RootView.windowToken ?? (RootView.windowToken = new WindowTokenBinder()) : null; }
		}

		WindowTokenBinder windowToken;

		/// <summary>The activity or dialog a root view is shown by.</summary>
		internal object Window { get; set; }

		internal bool IsAttached { get { return RootView.Window != null; } }

		internal bool IsFocused { get { return Env.Focus == this; } }

		public bool HasFocus { get { return IsFocused; } }

		public bool IsShown
		{
			get
			{
				for (View view = this; view != null; view = view.ParentGroup)
					if (view.Visibility != ViewStates.Visible)
						return false;
				return IsAttached;
			}
		}

		/// <summary>The width the view is given: its own, its layout's, or its parent's (the screen at the top).</summary>
		public int Width
		{
			get
			{
				// Android's Width comes from the last layout, 0 before one; here it is worked out
				// on each read, so a view with match_parent (-1), or with wrap_content that
				// measures nothing, takes its parent's width, and at the top the screen's.
				if (explicitWidth >= 0)
					return explicitWidth;
				var layout = LayoutParameters;
				if (layout != null && layout.Width >= 0)
					return layout.Width;
				if (layout != null && layout.Width == ViewGroup.LayoutParams.WrapContent)
				{
					var measured = MeasureContentWidth();
					if (measured >= 0)
						return measured;
				}
				return ParentGroup?.Width ?? DeviceInfo.ScreenWidth;
			}
		}

		public int Height
		{
			get
			{
				var layout = LayoutParameters;
				// Like Width, worked out on each read here rather than taken from a layout pass: a
				// fixed layout height, else the parent's, up to the screen's.
				if (layout != null && layout.Height >= 0)
					return layout.Height;
				return ParentGroup?.Height ?? DeviceInfo.ScreenHeight;
			}
		}

		internal virtual int MeasureContentWidth() { return -1; }

		internal void SetExplicitWidth(int width) { explicitWidth = width; }

		internal int PaddingLeftValue, PaddingTopValue, PaddingRightValue, PaddingBottomValue;

		public int PaddingLeft { get { return PaddingLeftValue; } }

		public int PaddingRight { get { return PaddingRightValue; } }

		public void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeftValue = left;
			PaddingTopValue = top;
			PaddingRightValue = right;
			PaddingBottomValue = bottom;
		}

		internal Color? BackgroundColor { get; private set; }

		internal Drawable BackgroundDrawable { get; private set; }

		public void SetBackgroundColor(Color color) { BackgroundColor = color; }

		public void SetBackgroundDrawable(Drawable drawable) { BackgroundDrawable = drawable; }

		public void SetBackgroundResource(int resid) { BackgroundDrawable = resid == 0 ? null : new ResourceDrawable(resid); }

		public View FindViewById(int id)
		{
			return id == NoId ? null : FindViewTraversal(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		internal virtual View FindViewTraversal(int id)
		{
			return this.id == id ? this : null;
		}

		public bool RequestFocus()
		{
			if (!Focusable || !Enabled || Visibility != ViewStates.Visible)
				return false;
			Env.SetFocus(this);
			return true;
		}

		public void ClearFocus()
		{
			if (IsFocused)
				Env.SetFocus(null);
		}

		internal void RaiseFocusChange(bool hasFocus)
		{
			FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
		}

		internal bool HasClickHandlers { get { return Click != null; } }

		internal bool HasTouchHandlers { get { return Touch != null; } }

		internal bool HasLongClickHandlers { get { return LongClick != null; } }

		public virtual bool PerformClick()
		{
			if (Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		public virtual bool PerformLongClick()
		{
			if (LongClick != null)
			{
				var args = new LongClickEventArgs();
				LongClick(this, args);
				if (args.Handled)
					return true;
			}
			return ShowContextMenu();
		}

		/// <summary>Opens the context menu of the activity that registered this view for one.</summary>
		public bool ShowContextMenu()
		{
			return ContextMenuOwner != null && ContextMenuOwner.OpenContextMenuFor(this, null);
		}

		internal Android.App.Activity ContextMenuOwner { get; set; }

		/// <summary>A finger down and up on the view; returns whether its touch handlers took it.</summary>
		internal bool DispatchTouch()
		{
			if (Touch == null)
				return false;
			bool handled = false;
			foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
			{
				var args = new TouchEventArgs(new MotionEvent(action, Width / 2f, 10));
				Touch(this, args);
				handled |= args.Handled;
			}
			return handled;
		}

		public bool Post(Action action)
		{
			MainThread.Post(action);
			return true;
		}

		/// <summary>
		/// Does nothing here, unlike Android, which schedules a redraw.
		/// </summary>
		public void Invalidate()
		{
		}

		/// <summary>
		/// Does nothing here, unlike Android, which schedules a new layout pass.
		/// </summary>
		public void RequestLayout()
		{
		}

		protected virtual void OnDraw(Canvas canvas)
		{
		}

		/// <summary>The drawing pass: the device draws every shown view before it shows the screen.</summary>
		internal virtual void DrawTree(Canvas canvas)
		{
			if (Visibility == ViewStates.Visible)
				OnDraw(canvas);
		}

		public sealed class LongClickEventArgs : EventArgs
		{
			public bool Handled { get; set; } = true;
		}

		public sealed class TouchEventArgs : EventArgs
		{
			internal TouchEventArgs(MotionEvent e)
			{
				Event = e;
			}

			public MotionEvent Event { get; }

			public bool Handled { get; set; } = true;
		}

		public sealed class FocusChangeEventArgs : EventArgs
		{
			internal FocusChangeEventArgs(bool hasFocus)
			{
				HasFocus = hasFocus;
			}

			public bool HasFocus { get; }
		}

		sealed class WindowTokenBinder : Java.Lang.Object, IBinder
		{
		}
	}

	public abstract class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View>();

		protected ViewGroup(Context context) : base(context)
		{
		}

		protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public int ChildCount { get { return children.Count; } }

		public View GetChildAt(int index)
		{
			return index >= 0 && index < children.Count ? children[index] : null;
		}

		public int IndexOfChild(View child) { return children.IndexOf(child); }

		public virtual void AddView(View child) { AddView(child, -1); }

		public virtual void AddView(View child, int index)
		{
			if (child == null)
				throw new ArgumentNullException(nameof(child));
			if (child.ParentGroup != null)
				throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
			if (child.LayoutParameters == null)
				child.LayoutParameters = GenerateDefaultLayoutParams();
			child.ParentGroup = this;
			// An index past the end appends here, where Android throws IndexOutOfBoundsException;
			// -1 appends in both.
			if (index < 0 || index > children.Count)
				children.Add(child);
			else
				children.Insert(index, child);
			OnChildAdded(child);
		}

		public virtual void AddView(View child, LayoutParams layoutParams)
		{
			child.LayoutParameters = layoutParams;
			AddView(child, -1);
		}

		public virtual void AddView(View child, int index, LayoutParams layoutParams)
		{
			child.LayoutParameters = layoutParams;
			AddView(child, index);
		}

		public virtual void AddView(View child, int width, int height)
		{
			AddView(child, new LayoutParams(width, height));
		}

		public virtual void RemoveView(View view)
		{
			int index = children.IndexOf(view);
			if (index >= 0)
				RemoveViewAt(index);
		}

		public virtual void RemoveViewAt(int index)
		{
			var child = children[index];
			children.RemoveAt(index);
			child.ParentGroup = null;
			if (Env.Focus != null && IsInside(Env.Focus, child))
				Env.SetFocus(null);
		}

		public virtual void RemoveAllViews()
		{
			for (int i = children.Count - 1; i >= 0; i--)
				RemoveViewAt(i);
		}

		internal virtual void OnChildAdded(View child)
		{
		}

		static bool IsInside(View view, View ancestor)
		{
			for (; view != null; view = view.ParentGroup)
				if (view == ancestor)
					return true;
			return false;
		}

		protected virtual LayoutParams GenerateDefaultLayoutParams()
		{
			return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		}

		internal override View FindViewTraversal(int id)
		{
			if (Id == id)
				return this;
			foreach (var child in children)
			{
				var found = child.FindViewTraversal(id);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override void DrawTree(Canvas canvas)
		{
			if (Visibility != ViewStates.Visible)
				return;
			OnDraw(canvas);
			foreach (var child in children.ToList())
				child.DrawTree(canvas);
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1;
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}

	/// <summary>Builds views from layout resources.</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		internal LayoutInflater(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public static LayoutInflater FromContext(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			return LayoutLoader.Inflate(Context, resource, root, attachToRoot);
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		int GroupId { get; }
		int Order { get; }
		string Title { get; }
		bool IsEnabled { get; }
		bool IsVisible { get; }
		IContextMenuContextMenuInfo MenuInfo { get; }
		IMenuItem SetEnabled(bool enabled);
		IMenuItem SetVisible(bool visible);
		IMenuItem SetIcon(int iconRes);
	}

	public interface IMenu
	{
		IMenuItem Add(string title);
		IMenuItem Add(int titleRes);
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem Add(int groupId, int itemId, int order, int titleRes);
		IMenuItem FindItem(int id);
		IMenuItem GetItem(int index);
		int Size();
		bool HasVisibleItems { get; }
		void Clear();
		void RemoveItem(int id);
		void SetGroupEnabled(int group, bool enabled);
		void SetGroupVisible(int group, bool visible);
	}

	public interface IContextMenu : IMenu
	{
		IContextMenu SetHeaderTitle(string title);
		IContextMenu SetHeaderTitle(int titleRes);
		IContextMenu SetHeaderIcon(int iconRes);
		void ClearHeader();
	}

	/// <summary>Fills a menu from a menu resource.</summary>
	public class MenuInflater : Java.Lang.Object
	{
		readonly Context context;

		public MenuInflater(Context context)
		{
			this.context = context;
		}

		public void Inflate(int menuRes, IMenu menu)
		{
			var root = Env.Resources.LoadXml("menu", menuRes);
			InflateItems(root, menu, 0);
		}

		void InflateItems(System.Xml.Linq.XElement parent, IMenu menu, int groupId)
		{
			var ns = Android.StandIn.Manifest.AndroidNs;
			foreach (var element in parent.Elements())
			{
				int id = Env.Resources.ResolveReference((string)element.Attribute(ns + "id"));
				if (element.Name.LocalName == "group")
				{
					InflateItems(element, menu, id);
					continue;
				}
				// Only group and item elements are read; a submenu inside an item, a group's own
				// enabled or visible, and item attributes such as icon, checkable or showAsAction
				// are not read here, unlike Android.
				if (element.Name.LocalName != "item")
					continue;
				int.TryParse((string)element.Attribute(ns + "orderInCategory"), out var order);
				var title = Env.Resources.ResolveText((string)element.Attribute(ns + "title")) ?? string.Empty;
				var item = menu.Add(groupId, id, order, title);
				if ((string)element.Attribute(ns + "enabled") == "false")
					item.SetEnabled(false);
				if ((string)element.Attribute(ns + "visible") == "false")
					item.SetVisible(false);
			}
		}
	}

	/// <summary>An options or context menu as the device shows it.</summary>
	internal sealed class Menu : Java.Lang.Object, IContextMenu
	{
		readonly List<MenuItem> items = new List<MenuItem>();

		public Menu(Context context, IContextMenuContextMenuInfo menuInfo)
		{
			Context = context;
			MenuInfo = menuInfo;
		}

		public Context Context { get; }

		public IContextMenuContextMenuInfo MenuInfo { get; }

		public string HeaderTitle { get; private set; }

		public IEnumerable<MenuItem> Items { get { return items.OrderBy(i => i.Order); } }

		public IMenuItem Add(string title) { return Add(0, 0, 0, title); }

		public IMenuItem Add(int titleRes) { return Add(0, 0, 0, titleRes); }

		public IMenuItem Add(int groupId, int itemId, int order, int titleRes) { return Add(groupId, itemId, order, Env.Resources.GetString(titleRes)); }

		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem(this, groupId, itemId, order, title);
			items.Add(item);
			return item;
		}

		public IMenuItem FindItem(int id) { return items.FirstOrDefault(i => i.ItemId == id); }

		public IMenuItem GetItem(int index) { return Items.ElementAt(index); }

		public int Size() { return items.Count; }

		public bool HasVisibleItems { get { return items.Any(i => i.IsVisible); } }

		public void Clear() { items.Clear(); }

		public void RemoveItem(int id) { items.RemoveAll(i => i.ItemId == id); }

		public void SetGroupEnabled(int group, bool enabled)
		{
			foreach (var item in items.Where(i => i.GroupId == group))
				item.SetEnabled(enabled);
		}

		public void SetGroupVisible(int group, bool visible)
		{
			foreach (var item in items.Where(i => i.GroupId == group))
				item.SetVisible(visible);
		}

		public IContextMenu SetHeaderTitle(string title)
		{
			HeaderTitle = title;
			return this;
		}

		public IContextMenu SetHeaderTitle(int titleRes) { return SetHeaderTitle(Env.Resources.GetString(titleRes)); }

		/// <summary>
		/// The icon is dropped here, where Android shows it in the header.
		/// </summary>
		public IContextMenu SetHeaderIcon(int iconRes) { return this; }

		public void ClearHeader() { HeaderTitle = null; }
	}

	internal sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		readonly Menu menu;

		public MenuItem(Menu menu, int groupId, int itemId, int order, string title)
		{
			this.menu = menu;
			GroupId = groupId;
			ItemId = itemId;
			Order = order;
			Title = title;
		}

		public int ItemId { get; }
		public int GroupId { get; }
		public int Order { get; }
		public string Title { get; }
		public bool IsEnabled { get; private set; } = true;
		public bool IsVisible { get; private set; } = true;
		public IContextMenuContextMenuInfo MenuInfo { get { return menu.MenuInfo; } }

		public IMenuItem SetEnabled(bool enabled)
		{
			IsEnabled = enabled;
			return this;
		}

		public IMenuItem SetVisible(bool visible)
		{
			IsVisible = visible;
			return this;
		}

		/// <summary>
		/// Ignored here; Android sets the item's icon.
		/// </summary>
		public IMenuItem SetIcon(int iconRes) { return this; }

		public override string ToString() { return Title; }
	}

	/// <summary>The window of an activity or dialog.</summary>
	public class Window : Java.Lang.Object
	{
		internal Window()
		{
		}

		public SoftInput SoftInputMode { get; private set; }

		public void SetSoftInputMode(SoftInput mode)
		{
			// Only stored here; on Android the mode changes how the window reacts to the soft
			// keyboard.
			SoftInputMode = mode;
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	internal sealed class WindowManager : Java.Lang.Object, IWindowManager
	{
		public static readonly WindowManager Instance = new WindowManager();

		public Display DefaultDisplay { get; } = new Display();
	}

	public class Display : Java.Lang.Object
	{
		internal Display()
		{
		}

		public int Width { get { return DeviceInfo.ScreenWidth; } }

		public int Height { get { return DeviceInfo.ScreenHeight; } }

		/// <summary>
		/// Always Rotation0 here, while Android reports the screen's current rotation.
		/// </summary>
		public SurfaceOrientation Rotation { get { return SurfaceOrientation.Rotation0; } }

		public void GetMetrics(DisplayMetrics outMetrics)
		{
			outMetrics.CopyFrom(DeviceInfo.Metrics);
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction
	{
		ImeNull = 0,
		Unspecified = 0,
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6,
		Previous = 7,
	}

	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	[Flags]
	public enum ShowFlags
	{
		None = 0,
		Implicit = 1,
		Forced = 2,
	}

	/// <summary>The soft keyboard. The device has none to draw; it notes whether one is asked for.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		internal InputMethodManager()
		{
		}

		internal static bool KeyboardShown { get; set; }

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			if (windowToken == null)
				return false;
			// Any non-null token hides the keyboard here; Android acts only when the token is that
			// of the window holding the view the keyboard serves.
			bool wasShown = KeyboardShown;
			KeyboardShown = false;
			return wasShown;
		}

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			// The flags are ignored and the view need not have focus here; Android shows the
			// keyboard only for the view it is serving, normally the focused one.
			if (view == null || !view.IsAttached)
				return false;
			KeyboardShown = true;
			return true;
		}
	}
}

namespace Android.Views
{
	public class InflateException : Exception
	{
		public InflateException(string message) : base(message)
		{
		}

		public InflateException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
