// Part of the stand-in for the Android framework (Mono.Android): java.lang as the callers use it.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>Base of every framework object. Without a Java VM the handle is only kept.</summary>
	public class Object : IDisposable
	{
		public Object()
		{
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; private set; }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Nothing is released here, unlike Mono.Android, where disposing drops the object's JNI
		/// reference.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		public override string ToString()
		{
			return GetType().FullName + "@" + GetHashCode().ToString("x");
		}

		public static implicit operator Object(string value)
		{
			return value == null ? null : new String(value);
		}

		public static implicit operator Object(bool value)
		{
			return new Boolean(value);
		}
	}

	public interface ICharSequence : IEnumerable<char>
	{
		char CharAt(int index);
		int Length();
		ICharSequence SubSequenceFormatted(int start, int end);
		string ToString();
	}

	/// <summary>A java.lang.String: an immutable text, compared by value.</summary>
	public sealed class String : Object, ICharSequence
	{
		readonly string value;

		public String(string value)
		{
			this.value = value ?? string.Empty;
		}

		public char CharAt(int index) { return value[index]; }

		public int Length() { return value.Length; }

		public ICharSequence SubSequenceFormatted(int start, int end) { return new String(value.Substring(start, end - start)); }

		public IEnumerator<char> GetEnumerator() { return value.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return value.GetEnumerator(); }

		public override string ToString() { return value; }

		public override bool Equals(object obj)
		{
			var other = obj as String;
			return other != null ? other.value == value : obj is string s && s == value;
		}

		public override int GetHashCode() { return value.GetHashCode(); }
	}

	/// <summary>A boxed bool, as java.lang.Boolean.</summary>
	public sealed class Boolean : Object
	{
		/// <summary>
		/// Boolean does not override Equals or GetHashCode, so two Booleans of the same value
		/// compare unequal, unlike java.lang.Boolean.
		/// </summary>
		readonly bool value;

		public Boolean(bool value)
		{
			this.value = value;
		}

		public override string ToString() { return value ? "true" : "false"; }
	}

	/// <summary>A boxed int, as java.lang.Integer.</summary>
	public sealed class Integer : Object
	{
		readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public int IntValue() { return value; }

		public static explicit operator int(Integer value) { return value.value; }

		public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }

		public override bool Equals(object obj) { return obj is Integer other && other.value == value; }

		public override int GetHashCode() { return value; }
	}
}
