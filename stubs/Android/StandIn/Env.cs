// Part of the stand-in for the Android framework: the device's state (storage, app, activities, windows).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;

namespace Android.StandIn
{
	/// <summary>What the stand-in device holds: its storage, the app, the activity stack, open windows.</summary>
	internal static class Env
	{
		static ResourceTable resources;
		static Manifest manifest;

		public static string DataFolder { get; private set; } = Path.Combine(Directory.GetCurrentDirectory(), "device-data");

		public static Assembly AppAssembly { get; private set; }

		/// <summary>The folder of the app assembly, holding Resources/, Assets/ and Properties/.</summary>
		public static string AppFolder
		{
			get
			{
				// The original location, not a test runner's shadow copy.
				var assembly = AppAssembly ?? typeof(Env).Assembly;
				string path;
				try
				{
					path = new Uri(assembly.EscapedCodeBase).LocalPath;
				}
				catch (Exception e) when (e is UriFormatException || e is NotSupportedException || e is InvalidOperationException)
				{
					path = assembly.Location;
				}
				var folder = Path.GetDirectoryName(path);
				return Directory.Exists(Path.Combine(folder, "Resources")) ? folder : AppDomain.CurrentDomain.BaseDirectory;
			}
		}

		public static Application App { get; set; }

		public static readonly List<Activity> Activities = new List<Activity>();

		public static readonly List<Dialog> Dialogs = new List<Dialog>();

		/// <summary>What the device reports once: toasts, intents for other apps, crashes.</summary>
		public static readonly List<string> Events = new List<string>();

		public static View Focus { get; private set; }

		/// <summary>The context menu on screen, with the activity it belongs to.</summary>
		public static Menu ContextMenu { get; set; }

		public static Activity ContextMenuOwner { get; set; }

		public static ResourceTable Resources
		{
			get { return resources ?? (resources = new ResourceTable(AppAssembly, Path.Combine(AppFolder, "Resources"))); }
		}

		public static Manifest Manifest
		{
			get { return manifest ?? (manifest = new Manifest(Path.Combine(AppFolder, "Properties", "AndroidManifest.xml"), AppAssembly)); }
		}

		public static Activity TopActivity { get { return Activities.LastOrDefault(); } }

		public static void Reset(string dataFolder, Assembly appAssembly)
		{
			DataFolder = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(DataFolder);
			AppAssembly = appAssembly;
			resources = null;
			manifest = null;
			App = null;
			Activities.Clear();
			Dialogs.Clear();
			Events.Clear();
			Focus = null;
			ContextMenu = null;
			ContextMenuOwner = null;
			Android.Net.Wifi.WifiManager.Instance.Reset();
			Android.Views.InputMethods.InputMethodManager.KeyboardShown = false;
			MainThread.Reset();
		}

		public static void Report(string line)
		{
			lock (Events)
				Events.Add(line);
		}

		public static string[] TakeEvents()
		{
			lock (Events)
			{
				var result = Events.ToArray();
				Events.Clear();
				return result;
			}
		}

		public static void SetFocus(View view)
		{
			if (Focus == view)
				return;
			var old = Focus;
			Focus = view;
			old?.RaiseFocusChange(false);
			view?.RaiseFocusChange(true);
		}

		/// <summary>A folder of the device's storage, created on first use.</summary>
		public static string Storage(params string[] parts)
		{
			var path = Path.Combine(new[] { DataFolder }.Concat(parts).ToArray());
			Directory.CreateDirectory(path);
			return path;
		}

		public static void Log(string level, string tag, string message)
		{
			try
			{
				File.AppendAllText(Path.Combine(DataFolder, "logcat.txt"),
					string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}/{2}: {3}{4}", DateTime.Now, level, tag, message, Environment.NewLine));
			}
			catch (IOException)
			{
				// the log is best effort, as on a device
			}
		}

		/// <summary>The activity a context stands for (an activity, or the top activity for the app).</summary>
		public static Activity ActivityOf(Android.Content.Context context)
		{
			return context as Activity ?? TopActivity;
		}
	}
}
