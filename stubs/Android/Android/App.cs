// Part of the stand-in for the Android framework (Mono.Android): Android.App (application, activities, their attributes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
		FirstUser = 1,
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public string Name { get; set; }
		public bool NoHistory { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
		public LaunchMode LaunchMode { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
	}

	/// <summary>The app's process-wide object; the device creates it first and tells it about activities.</summary>
	public class Application : ContextWrapper
	{
		readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

		public Application()
		{
		}

		protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public static Context Context { get { return Env.App; } }

		public virtual void OnCreate()
		{
		}

		public virtual void OnTerminate()
		{
		}

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			callbacks.Add(callback);
		}

		public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			callbacks.Remove(callback);
		}

		internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
		{
			foreach (var callback in callbacks.ToList())
				call(callback);
		}

		public interface IActivityLifecycleCallbacks
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityStarted(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityStopped(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityDestroyed(Activity activity);
		}
	}

	/// <summary>One screen of the app. The device runs its lifecycle and shows its content and menus.</summary>
	public class Activity : ContextThemeWrapper
	{
		internal const int FeatureOptionsPanel = 0;
		internal const int FeatureContextMenu = 6;

		readonly FrameLayout content;
		string title;
		bool titleSet;
		Android.Views.Menu optionsMenu;

		public Activity()
		{
			content = new FrameLayout(this) { Id = Resource.Id.Content };
			content.Window = this;
			var attribute = GetType().GetCustomAttribute<ActivityAttribute>(false);
			RequestedOrientation = attribute?.ScreenOrientation ?? ScreenOrientation.Unspecified;
		}

		protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : this()
		{
		}

		public Intent Intent { get; set; }

		public Application Application { get { return Env.App; } }

		public override Context ApplicationContext { get { return Env.App; } }

		public bool IsFinishing { get; internal set; }

		internal bool IsDestroyed { get; set; }

		internal bool IsResumed { get; set; }

		internal Activity Caller { get; set; }

		internal int RequestCode { get; set; } = -1;

		internal Result ResultCode { get; private set; } = Result.Canceled;

		internal Intent ResultData { get; private set; }

		internal readonly List<Tuple<int, Result, Intent>> PendingResults = new List<Tuple<int, Result, Intent>>();

		/// <summary>The content of the window: the views set with SetContentView.</summary>
		internal FrameLayout Content { get { return content; } }

		public string Title
		{
			// The label until the app sets a title; a title set to null reads back as null.
			get { return titleSet ? title : DefaultTitle(); }
			set { title = value; titleSet = true; }
		}

		public void SetTitle(int titleId)
		{
			Title = GetString(titleId);
		}

		string DefaultTitle()
		{
			var label = GetType().GetCustomAttribute<ActivityAttribute>(false)?.Label ?? Env.Manifest.Label;
			return label == null ? GetType().Name : Env.Resources.ResolveText(label);
		}

		public ScreenOrientation RequestedOrientation { get; set; }

		public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }

		public MenuInflater MenuInflater { get { return new MenuInflater(this); } }

		public IWindowManager WindowManager { get { return Android.Views.WindowManager.Instance; } }

		public Window Window { get; } = new Window();

		public View CurrentFocus { get { return Env.Focus != null && Env.Focus.RootView == content ? Env.Focus : null; } }

		// Lifecycle: the base methods tell the application's lifecycle callbacks, as Android does.

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
			Env.App?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
		}

		protected virtual void OnStart()
		{
			Env.App?.Dispatch(c => c.OnActivityStarted(this));
		}

		protected virtual void OnRestart()
		{
		}

		protected virtual void OnResume()
		{
			Env.App?.Dispatch(c => c.OnActivityResumed(this));
		}

		protected virtual void OnPause()
		{
			Env.App?.Dispatch(c => c.OnActivityPaused(this));
		}

		protected virtual void OnStop()
		{
			Env.App?.Dispatch(c => c.OnActivityStopped(this));
		}

		protected virtual void OnDestroy()
		{
			Env.App?.Dispatch(c => c.OnActivityDestroyed(this));
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		/// <summary>
		/// OnCreate always gets a null bundle here; Android passes the saved state when it
		/// recreates an activity, for instance after a rotation.
		/// </summary>
		internal void PerformCreate() { OnCreate(null); }
		internal void PerformStart() { OnStart(); }
		internal void PerformRestart() { OnRestart(); }
		internal void PerformResume() { IsResumed = true; OnResume(); }
		internal void PerformPause() { IsResumed = false; OnPause(); }
		internal void PerformStop() { OnStop(); }
		internal void PerformDestroy() { IsDestroyed = true; OnDestroy(); }
		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }

		public virtual void OnBackPressed()
		{
			Finish();
		}

		// Content

		public virtual void SetContentView(int layoutResID)
		{
			content.RemoveAllViews();
			LayoutInflater.Inflate(layoutResID, content, true);
		}

		public virtual void SetContentView(View view)
		{
			content.RemoveAllViews();
			content.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		public View FindViewById(int id)
		{
			return content.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void RunOnUiThread(Action action)
		{
			MainThread.RunOnUiThread(action);
		}

		// Other activities

		public override void StartActivity(Intent intent)
		{
			ActivityManager.Start(this, intent, -1);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			ActivityManager.Start(this, intent, requestCode);
		}

		public void StartActivityForResult(Type activityType, int requestCode)
		{
			StartActivityForResult(new Intent(this, activityType), requestCode);
		}

		public void SetResult(Result resultCode)
		{
			SetResult(resultCode, null);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data?.Copy();
		}

		public virtual void Finish()
		{
			ActivityManager.Finish(this);
		}

		// Options menu

		public virtual bool OnCreateOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnPrepareOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnMenuOpened(int featureId, IMenu menu)
		{
			return true;
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		public virtual void OnOptionsMenuClosed(IMenu menu)
		{
		}

		public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			switch (featureId)
			{
				case FeatureOptionsPanel: return OnOptionsItemSelected(item);
				case FeatureContextMenu: return OnContextItemSelected(item);
				default: return false;
			}
		}

		/// <summary>The options menu, created once as the action bar does after the activity shows.</summary>
		internal Android.Views.Menu OptionsMenu
		{
			get
			{
				if (optionsMenu == null)
				{
					var menu = new Android.Views.Menu(this, null);
					optionsMenu = OnCreateOptionsMenu(menu) ? menu : new Android.Views.Menu(this, null);
				}
				return optionsMenu;
			}
		}

		internal bool OptionsMenuOpen { get; set; }

		public void InvalidateOptionsMenu()
		{
			optionsMenu = null;
		}

		public void OpenOptionsMenu()
		{
			var menu = OptionsMenu;
			if (OnPrepareOptionsMenu(menu) && menu.HasVisibleItems)
			{
				OnMenuOpened(FeatureOptionsPanel, menu);
				OptionsMenuOpen = true;
			}
		}

		public void CloseOptionsMenu()
		{
			if (!OptionsMenuOpen)
				return;
			OptionsMenuOpen = false;
			OnOptionsMenuClosed(optionsMenu);
		}

		// Context menu

		public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
		{
		}

		public virtual bool OnContextItemSelected(IMenuItem item)
		{
			return false;
		}

		public virtual void OnContextMenuClosed(IMenu menu)
		{
		}

		public void RegisterForContextMenu(View view)
		{
			view.ContextMenuOwner = this;
			view.LongClickable = true;
		}

		public void UnregisterForContextMenu(View view)
		{
			if (view.ContextMenuOwner == this)
				view.ContextMenuOwner = null;
		}

		public void OpenContextMenu(View view)
		{
			OpenContextMenuFor(view, null);
		}

		internal bool OpenContextMenuFor(View view, IContextMenuContextMenuInfo menuInfo)
		{
			var menu = new Android.Views.Menu(this, menuInfo);
			OnCreateContextMenu(menu, view, menuInfo);
			if (!menu.HasVisibleItems)
				return false;
			Env.ContextMenu = menu;
			Env.ContextMenuOwner = this;
			return true;
		}
	}

	/// <summary>An activity showing a list (its content's ListView with id android:id/list).</summary>
	public class ListActivity : Activity
	{
		public ListView ListView
		{
			get
			{
				var list = FindViewById(Resource.Id.List) as ListView;
				if (list == null)
				{
					// Android throws a RuntimeException with this message; this stub throws
					// InvalidOperationException instead.
					if (Content.ChildCount > 0)
						throw new InvalidOperationException("Your content must have a ListView whose id attribute is 'android.R.id.list'");
					list = new ListView(this) { Id = Resource.Id.List };
					SetContentView(list);
				}
				list.ItemClickFallback = (position, view, id) => OnListItemClick(list, view, position, id);
				return list;
			}
		}

		public IListAdapter ListAdapter
		{
			get { return ListView.Adapter; }
			set { ListView.Adapter = value; }
		}

		public void SetListAdapter(IListAdapter adapter)
		{
			ListAdapter = adapter;
		}

		protected virtual void OnListItemClick(ListView l, View v, int position, long id)
		{
		}
	}

	/// <summary>An activity showing an expandable list (id android:id/list).</summary>
	public class ExpandableListActivity : Activity
	{
		public ExpandableListView ExpandableListView
		{
			get
			{
				var list = FindViewById(Resource.Id.List) as ExpandableListView;
				if (list == null)
				{
					if (Content.ChildCount > 0)
						throw new InvalidOperationException("Your content must have a ExpandableListView whose id attribute is 'android.R.id.list'");
					list = new ExpandableListView(this) { Id = Resource.Id.List };
					SetContentView(list);
				}
				return list;
			}
		}

		public IExpandableListAdapter ExpandableListAdapter
		{
			get { return ExpandableListView.ExpandableListAdapter; }
		}

		public void SetListAdapter(IExpandableListAdapter adapter)
		{
			ExpandableListView.SetAdapter(adapter);
		}
	}

	/// <summary>Starts and finishes activities in the order Android does, one step at a time on the UI queue.</summary>
	internal static class ActivityManager
	{
		public static void Start(Activity caller, Intent intent, int requestCode)
		{
			if (intent == null)
				throw new ArgumentNullException(nameof(intent));
			if (intent.Component == null)
			{
				// An intent with an action but no class is only reported and starts nothing;
				// Android resolves the action against installed apps and throws
				// ActivityNotFoundException only when none matches.
				if (intent.Action == null)
					throw new ActivityNotFoundException("No Activity found to handle " + intent.Describe());
				// Another app's activity (a viewer): the device shows the request.
				Env.Report("intent: " + intent.Describe());
				return;
			}
			// Any Activity subclass can be started here, whether the manifest lists it or not;
			// Android throws ActivityNotFoundException for a class the manifest does not declare.
			if (!typeof(Activity).IsAssignableFrom(intent.Component))
				throw new ActivityNotFoundException("Unable to find explicit activity class " + intent.Component.FullName);
			var copy = intent.Copy();
			MainThread.Post(() => Launch(caller, copy, requestCode));
		}

		/// <summary>
		/// Intent flags and the ActivityAttribute's LaunchMode and NoHistory play no part here, so
		/// every start creates a new instance on top; Android honours them, for instance SingleTop
		/// reusing the instance already on top.
		/// </summary>
		static void Launch(Activity caller, Intent intent, int requestCode)
		{
			if (caller != null && caller.IsDestroyed)
				caller = null;
			var previous = Env.TopActivity;
			var activity = (Activity)Activator.CreateInstance(intent.Component, true);
			activity.Intent = intent;
			activity.Caller = caller;
			activity.RequestCode = requestCode;
			Env.ContextMenu = null;
			if (previous != null && previous.IsResumed)
				previous.PerformPause();
			Env.Activities.Add(activity);
			activity.PerformCreate();
			activity.PerformStart();
			activity.PerformResume();
			previous?.PerformStop();
		}

		public static void Finish(Activity activity)
		{
			if (activity.IsFinishing)
				return;
			activity.IsFinishing = true;
			MainThread.Post(() => Remove(activity));
		}

		static void Remove(Activity activity)
		{
			int index = Env.Activities.IndexOf(activity);
			if (index < 0)
				return;
			bool top = index == Env.Activities.Count - 1;
			if (activity.RequestCode >= 0 && activity.Caller != null && !activity.Caller.IsDestroyed)
				activity.Caller.PendingResults.Add(Tuple.Create(activity.RequestCode, activity.ResultCode, activity.ResultData));
			if (top && activity.IsResumed)
				activity.PerformPause();
			Env.Activities.RemoveAt(index);
			if (Env.ContextMenuOwner == activity)
				Env.ContextMenu = null;
			if (top)
			{
				var next = Env.TopActivity;
				if (next != null)
				{
					next.PerformRestart();
					next.PerformStart();
					foreach (var result in next.PendingResults.ToList())
					{
						next.PendingResults.Remove(result);
						next.PerformActivityResult(result.Item1, result.Item2, result.Item3);
					}
					next.PerformResume();
				}
				activity.PerformStop();
			}
			foreach (var dialog in Env.Dialogs.Where(d => d.Owner == activity).ToList())
				dialog.Dismiss();
			activity.PerformDestroy();
		}
	}

	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3,
	}

	public enum ProgressDialogStyle
	{
		Spinner = 0,
		Horizontal = 1,
	}
}

namespace Android.Views
{
	public class ContextThemeWrapper : ContextWrapper
	{
		public ContextThemeWrapper()
		{
		}
	}
}
