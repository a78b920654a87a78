// Part of the stand-in for the Android framework (Mono.Android): Android.Content.Res (resources, assets, styled attributes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Util;

namespace Android.Content.Res
{
	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
	}

	public class Configuration : Java.Lang.Object
	{
		internal Configuration()
		{
		}

		public Java.Util.Locale Locale { get { return Java.Util.Locale.Default; } }

		/// <summary>
		/// Fixed at Landscape in this stub; on Android it follows the device's current orientation.
		/// </summary>
		public Orientation Orientation { get { return Orientation.Landscape; } }
	}

	/// <summary>The app's resources: strings and arrays from Resources/values, drawables by id.</summary>
	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();

		internal Resources()
		{
		}

		public DisplayMetrics DisplayMetrics { get { return DeviceInfo.Metrics; } }

		public Configuration Configuration { get; } = new Configuration();

		public string GetString(int id)
		{
			return Env.Resources.GetString(id);
		}

		public string GetString(int id, params object[] formatArgs)
		{
			return JavaFormat.Format(GetString(id), formatArgs);
		}

		public string[] GetStringArray(int id)
		{
			return Env.Resources.GetStringArray(id);
		}

		public Drawable GetDrawable(int id)
		{
			var entry = Env.Resources.Lookup(id);
			if (entry == null || entry.Kind != "drawable" && entry.Kind != "mipmap")
				throw new NotFoundException(string.Format("Drawable resource ID #0x{0:x}", id));
			return new ResourceDrawable(id);
		}

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}

		/// <summary>The theme of the stand-in's activities (Holo Light).</summary>
		public class Theme : Java.Lang.Object
		{
			internal static readonly Theme Instance = new Theme();

			internal Theme()
			{
			}

			/// <summary>
			/// Always reports a reference to the mapped style and ignores resolveRefs; on Android,
			/// passing true resolves references down to the final value.
			/// </summary>
			public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
			{
				int style = Framework.ThemeAttribute(resid);
				if (style == 0)
					return false;
				outValue.Data = style;
				outValue.ResourceId = style;
				outValue.Type = TypedValue.TypeReference;
				return true;
			}
		}
	}

	/// <summary>Formats a string resource with %s/%d/%1$s placeholders.</summary>
	internal static class JavaFormat
	{
		public static string Format(string format, object[] args)
		{
			int next = 0;
			return System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*\d*(?:\.\d+)?)([sdfx%])", m =>
			{
				if (m.Groups[3].Value == "%")
					return "%";
				int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				var arg = index < args.Length ? args[index] : null;
				if (m.Groups[3].Value == "f" && arg is IFormattable f)
				{
					var precision = m.Groups[2].Value.Contains(".") ? m.Groups[2].Value.Substring(m.Groups[2].Value.IndexOf('.') + 1) : "6";
					return f.ToString("F" + precision, System.Globalization.CultureInfo.CurrentCulture);
				}
				// Width and flags are dropped, and a missing argument prints as an empty string;
				// Java's String.format pads to the width and throws MissingFormatArgumentException
				// instead.
				return Convert.ToString(arg, System.Globalization.CultureInfo.CurrentCulture);
			});
		}
	}

	/// <summary>The app's assets: files under Assets/ next to the app.</summary>
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();

		internal AssetManager()
		{
		}

		static string Root { get { return Path.Combine(Env.AppFolder, "Assets"); } }

		public Stream Open(string fileName)
		{
			var path = Path.Combine(Root, fileName);
			if (!File.Exists(path))
				throw new FileNotFoundException(fileName, fileName);
			return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		public string[] List(string path)
		{
			var dir = Path.Combine(Root, path ?? string.Empty);
			return Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray() : new string[0];
		}
	}

	/// <summary>Attribute values picked for a styleable (from layout XML) or from a framework style.</summary>
	public class TypedArray : Java.Lang.Object
	{
		readonly string[] values;

		TypedArray(string[] values)
		{
			this.values = values;
		}

		internal static TypedArray FromStyle(int style, int[] attrs)
		{
			return new TypedArray(attrs.Select(a => Framework.StyleValue(style, a)).ToArray());
		}

		internal static TypedArray FromAttributes(IAttributeSet set, int[] attrs)
		{
			var xml = XmlAttributes.Of(set);
			var result = new string[attrs.Length];
			for (int i = 0; i < attrs.Length; i++)
			{
				var entry = Env.Resources.Lookup(attrs[i]);
				if (entry == null || xml == null)
					continue;
				result[i] = entry.Framework ? xml.Android(entry.Name) : xml.Custom(entry.Name);
			}
			return new TypedArray(result);
		}

		public int Length() { return values.Length; }

		public int IndexCount { get { return values.Count(v => v != null); } }

		/// <summary>The index (into the attrs asked for) of the i-th attribute that has a value.</summary>
		public int GetIndex(int at)
		{
			int seen = 0;
			for (int i = 0; i < values.Length; i++)
				if (values[i] != null && seen++ == at)
					return i;
			throw new IndexOutOfRangeException();
		}

		public bool HasValue(int index) { return index >= 0 && index < values.Length && values[index] != null; }

		public string GetString(int index)
		{
			return HasValue(index) ? Env.Resources.ResolveText(values[index]) : null;
		}

		public bool GetBoolean(int index, bool defValue)
		{
			return HasValue(index) ? values[index] == "true" : defValue;
		}

		public int GetInt(int index, int defValue)
		{
			return HasValue(index) && int.TryParse(values[index], out var value) ? value : defValue;
		}

		public int GetDimensionPixelSize(int index, int defValue)
		{
			if (!HasValue(index))
				return defValue;
			return (int)Math.Round(Env.Resources.ResolveDimension(values[index], defValue));
		}

		/// <summary>
		/// Does nothing here, so the array stays usable; on Android a recycled TypedArray must not
		/// be read again.
		/// </summary>
		public void Recycle()
		{
		}
	}
}
