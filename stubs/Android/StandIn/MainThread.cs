// Part of the stand-in for the Android framework: the one UI thread and its queue of posted work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Android.StandIn
{
	/// <summary>
	/// The UI thread is the thread that hosts the device (the console or a test). Work posted from
	/// any thread waits in the queue until the host runs it.
	/// </summary>
	internal static class MainThread
	{
		static readonly object gate = new object();
		static readonly Queue<Action> queue = new Queue<Action>();
		static Thread thread;
		static HashSet<int> foreignThreads = new HashSet<int>();

		public static Action<Exception> Crashed;

		public static bool IsCurrent
		{
			get { return thread == null || thread == Thread.CurrentThread; }
		}

		/// <summary>Makes the calling thread the UI thread; its SynchronizationContext posts to the queue, as on a device.</summary>
		public static void Attach()
		{
			thread = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(UiContext.Instance);
		}

		/// <summary>Starts afresh for a new host: drops queued work and notes the threads that are not the app's.</summary>
		public static void Reset()
		{
			lock (gate)
				queue.Clear();
			Attach();
			// The thread pool starts its helper threads on first use; start them now so that they
			// are not taken for threads of the app.
			using (var started = new ManualResetEvent(false))
			{
				ThreadPool.QueueUserWorkItem(_ => started.Set());
				started.WaitOne();
			}
			foreignThreads = new HashSet<int>(OsThreads().Select(t => t.Key));
		}

		public static void Post(Action action)
		{
			lock (gate)
			{
				queue.Enqueue(action);
				Monitor.PulseAll(gate);
			}
		}

		public static void RunOnUiThread(Action action)
		{
			if (IsCurrent)
				Run(action);
			else
				Post(action);
		}

		/// <summary>Runs queued work, including work queued meanwhile, until the queue is empty.</summary>
		public static bool RunPending()
		{
			bool ran = false;
			while (true)
			{
				Action next;
				lock (gate)
				{
					if (queue.Count == 0)
						return ran;
					next = queue.Dequeue();
				}
				ran = true;
				Run(next);
			}
		}

		/// <summary>
		/// Runs the queue until the app is idle: nothing queued and no thread the app started still
		/// alive, bounded by the timeout. Threads still alive at the timeout are not waited for again.
		/// </summary>
		public static bool WaitUntilIdle(int timeoutMs)
		{
			var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			int quietSince = Environment.TickCount;
			while (true)
			{
				if (RunPending())
					quietSince = Environment.TickCount;
				var appThreads = AppThreads();
				bool quiet = appThreads == null
					? Environment.TickCount - quietSince >= 200
					: appThreads.Count == 0 && Environment.TickCount - quietSince >= 20;
				if (quiet)
				{
					if (!RunPending())
						return true;
					quietSince = Environment.TickCount;
					continue;
				}
				if (DateTime.UtcNow >= deadline)
				{
					if (appThreads != null)
						foreignThreads.UnionWith(appThreads);
					RunPending();
					return false;
				}
				lock (gate)
				{
					if (queue.Count == 0)
						Monitor.Wait(gate, 20);
				}
			}
		}

		sealed class UiContext : SynchronizationContext
		{
			public static readonly UiContext Instance = new UiContext();

			public override void Post(SendOrPostCallback d, object state)
			{
				MainThread.Post(() => d(state));
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (Crashed == null)
					throw;
				Crashed(e);
			}
		}

		/// <summary>Threads started since the reset that are not the runtime's own; null without /proc.</summary>
		static List<int> AppThreads()
		{
			var threads = OsThreads();
			if (threads.Count == 0)
				return null;
			return threads.Where(t => !foreignThreads.Contains(t.Key) && !IsRuntimeThread(t.Value)).Select(t => t.Key).ToList();
		}

		static bool IsRuntimeThread(string name)
		{
			return name.StartsWith("Thread Pool", StringComparison.Ordinal)
				|| name.StartsWith("Timer-Scheduler", StringComparison.Ordinal)
				|| name.StartsWith("SGen", StringComparison.Ordinal)
				|| name.StartsWith("Finalizer", StringComparison.Ordinal);
		}

		static List<KeyValuePair<int, string>> OsThreads()
		{
			var result = new List<KeyValuePair<int, string>>();
			try
			{
				foreach (var dir in Directory.GetDirectories("/proc/self/task"))
				{
					try
					{
						result.Add(new KeyValuePair<int, string>(int.Parse(Path.GetFileName(dir)), File.ReadAllText(Path.Combine(dir, "comm")).Trim()));
					}
					catch (IOException)
					{
						// the thread ended meanwhile
					}
				}
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				result.Clear();
			}
			return result;
		}
	}
}
