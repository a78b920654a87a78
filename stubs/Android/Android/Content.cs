// Part of the stand-in for the Android framework (Mono.Android): Android.Content and Android.Content.PM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.StandIn;
using Android.Util;

namespace Android.Content
{
	/// <summary>The app's environment: resources, storage, system services, starting activities.</summary>
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string WifiService = "wifi";
		public const string LayoutInflaterService = "layout_inflater";
		public const string WindowService = "window";

		protected Context()
		{
		}

		protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual Resources Resources { get { return Resources.Instance; } }

		public virtual AssetManager Assets { get { return AssetManager.Instance; } }

		public virtual PackageManager PackageManager { get { return PackageManager.Instance; } }

		public virtual string PackageName { get { return Env.Manifest.Package; } }

		public virtual Resources.Theme Theme { get { return Resources.Theme.Instance; } }

		public virtual Context ApplicationContext { get { return Env.App; } }

		/// <summary>The app's private files: data/&lt;package&gt;/files in the device's data folder.</summary>
		public virtual Java.IO.File FilesDir { get { return new Java.IO.File(Env.Storage("data", PackageName, "files")); } }

		public virtual Java.IO.File CacheDir { get { return new Java.IO.File(Env.Storage("data", PackageName, "cache")); } }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
				case WifiService: return Android.Net.Wifi.WifiManager.Instance;
				case LayoutInflaterService: return Android.Views.LayoutInflater.From(this);
				case WindowService: return Android.Views.WindowManager.Instance;
				// Any other service name gives null in this stub, including names Android serves,
				// such as connectivity or location.
				default: return null;
			}
		}

		/// <summary>Permissions are granted at install time to what the manifest asks for.</summary>
		public Permission CheckCallingOrSelfPermission(string permission)
		{
			// Dangerous permissions count as granted too; on Android 6.0 and later, for an app
			// targeting SDK 23 or higher, the user grants them at run time and this check can
			// answer Denied.
			return Env.Manifest.Permissions.Contains(permission) ? Permission.Granted : Permission.Denied;
		}

		public TypedArray ObtainStyledAttributes(int resid, int[] attrs)
		{
			return TypedArray.FromStyle(resid, attrs);
		}

		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs)
		{
			return TypedArray.FromAttributes(set, attrs);
		}

		public virtual void StartActivity(Intent intent)
		{
			// Flags are not checked here; recent Android versions throw when a non-activity
			// context starts an activity without the NewTask flag.
			ActivityManager.Start(null, intent, -1);
		}

		public virtual void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper()
		{
		}

		protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	[Flags]
	public enum ActivityFlags
	{
		NoHistory = 0x40000000,
		SingleTop = 0x20000000,
		NewTask = 0x10000000,
		ClearTop = 0x04000000,
		GrantReadUriPermission = 0x00000001,
	}

	/// <summary>What to start, with its extras. Extras are copied in and out, as parcels are.</summary>
	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionMain = "android.intent.action.MAIN";

		readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context packageContext, Type type)
		{
			// The context is ignored and only the class is kept; Android takes the package name
			// for the component from it.
			Component = type;
		}

		public string Action { get; set; }

		public Android.Net.Uri Data { get; private set; }

		public string Type { get; private set; }

		public ActivityFlags Flags { get; private set; }

		/// <summary>The activity class the intent names, if any.</summary>
		internal Type Component { get; private set; }

		public Intent SetClass(Context packageContext, Type type)
		{
			Component = type;
			return this;
		}

		public Intent SetAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent SetDataAndType(Android.Net.Uri data, string type)
		{
			Data = data;
			Type = type;
			return this;
		}

		public Intent SetFlags(ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public bool HasExtra(string name) { return extras.ContainsKey(name); }

		public Intent PutExtra(string name, int value) { return Put(name, value); }
		public Intent PutExtra(string name, long value) { return Put(name, value); }
		public Intent PutExtra(string name, float value) { return Put(name, value); }
		public Intent PutExtra(string name, double value) { return Put(name, value); }
		public Intent PutExtra(string name, bool value) { return Put(name, value); }
		public Intent PutExtra(string name, string value) { return Put(name, value); }
		public Intent PutExtra(string name, string[] value) { return Put(name, value?.ToArray()); }
		public Intent PutExtra(string name, int[] value) { return Put(name, value?.ToArray()); }
		public Intent PutExtra(string name, float[] value) { return Put(name, value?.ToArray()); }

		public Intent PutStringArrayListExtra(string name, IList<string> value)
		{
			return Put(name, value == null ? null : new List<string>(value));
		}

		Intent Put(string name, object value)
		{
			extras[name] = value;
			return this;
		}

		public int GetIntExtra(string name, int defaultValue) { return Get(name, defaultValue); }
		public long GetLongExtra(string name, long defaultValue) { return Get(name, defaultValue); }
		public float GetFloatExtra(string name, float defaultValue) { return Get(name, defaultValue); }
		public double GetDoubleExtra(string name, double defaultValue) { return Get(name, defaultValue); }
		public bool GetBooleanExtra(string name, bool defaultValue) { return Get(name, defaultValue); }
		public string GetStringExtra(string name) { return Get<string>(name, null); }
		public string[] GetStringArrayExtra(string name) { return Get<string[]>(name, null)?.ToArray(); }
		public int[] GetIntArrayExtra(string name) { return Get<int[]>(name, null)?.ToArray(); }
		public float[] GetFloatArrayExtra(string name) { return Get<float[]>(name, null)?.ToArray(); }

		public IList<string> GetStringArrayListExtra(string name)
		{
			var list = Get<List<string>>(name, null);
			return list == null ? null : new List<string>(list);
		}

		/// <summary>A missing extra, or one of another type, gives the default (Android logs the mismatch).</summary>
		T Get<T>(string name, T defaultValue)
		{
			if (extras.TryGetValue(name, out var value) && value is T typed)
				return typed;
			if (value != null)
				Env.Log("W", "Bundle", "Key " + name + " expected " + typeof(T).Name + " but value was a " + value.GetType().Name + ". The default value was returned.");
			return defaultValue;
		}

		/// <summary>A copy, as the receiving activity gets it.</summary>
		internal Intent Copy()
		{
			var copy = new Intent { Action = Action, Data = Data, Type = Type, Flags = Flags, Component = Component };
			foreach (var extra in extras)
				copy.extras[extra.Key] = extra.Value;
			return copy;
		}

		internal string Describe()
		{
			var parts = new List<string> { Action ?? Component?.Name ?? "(no action)" };
			if (Data != null)
				parts.Add(Data.ToString());
			if (Type != null)
				parts.Add("(" + Type + ")");
			if (Flags != 0)
				parts.Add("flags " + Flags);
			return string.Join(" ", parts);
		}
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public class DialogMultiChoiceClickEventArgs : DialogClickEventArgs
	{
		public DialogMultiChoiceClickEventArgs(int which, bool isChecked) : base(which)
		{
			IsChecked = isChecked;
		}

		public bool IsChecked { get; }
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
		User = 2,
		Behind = 3,
		Sensor = 4,
		Nosensor = 5,
		SensorLandscape = 6,
		SensorPortrait = 7,
		ReverseLandscape = 8,
		ReversePortrait = 9,
		FullSensor = 10,
		Locked = 14,
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}

	[Flags]
	public enum ConfigChanges
	{
		Locale = 0x4,
		Keyboard = 0x10,
		KeyboardHidden = 0x20,
		Orientation = 0x80,
		ScreenSize = 0x400,
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	[Flags]
	public enum PackageInfoFlags
	{
		Activities = 0x1,
		MetaData = 0x80,
		Permissions = 0x1000,
	}

	/// <summary>Answers about installed packages; the device has the app installed from its manifest.</summary>
	public class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager Instance = new PackageManager();

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var manifest = Env.Manifest;
			// Only the app's own package is known here; any other name throws, even for a package
			// Android would find installed.
			if (packageName != manifest.Package)
				throw new NameNotFoundException(packageName);
			return new PackageInfo
			{
				PackageName = manifest.Package,
				VersionCode = manifest.VersionCode,
				VersionName = manifest.VersionName,
				RequestedPermissions = (flags & PackageInfoFlags.Permissions) != 0 ? manifest.Permissions.ToArray() : null,
				Activities = (flags & PackageInfoFlags.Activities) != 0 ? manifest.Activities.Select(n => new ActivityInfo { Name = n }).ToList() : null,
				ApplicationInfo = new ApplicationInfo
				{
					TargetSdkVersion = (Android.OS.BuildVersionCodes)manifest.TargetSdk,
					Icon = manifest.Icon == null ? 0 : Env.Resources.ResolveReference(manifest.Icon),
				},
			};
		}

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public int VersionCode { get; set; }
		public string VersionName { get; set; }
		public string[] RequestedPermissions { get; set; }
		public IList<ActivityInfo> Activities { get; set; }
		public ApplicationInfo ApplicationInfo { get; set; }
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		public int Icon { get; set; }
		public Android.OS.BuildVersionCodes TargetSdkVersion { get; set; }
	}

	public class ActivityInfo : Java.Lang.Object
	{
		public string Name { get; set; }
	}
}
