// Part of the stand-in for the Android framework (Mono.Android): Android.Text (input types, filters, text changes).
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Lang;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 0x1,
		ClassNumber = 0x2,
		ClassPhone = 0x3,
		ClassDatetime = 0x4,
		MaskClass = 0xf,
		TextVariationEmailAddress = 0x20,
		TextVariationPassword = 0x80,
		TextVariationVisiblePassword = 0x90,
		TextVariationWebPassword = 0xe0,
		NumberVariationPassword = 0x10,
		DatetimeVariationDate = 0x10,
		DatetimeVariationTime = 0x20,
		TextFlagCapCharacters = 0x1000,
		TextFlagCapWords = 0x2000,
		TextFlagCapSentences = 0x4000,
		TextFlagMultiLine = 0x20000,
		NumberFlagSigned = 0x1000,
		NumberFlagDecimal = 0x2000,
	}

	public interface ISpanned : ICharSequence
	{
	}

	/// <summary>Checks an edit: returns null to take the source as it is, or the text to put instead.</summary>
	public interface IInputFilter
	{
		ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
	}

	/// <summary>Keeps a text at most max characters long.</summary>
	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		readonly int max;

		public InputFilterLengthFilter(int max)
		{
			this.max = max;
		}

		public int Max { get { return max; } }

		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			int keep = max - (dest.Length() - (dend - dstart));
			if (keep <= 0)
				return new Java.Lang.String(string.Empty);
			if (keep >= end - start)
				return null;
			return source.SubSequenceFormatted(start, start + keep);
		}
	}

	/// <summary>A piece of text handed to filters.</summary>
	internal sealed class SpannedText : Java.Lang.Object, ISpanned
	{
		readonly string text;

		public SpannedText(string text)
		{
			this.text = text ?? string.Empty;
		}

		public char CharAt(int index) { return text[index]; }

		public int Length() { return text.Length; }

		public ICharSequence SubSequenceFormatted(int start, int end) { return new SpannedText(text.Substring(start, end - start)); }

		public IEnumerator<char> GetEnumerator() { return text.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return text.GetEnumerator(); }

		public override string ToString() { return text; }
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
		{
			Text = text;
			Start = start;
			BeforeCount = beforeCount;
			AfterCount = afterCount;
		}

		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public static class TextUtils
	{
		public static bool IsEmpty(string str) { return string.IsNullOrEmpty(str); }

		public enum TruncateAt
		{
			Start,
			Middle,
			End,
			Marquee,
		}
	}
}

namespace Android.Text.Style
{
	// Imported by the app, but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}

namespace Android.Text.Method
{
	// Imported by the library, but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}

namespace Android.Webkit
{
	// Imported by the app, but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}

namespace Android.Gestures
{
	// Imported by the app, but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}

namespace Android.Database
{
	/// <summary>Told when an adapter's data changes.</summary>
	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged()
		{
		}

		public virtual void OnInvalidated()
		{
		}
	}
}
