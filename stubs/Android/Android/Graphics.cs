// Part of the stand-in for the Android framework (Mono.Android): Android.Graphics and its drawables.
using System;
using Android.StandIn;

namespace Android.Graphics
{
	/// <summary>An ARGB colour.</summary>
	public struct Color
	{
		readonly int argb;

		public Color(int argb)
		{
			this.argb = argb;
		}

		public Color(int r, int g, int b) : this(255, r, g, b)
		{
		}

		Color(int a, int r, int g, int b)
		{
			argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
		}

		public byte A { get { return (byte)(argb >> 24); } }
		public byte R { get { return (byte)(argb >> 16); } }
		public byte G { get { return (byte)(argb >> 8); } }
		public byte B { get { return (byte)argb; } }

		public int ToArgb() { return argb; }

		public static Color Argb(int alpha, int red, int green, int blue) { return new Color(alpha, red, green, blue); }

		public static Color Rgb(int red, int green, int blue) { return new Color(255, red, green, blue); }

		public static implicit operator int(Color color) { return color.argb; }

		public static Color Black { get { return new Color(unchecked((int)0xff000000)); } }
		public static Color White { get { return new Color(unchecked((int)0xffffffff)); } }
		public static Color Transparent { get { return new Color(0); } }
		public static Color Red { get { return new Color(unchecked((int)0xffff0000)); } }
		public static Color Green { get { return new Color(unchecked((int)0xff008000)); } }
		public static Color Blue { get { return new Color(unchecked((int)0xff0000ff)); } }
		public static Color Gray { get { return new Color(unchecked((int)0xff808080)); } }
		public static Color LightGray { get { return new Color(unchecked((int)0xffd3d3d3)); } }
		public static Color DarkKhaki { get { return new Color(unchecked((int)0xffbdb76b)); } }
		public static Color Khaki { get { return new Color(unchecked((int)0xfff0e68c)); } }
		public static Color OrangeRed { get { return new Color(unchecked((int)0xffff4500)); } }
		public static Color ForestGreen { get { return new Color(unchecked((int)0xff228b22)); } }

		public override string ToString() { return "#" + argb.ToString("x8"); }
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3,
	}

	public sealed class Typeface : Java.Lang.Object
	{
		Typeface(TypefaceStyle style)
		{
			Style = style;
		}

		public TypefaceStyle Style { get; }

		public static Typeface Default { get; } = new Typeface(TypefaceStyle.Normal);

		public static Typeface DefaultBold { get; } = new Typeface(TypefaceStyle.Bold);

		/// <summary>
		/// The family argument is ignored and only the style is kept; on Android the result keeps
		/// the given family's font.
		/// </summary>
		public static Typeface Create(Typeface family, TypefaceStyle style) { return new Typeface(style); }
	}

	public class Rect : Java.Lang.Object
	{
		public Rect()
		{
		}

		public Rect(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public int Width() { return Right - Left; }

		public int Height() { return Bottom - Top; }
	}

	/// <summary>Measures text. The stand-in's font is monospaced: each character is half the text size wide.</summary>
	public class Paint : Java.Lang.Object
	{
		/// <summary>
		/// Starts at 14 scaled pixels in this stub; a new Android Paint starts at 12 pixels.
		/// </summary>
		public float TextSize { get; set; } = 14f * DeviceInfo.Metrics.ScaledDensity;

		public Color Color { get; set; } = Color.Black;

		public float MeasureText(string text)
		{
			return (text ?? string.Empty).Length * TextSize / 2f;
		}

		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			bounds.Left = 0;
			bounds.Top = -(int)Math.Ceiling(TextSize);
			bounds.Right = (int)Math.Ceiling(MeasureText(text.Substring(start, end - start)));
			bounds.Bottom = 0;
		}
	}

	/// <summary>What views draw on. The device shows views as text, so nothing is painted.</summary>
	public class Canvas : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}

	public class GradientDrawable : Drawable
	{
		public GradientDrawable(Orientation orientation, int[] colors)
		{
			GradientOrientation = orientation;
			Colors = colors;
		}

		public Orientation GradientOrientation { get; }

		public int[] Colors { get; }

		public enum Orientation
		{
			TopBottom,
			TrBl,
			RightLeft,
			BrTl,
			BottomTop,
			BlTr,
			LeftRight,
			TlBr,
		}
	}

	/// <summary>A drawable resource by id; only its name matters on the device.</summary>
	internal sealed class ResourceDrawable : Drawable
	{
		public ResourceDrawable(int id)
		{
			Id = id;
		}

		public int Id { get; }

		public override string ToString() { return Env.Resources.NameOf(Id); }
	}
}
