// Part of the stand-in for the Android framework (Mono.Android): java.io handing on to System.IO.
using System;
using System.IO;
using System.Linq;

namespace Java.IO
{
	/// <summary>A path name, as java.io.File; every question goes to the file system.</summary>
	public class File : Java.Lang.Object
	{
		readonly string path;

		public File(string pathname)
		{
			path = pathname ?? throw new ArgumentNullException(nameof(pathname));
		}

		/// <summary>
		/// A rooted child replaces the parent here, because Path.Combine drops the parent, whereas
		/// java.io.File joins the two, so ("/a", "/b") gives "/b" rather than "/a/b".
		/// </summary>
		public File(string parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent, child))
		{
		}

		public File(File parent, string child) : this(parent?.Path, child)
		{
		}

		public static string Separator { get { return System.IO.Path.DirectorySeparatorChar.ToString(); } }

		public static char SeparatorChar { get { return System.IO.Path.DirectorySeparatorChar; } }

		public string Path { get { return path; } }

		public string AbsolutePath { get { return System.IO.Path.IsPathRooted(path) ? path : System.IO.Path.Combine(Directory.GetCurrentDirectory(), path); } }

		public File AbsoluteFile { get { return new File(AbsolutePath); } }

		public string CanonicalPath
		{
			get
			{
				// GetFullPath only normalises the text and leaves symbolic links as they are,
				// whereas Java's getCanonicalPath resolves them.
				var full = System.IO.Path.GetFullPath(AbsolutePath);
				return full.Length > 1 ? full.TrimEnd(SeparatorChar) : full;
			}
		}

		public string Name { get { return System.IO.Path.GetFileName(path.TrimEnd(SeparatorChar)); } }

		/// <summary>
		/// A bare name such as "a" gives an empty string here, where Java's getParent gives null.
		/// </summary>
		public string Parent { get { return System.IO.Path.GetDirectoryName(path.TrimEnd(SeparatorChar)); } }

		public File ParentFile { get { var parent = Parent; return string.IsNullOrEmpty(parent) ? null : new File(parent); } }

		public bool IsDirectory { get { return Directory.Exists(path); } }

		public bool IsFile { get { return System.IO.File.Exists(path); } }

		public bool Exists() { return IsFile || IsDirectory; }

		public long Length() { return IsFile ? new FileInfo(path).Length : 0; }

		public string[] List()
		{
			if (!IsDirectory)
				return null;
			return Directory.GetFileSystemEntries(path).Select(System.IO.Path.GetFileName).ToArray();
		}

		public File[] ListFiles()
		{
			if (!IsDirectory)
				return null;
			return Directory.GetFileSystemEntries(path).Select(entry => new File(entry)).ToArray();
		}

		public bool Mkdir()
		{
			if (Exists() || !Directory.Exists(Parent ?? "."))
				return false;
			Directory.CreateDirectory(path);
			return true;
		}

		public bool Mkdirs()
		{
			if (Exists())
				return false;
			// If creation fails, CreateDirectory throws instead of returning false as Java's
			// mkdirs does.
			Directory.CreateDirectory(path);
			return true;
		}

		public bool Delete()
		{
			try
			{
				if (IsFile)
					System.IO.File.Delete(path);
				else if (IsDirectory)
					Directory.Delete(path);
				else
					return false;
				return true;
			}
			catch (IOException)
			{
				// Only IOException becomes false; an UnauthorizedAccessException still propagates,
				// whereas Java's delete returns false for any failure.
				return false;
			}
		}

		public bool CreateNewFile()
		{
			if (Exists())
				return false;
			using (System.IO.File.Create(path))
			{
			}
			return true;
		}

		public override string ToString() { return path; }

		public override bool Equals(object obj) { return obj is File other && other.path == path; }

		public override int GetHashCode() { return path.GetHashCode(); }
	}

	/// <summary>A byte source, as java.io.InputStream: Read gives -1 at the end.</summary>
	public abstract class InputStream : Java.Lang.Object
	{
		public abstract int Read();

		public virtual int Read(byte[] buffer)
		{
			return Read(buffer, 0, buffer.Length);
		}

		public virtual int Read(byte[] buffer, int offset, int length)
		{
			int count = 0;
			while (count < length)
			{
				int b = Read();
				if (b < 0)
					break;
				buffer[offset + count++] = (byte)b;
			}
			return count == 0 && length > 0 ? -1 : count;
		}

		public virtual void Close()
		{
		}
	}

	/// <summary>A byte sink, as java.io.OutputStream.</summary>
	public abstract class OutputStream : Java.Lang.Object
	{
		public abstract void Write(int b);

		public virtual void Write(byte[] buffer)
		{
			Write(buffer, 0, buffer.Length);
		}

		public virtual void Write(byte[] buffer, int offset, int length)
		{
			for (int i = 0; i < length; i++)
				Write(buffer[offset + i]);
		}

		public virtual void Flush()
		{
		}

		public virtual void Close()
		{
		}
	}

	public class FileInputStream : InputStream
	{
		readonly Stream stream;

		public FileInputStream(string name)
		{
			stream = new FileStream(name, FileMode.Open, FileAccess.Read);
		}

		public FileInputStream(File file) : this(file.Path)
		{
		}

		public override int Read() { return stream.ReadByte(); }

		public override int Read(byte[] buffer, int offset, int length)
		{
			if (length == 0)
				return 0;
			int n = stream.Read(buffer, offset, length);
			return n == 0 ? -1 : n;
		}

		public override void Close() { stream.Dispose(); }
	}

	public class FileOutputStream : OutputStream
	{
		readonly Stream stream;

		public FileOutputStream(string name) : this(name, false)
		{
		}

		public FileOutputStream(string name, bool append)
		{
			stream = new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
		}

		public FileOutputStream(File file) : this(file.Path, false)
		{
		}

		public override void Write(int b) { stream.WriteByte((byte)b); }

		public override void Write(byte[] buffer, int offset, int length) { stream.Write(buffer, offset, length); }

		public override void Flush() { stream.Flush(); }

		public override void Close() { stream.Dispose(); }
	}
}

namespace Java.Security
{
	// java.security is imported by the library but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}

namespace Java.Nio
{
	// java.nio is imported by the library but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}

namespace Java.Net
{
	// java.net is imported by the library but none of its types is used.
	internal static class NamespaceMarker
	{
	}
}
