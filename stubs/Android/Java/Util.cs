// Part of the stand-in for the Android framework (Mono.Android): java.util and java.util.zip (over System.IO.Compression).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Java.Util
{
	/// <summary>A language and country, as java.util.Locale.</summary>
	public class Locale : Java.Lang.Object
	{
		public Locale(string language, string country)
		{
			Language = (language ?? string.Empty).ToLowerInvariant();
			Country = (country ?? string.Empty).ToUpperInvariant();
		}

		public Locale(string language) : this(language, string.Empty)
		{
		}

		/// <summary>The device's locale: the stand-in device is set to German (Germany).</summary>
		public static Locale Default { get; set; } = new Locale("de", "DE");

		public string Language { get; }

		public string Country { get; }

		public string ISO3Language
		{
			get
			{
				if (Language.Length == 0)
					return string.Empty;
				try
				{
					return new System.Globalization.CultureInfo(Language).ThreeLetterISOLanguageName;
				}
				catch (System.Globalization.CultureNotFoundException)
				{
					// A culture that .NET does not know gives the two-letter code back, where
					// Java's getISO3Language throws MissingResourceException.
					return Language;
				}
			}
		}

		public override string ToString() { return Country.Length == 0 ? Language : Language + "_" + Country; }
	}
}

namespace Java.Util.Zip
{
	public class ZipEntry : Java.Lang.Object
	{
		public ZipEntry(string name)
		{
			Name = name ?? throw new ArgumentNullException(nameof(name));
		}

		public string Name { get; }

		/// <summary>
		/// A trailing backslash also counts as a directory here, whereas
		/// java.util.zip.ZipEntry.isDirectory checks only for a trailing slash.
		/// </summary>
		public bool IsDirectory { get { return Name.EndsWith("/", StringComparison.Ordinal) || Name.EndsWith("\\", StringComparison.Ordinal); } }

		public long Size { get; internal set; } = -1;

		public override string ToString() { return Name; }
	}

	/// <summary>Reads the entries of a zip archive one after the other, as java.util.zip.ZipInputStream.</summary>
	public class ZipInputStream : Java.IO.InputStream
	{
		readonly ZipArchive archive;
		readonly IEnumerator<ZipArchiveEntry> entries;
		Stream current;

		public ZipInputStream(Stream input)
		{
			if (!input.CanSeek)
			{
				var copy = new MemoryStream();
				input.CopyTo(copy);
				input.Dispose();
				copy.Position = 0;
				input = copy;
			}
			archive = new ZipArchive(input, ZipArchiveMode.Read, false);
			entries = archive.Entries.GetEnumerator();
		}

		public ZipEntry NextEntry
		{
			get
			{
				CloseEntry();
				if (!entries.MoveNext())
					return null;
				var entry = entries.Current;
				current = entry.FullName.EndsWith("/", StringComparison.Ordinal) ? Stream.Null : entry.Open();
				return new ZipEntry(entry.FullName) { Size = entry.Length };
			}
		}

		public void CloseEntry()
		{
			current?.Dispose();
			current = null;
		}

		public override int Read()
		{
			return current == null ? -1 : current.ReadByte();
		}

		public override int Read(byte[] buffer, int offset, int length)
		{
			if (current == null)
				return -1;
			if (length == 0)
				return 0;
			int n = current.Read(buffer, offset, length);
			return n == 0 ? -1 : n;
		}

		public override void Close()
		{
			CloseEntry();
			archive.Dispose();
		}
	}

	/// <summary>Writes a zip archive entry by entry, as java.util.zip.ZipOutputStream.</summary>
	public class ZipOutputStream : Java.IO.OutputStream
	{
		readonly ZipArchive archive;
		Stream current;

		public ZipOutputStream(Stream output)
		{
			archive = new ZipArchive(output, ZipArchiveMode.Create, false);
		}

		public void PutNextEntry(ZipEntry entry)
		{
			CloseEntry();
			var created = archive.CreateEntry(entry.Name.Replace('\\', '/'));
			current = entry.IsDirectory ? null : created.Open();
		}

		public void CloseEntry()
		{
			current?.Dispose();
			current = null;
		}

		public override void Write(int b)
		{
			EnsureEntry().WriteByte((byte)b);
		}

		public override void Write(byte[] buffer, int offset, int length)
		{
			EnsureEntry().Write(buffer, offset, length);
		}

		public override void Flush()
		{
			current?.Flush();
		}

		public override void Close()
		{
			CloseEntry();
			archive.Dispose();
		}

		Stream EnsureEntry()
		{
			// Writing with no open entry, or after a directory entry, throws
			// InvalidOperationException where Java throws ZipException.
			return current ?? throw new InvalidOperationException("No current zip entry");
		}
	}
}
