// Part of the stand-in device: hosts the app on the Android stand-in and carries out a person's actions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
	/// <summary>
	/// The stand-in device with the app installed: it starts the app's [Application] class and its
	/// MainLauncher activity, shows the screen as text and carries out one command at a time.
	/// The calling thread is the device's UI thread.
	/// </summary>
	public class Host
	{
		public const int DefaultWaitMs = 30000;

		readonly List<Exception> crashes = new List<Exception>();

		/// <summary>Starts the app GalriRo (GalriRo.dll next to the device) with its storage in dataFolder.</summary>
		public Host(string dataFolder) : this(dataFolder, Assembly.Load("GalriRo"))
		{
		}

		/// <summary>Starts the app in the given assembly with its storage in dataFolder.</summary>
		public Host(string dataFolder, Assembly app)
		{
			DataFolder = Path.GetFullPath(dataFolder);
			Env.Reset(DataFolder, app);
			MainThread.Crashed = Crash;
			var types = Manifest.SafeTypes(app).ToList();
			var applicationType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>(false) != null);
			var launcher = types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher ?? false));
			if (launcher == null)
				throw new InvalidOperationException("The app " + app.GetName().Name + " has no [Activity(MainLauncher = true)]");
			// Each start is a new process of the app: its singletons are not made yet.
			foreach (var field in types.Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
				if (field.FieldType == field.DeclaringType && !field.IsInitOnly && !field.IsLiteral)
					field.SetValue(null, null);
			Run(() =>
			{
				Env.App = applicationType == null
					? new Application()
					: (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
						new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, CultureInfo.InvariantCulture);
				Env.App.OnCreate();
				Env.App.StartActivity(new Intent(Env.App, launcher).SetAction(Intent.ActionMain));
			});
			MainThread.RunPending();
		}

		public string DataFolder { get; }

		/// <summary>The activity on screen (the top of the stack), or null once the app has ended.</summary>
		public Activity CurrentActivity { get { return Env.TopActivity; } }

		/// <summary>Exceptions the app did not catch (on a real device each would end the app).</summary>
		public IReadOnlyList<Exception> Crashes { get { return crashes; } }

		/// <summary>Why the last command could not be carried out, or null.</summary>
		public string LastError { get; private set; }

		/// <summary>Runs one command (stubs/Device/README.md lists them) and returns the screen after it, after "! reason" when it could not be done.</summary>
		public string Execute(string commandLine)
		{
			MainThread.Attach();
			LastError = null;
			var words = Words(commandLine ?? string.Empty);
			if (words.Count > 0)
			{
				try
				{
					Commands.Run(this, words, commandLine);
				}
				catch (CommandException e)
				{
					LastError = e.Message;
				}
			}
			if (words.Count == 0 || words[0] != "wait")
				MainThread.RunPending();
			var screen = Screen();
			return LastError == null ? screen : "! " + LastError + Environment.NewLine + screen;
		}

		/// <summary>The screen as text: the activity's views, menus, an open dialog, and what happened since the last time.</summary>
		public string Screen()
		{
			MainThread.Attach();
			string text = null;
			Run(() => text = new ScreenWriter().Write());
			var events = Env.TakeEvents();
			return events.Length == 0 ? text : text + string.Join(Environment.NewLine, events) + Environment.NewLine;
		}

		/// <summary>Lets background work finish: runs the UI queue until the app is idle (bounded by timeoutMs).</summary>
		public bool Wait(int timeoutMs = DefaultWaitMs)
		{
			MainThread.Attach();
			return MainThread.WaitUntilIdle(timeoutMs);
		}

		internal void Run(Action action)
		{
			try
			{
				action();
			}
			catch (CommandException)
			{
				throw;
			}
			catch (Exception e)
			{
				Crash(e);
			}
		}

		void Crash(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			crashes.Add(e);
			Env.Report("crash: " + e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		/// <summary>Splits a command line into words; "double quotes" keep spaces in one word.</summary>
		internal static List<string> Words(string line)
		{
			var words = new List<string>();
			var current = new System.Text.StringBuilder();
			bool quoted = false, any = false;
			foreach (var c in line.Trim())
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					if (any)
						words.Add(current.ToString());
					current.Clear();
					any = false;
				}
				else
				{
					current.Append(c);
					any = true;
				}
			}
			if (any)
				words.Add(current.ToString());
			return words;
		}
	}

	internal sealed class CommandException : Exception
	{
		public CommandException(string message) : base(message)
		{
		}
	}
}
