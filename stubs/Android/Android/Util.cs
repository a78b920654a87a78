// Part of the stand-in for the Android framework (Mono.Android): Android.Util.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;

namespace Android.Util
{
	public interface IAttributeSet
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
		int GetAttributeIntValue(string namespaceUri, string name, int defaultValue);
		bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue);
		int GetAttributeResourceValue(string namespaceUri, string name, int defaultValue);
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
		Pt = 3,
		In = 4,
		Mm = 5,
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// A new object here starts at density 1 with the device's screen size; a new Android
		/// DisplayMetrics starts at zero until something, such as Display.GetMetrics, fills it.
		/// </summary>
		public float Density { get; set; } = 1f;
		public float ScaledDensity { get; set; } = 1f;
		public int DensityDpi { get; set; } = 160;
		public float Xdpi { get; set; } = 160f;
		public float Ydpi { get; set; } = 160f;
		public int WidthPixels { get; set; } = DeviceInfo.ScreenWidth;
		public int HeightPixels { get; set; } = DeviceInfo.ScreenHeight;

		internal void CopyFrom(DisplayMetrics other)
		{
			Density = other.Density;
			ScaledDensity = other.ScaledDensity;
			DensityDpi = other.DensityDpi;
			Xdpi = other.Xdpi;
			Ydpi = other.Ydpi;
			WidthPixels = other.WidthPixels;
			HeightPixels = other.HeightPixels;
		}
	}

	public class TypedValue : Java.Lang.Object
	{
		public const int TypeReference = 1;

		public int Data { get; set; }
		public int ResourceId { get; set; }
		public int Type { get; set; }

		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip: return value * metrics.Density;
				case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
				case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
				case ComplexUnitType.In: return value * metrics.Xdpi;
				case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
				default: return value;
			}
		}
	}

	/// <summary>Booleans by int key, kept in key order.</summary>
	public class SparseBooleanArray : Java.Lang.Object
	{
		readonly SortedList<int, bool> entries = new SortedList<int, bool>();

		public bool Get(int key) { return Get(key, false); }

		public bool Get(int key, bool valueIfKeyNotFound) { return entries.TryGetValue(key, out var value) ? value : valueIfKeyNotFound; }

		public void Put(int key, bool value) { entries[key] = value; }

		public void Delete(int key) { entries.Remove(key); }

		public int Size() { return entries.Count; }

		public int KeyAt(int index) { return entries.Keys[index]; }

		public bool ValueAt(int index) { return entries.Values[index]; }

		public int IndexOfKey(int key) { return entries.IndexOfKey(key); }

		public void Clear() { entries.Clear(); }

		internal SparseBooleanArray Copy()
		{
			var copy = new SparseBooleanArray();
			foreach (var entry in entries)
				copy.entries[entry.Key] = entry.Value;
			return copy;
		}
	}

	/// <summary>The log, written to logcat.txt in the device's data folder.</summary>
	public static class Log
	{
		public static int Verbose(string tag, string msg) { return Write("V", tag, msg); }
		public static int Debug(string tag, string msg) { return Write("D", tag, msg); }
		public static int Info(string tag, string msg) { return Write("I", tag, msg); }
		public static int Warn(string tag, string msg) { return Write("W", tag, msg); }
		public static int Error(string tag, string msg) { return Write("E", tag, msg); }

		static int Write(string level, string tag, string msg)
		{
			Env.Log(level, tag, msg);
			// Only the message length here, where Android returns the number of bytes written to
			// the log.
			return (msg ?? string.Empty).Length;
		}
	}
}
