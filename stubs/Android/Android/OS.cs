// Part of the stand-in for the Android framework (Mono.Android): Android.OS.
using System;
using System.Collections.Generic;
using Android.StandIn;

namespace Android.OS
{
	/// <summary>Saved state handed to OnCreate; the stand-in never recreates an activity, so it stays empty.</summary>
	public sealed class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public bool ContainsKey(string key) { return values.ContainsKey(key); }

		public void PutString(string key, string value) { values[key] = value; }

		public string GetString(string key) { return values.TryGetValue(key, out var value) ? value as string : null; }

		public void PutInt(string key, int value) { values[key] = value; }

		public int GetInt(string key) { return values.TryGetValue(key, out var value) && value is int i ? i : 0; }
	}

	public interface IBinder
	{
	}

	public enum BuildVersionCodes
	{
		IceCreamSandwich = 14,
		IceCreamSandwichMr1 = 15,
		JellyBean = 16,
		JellyBeanMr1 = 17,
		JellyBeanMr2 = 18,
		Kitkat = 19,
	}

	/// <summary>What the stand-in device says about itself.</summary>
	public static class Build
	{
		/// <summary>
		/// Every value here is fixed, where Android reads them from the device's build.
		/// </summary>
		public static string Board { get { return "standin"; } }
		public static string Brand { get { return "GalriRo"; } }
		public static string CpuAbi { get { return "x86"; } }
		public static string Device { get { return "standin_tablet"; } }
		public static string Display { get { return "StandIn 4.4.2"; } }
		public static string Host { get { return "standin-build"; } }
		public static string Id { get { return "KOT49H"; } }
		public static string Manufacturer { get { return "StandIn"; } }
		public static string Model { get { return "StandIn Tablet"; } }
		public static string Product { get { return "standin_tablet"; } }
		public static string Serial { get { return "STANDIN0001"; } }
		public static string Tags { get { return "release-keys"; } }
		public static string Type { get { return "user"; } }
		public static string User { get { return "standin"; } }

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Kitkat; } }
			public static string Release { get { return "4.4.2"; } }
		}
	}

	/// <summary>The shared storage: a folder "sdcard" in the device's data folder.</summary>
	public static class Environment
	{
		public const string MediaMounted = "mounted";

		public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File(Env.Storage("sdcard")); } }

		/// <summary>
		/// Always mounted here, where Android reports the storage's actual state.
		/// </summary>
		public static string ExternalStorageState { get { return MediaMounted; } }

		public static Java.IO.File DataDirectory { get { return new Java.IO.File(Env.Storage("data")); } }
	}

	/// <summary>Posts work to the UI thread's queue.</summary>
	public class Handler : Java.Lang.Object
	{
		public bool Post(Action action)
		{
			// Always the UI thread here, while an Android Handler posts to the looper of the
			// thread that made it.
			MainThread.Post(action);
			return true;
		}
	}
}
