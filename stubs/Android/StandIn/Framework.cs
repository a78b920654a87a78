// Part of the stand-in for the Android framework: the framework's built-in resources (strings, list layouts, text styles).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Util;

namespace Android.StandIn
{
	internal static class Framework
	{
		public static readonly Dictionary<int, ResourceTable.Entry> Ids = new Dictionary<int, ResourceTable.Entry>();
		static readonly Dictionary<string, int> byKey = new Dictionary<string, int>();

		// The device speaks German, like the app.
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>
		{
			{ "ok", "OK" },
			{ "cancel", "Abbrechen" },
			{ "yes", "Ja" },
			{ "no", "Nein" },
		};

		const string Ns = "xmlns:android=\"http://schemas.android.com/apk/res/android\"";
		const string Text1 = "<TextView " + Ns + " android:id=\"@android:id/text1\" android:layout_width=\"match_parent\" android:layout_height=\"wrap_content\" />";
		const string Checked1 = "<CheckedTextView " + Ns + " android:id=\"@android:id/text1\" android:layout_width=\"match_parent\" android:layout_height=\"wrap_content\" />";

		static readonly Dictionary<string, string> layouts = new Dictionary<string, string>
		{
			{ "simplelistitem1", Text1 },
			{ "simpleexpandablelistitem1", Text1 },
			{ "selectdialogitem", Text1 },
			{ "simpledropdownitem1line", Text1 },
			{ "simpleselectablelistitem", Text1 },
			{ "simplespinneritem", Text1 },
			{ "simplelistitemchecked", Checked1 },
			{ "simplelistitemmultiplechoice", Checked1 },
			{ "simplelistitemsinglechoice", Checked1 },
			{ "simplespinnerdropdownitem", Checked1 },
			{ "selectdialogmultichoice", Checked1 },
			{ "selectdialogsinglechoice", Checked1 },
		};

		/// <summary>Text sizes of the framework's text appearances, in sp.</summary>
		static readonly Dictionary<int, float> textSizes = new Dictionary<int, float>
		{
			{ Resource.Style.TextAppearanceLarge, 22 },
			{ Resource.Style.TextAppearanceMedium, 18 },
			{ Resource.Style.TextAppearanceSmall, 14 },
		};

		static Framework()
		{
			foreach (var nested in typeof(Resource).GetNestedTypes())
			{
				var kind = ResourceTable.KindOf(nested.Name);
				foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
				{
					int id = (int)field.GetRawConstantValue();
					var name = char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1);
					Ids[id] = new ResourceTable.Entry { Framework = true, Kind = kind, Name = name };
					byKey[kind + "/" + Normalize(field.Name)] = id;
				}
			}
		}

		static string Normalize(string name)
		{
			return name.Replace("_", "").Replace(".", "").ToLowerInvariant();
		}

		public static int Id(string kind, string name)
		{
			return byKey.TryGetValue(kind + "/" + Normalize(name), out var id) ? id : 0;
		}

		public static string String(string name)
		{
			// A name that is not in the table comes back unchanged, where Android's Resources
			// would throw NotFoundException for a missing string.
			return strings.TryGetValue(Normalize(name), out var value) ? value : name;
		}

		public static XElement Xml(string folder, string name)
		{
			// Only the listed list-item layouts exist, each a lone TextView or CheckedTextView
			// with id text1; other layouts and other folders give null.
			if (folder == "layout" && layouts.TryGetValue(Normalize(name), out var xml))
				return XElement.Parse(xml);
			return null;
		}

		/// <summary>The style a theme attribute points at (the stand-in's theme: Holo Light).</summary>
		public static int ThemeAttribute(int attribute)
		{
			switch (attribute)
			{
				case Resource.Attribute.TextAppearanceLarge: return Resource.Style.TextAppearanceLarge;
				case Resource.Attribute.TextAppearanceMedium: return Resource.Style.TextAppearanceMedium;
				case Resource.Attribute.TextAppearanceSmall: return Resource.Style.TextAppearanceSmall;
				// Only the three text appearances resolve; any other theme attribute gives 0.
				default: return 0;
			}
		}

		/// <summary>The value a framework style gives an attribute, as written in a resource ("22sp"), or null.</summary>
		public static string StyleValue(int style, int attribute)
		{
			if (attribute == Resource.Attribute.TextSize && textSizes.TryGetValue(style, out var size))
				return size.ToString(System.Globalization.CultureInfo.InvariantCulture) + "sp";
			return null;
		}
	}

	/// <summary>The stand-in device's hardware: a 1280×800 landscape tablet at mdpi.</summary>
	internal static class DeviceInfo
	{
		public const int ScreenWidth = 1280;
		public const int ScreenHeight = 800;

		public static readonly DisplayMetrics Metrics = new DisplayMetrics();
	}
}
