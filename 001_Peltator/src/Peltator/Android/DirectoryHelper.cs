using System;
using System.IO;
using System.Collections.Generic;

using Java.Security;
using Java.IO;
using Android.Content.Res;

namespace Peltator.Android
{
	/// <summary>
	/// Diese Klasse soll die Dateiverwaltung erleichtern.
	/// </summary>
	public static class DirectoryHelper
	{
		/// <summary>
		/// Kopiert eine Datei aus dem Ordner Assest in einen anderen Ordner
		/// </summary>
		/// <returns><c>true</c>, if file from assets  was copied, <c>false</c> otherwise.</returns>
		/// <param name="source">Source.</param>
		/// <param name="dest">Destination.</param>
		/// <param name="asset">Asset.</param>
		public static bool CopyFileFromAssets(string source, string dest, global::Android.Content.Res.AssetManager asset)
		{
			Stream input = asset.Open(source);
			return CopyFileFromAssets (dest, input);
		}

		/// <summary>
		/// Kopiert eine Datei aus dem Ordner Assest in einen anderen Ordner
		/// </summary>
		/// <returns><c>true</c>, if file from assets was copied, <c>false</c> otherwise.</returns>
		/// <param name="source">Source.</param>
		/// <param name="dest">Destination.</param>
		/// <param name="context">Context.</param>
		public static bool CopyFileFromAssets(string source, string dest, global::Android.Content.Context context)
		{
			Stream input = context.Assets.Open(source);
			return CopyFileFromAssets (dest, input);
		}

		/// <summary>
		/// Returns false without touching dest when input is null. Only UnauthorizedAccessException
		/// is rewrapped with the path; other IO exceptions reach the caller.
		/// </summary>
		public static bool CopyFileFromAssets(string dest, Stream input)
		{
			bool success = false;
			if(input == null)
				return success;
			int puffer = 1024;

			try
			{
				// An existing file is removed first because FileMode.CreateNew below throws if
				// dest already exists.
				if (System.IO.File.Exists (dest)) 
				{
					System.IO.File.Delete (dest);
				}

				if (!System.IO.File.Exists (dest)) {
					using (FileStream output = new FileStream (dest, System.IO.FileMode.CreateNew)) {
						int current = 0;
						byte[] buffer = new byte[puffer];
						do {
							// Read returns 0 at end of stream, which ends the loop. Only the bytes
							// actually read are written, so a short last block is not padded to
							// 1024.
							int read = input.Read (buffer, 0, puffer);
							if (read <= 0)
								break;
							output.Write (buffer, 0, read);
							current += puffer;
						} while (true);

						input.Close ();
					}
				}
				success = true;
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new UnauthorizedAccessException(string.Format("Keine Rechte im Verzeichnis: {0}", dest), ex);
			}
			return success;
		}

		/// <summary>
		/// Gets the dirs and files.
		/// </summary>
		/// <returns>The dirs and files.</returns>
		/// <param name="startdir">Startdir.</param>
		public static IEnumerable<string> GetDirsAndFiles (string startdir)
		{
			// Errors come back as a one-element list holding the exception message, so a caller
			// cannot tell a failure from a path.
			try 
			{
				return GetDirsAndFiles (startdir, false);
			} 
			catch (Exception ex) 
			{
				List<string> lstDir = new List<string>();
				lstDir.Add (ex.Message);
				return lstDir;
			}
		}

		/// <summary>
		/// Gets the dirs and files.
		/// </summary>
		/// <returns>The dirs and files.</returns>
		/// <param name="startdir">Startdir.</param>
		/// <param name="rekursiv">If set to <c>true</c> rekursiv.</param>
		public static IEnumerable<string> GetDirsAndFiles (string startdir, bool rekursiv)
		{
			try 
			{
				if(rekursiv)
				{
					// The recursive form lists the files of startdir and all its subdirectories,
					// then the directories themselves, including startdir.
					return GetFiles(startdir, true, true);
				}
				else
				{
					List<string> lstDir = new List<string>();
					lstDir.AddRange(GetDirectories(startdir));
					lstDir.AddRange(GetFiles(startdir));
					return lstDir;
				}
			} 
			catch (Exception ex) 
			{
				List<string> lst = new List<string>();
				lst.Add (ex.Message);
				return lst;
			}
		}

		/// <summary>
		/// Gets the directories.
		/// </summary>
		/// <returns>The directories.</returns>
		/// <param name="startdir">Startdir.</param>
		public static IEnumerable<string> GetDirectories (string startdir)
		{
			try
			{
				return GetDirectories (startdir, false);
			}
			catch(Exception ex)
			{
				List<string> lstDir = new List<string>();
				lstDir.Add (ex.Message);
				return lstDir;
			}
		}

		/// <summary>
		/// Gets the directories.
		/// </summary>
		/// <returns>The directories.</returns>
		/// <param name="startdir">Startdir.</param>
		/// <param name="rekursiv">If set to <c>true</c> rekursiv.</param>
		public static IEnumerable<string> GetDirectories (string startdir, bool rekursiv)
		{
			try 
			{
				List<string> result = new List<string>();

				// The .NET and Java listings are merged so that an entry reported by either is
				// kept. Duplicates are dropped by exact string comparison.
				foreach(string dir in System.IO.Directory.GetDirectories(startdir))
				{
					if(!result.Contains(dir))
						result.Add (dir);
				}

				Java.IO.File root = new Java.IO.File(startdir);
				Java.IO.File[] rootdirs = root.ListFiles();

				// ListFiles returns null when the path is not a readable directory.
				if(rootdirs != null)
				{
					foreach(Java.IO.File dir in rootdirs)
					{
						if(dir.IsDirectory && !result.Contains (dir.AbsolutePath))
							result.Add (dir.AbsolutePath);
					}
				}

				if(rekursiv)
				{
					// Subresults are gathered in tmp because result cannot be changed while it is
					// being enumerated. A failing subdirectory adds its error message as an entry.
					List<string> tmp = new List<string>();
					foreach(string dir in result)
					{
						tmp.AddRange(GetDirectories(dir, true));
					}
					result.AddRange(tmp);
				}

				return result;
			}
			catch(Exception ex)
			{
				List<string> lstDir = new List<string>();
				lstDir.Add (ex.Message);
				return lstDir;
			}
		}

		/// <summary>
		/// Gets the files.
		/// </summary>
		/// <returns>The files.</returns>
		/// <param name="startdir">Startdir.</param>
		public static IEnumerable<string> GetFiles (string startdir)
		{
			try
			{
				return GetFiles (startdir, false);
			}
			catch(Exception ex)
			{
				List<string> lstDir = new List<string>();
				lstDir.Add (ex.Message);
				return lstDir;
			}
		}

		/// <summary>
		/// Gets the files.
		/// </summary>
		/// <returns>The files.</returns>
		/// <param name="startdir">Startdir.</param>
		/// <param name="rekursiv">If set to <c>true</c> rekursiv.</param>
		public static IEnumerable<string> GetFiles (string startdir, bool rekursiv)
		{
			try
			{
				return GetFiles (startdir, rekursiv, false);
			}
			catch(Exception ex)
			{
				List<string> lstDir = new List<string>();
				lstDir.Add (ex.Message);
				return lstDir;
			}
		}

		/// <summary>
		/// Gets the files.
		/// </summary>
		/// <returns>The files.</returns>
		/// <param name="startdir">Startdir.</param>
		/// <param name="rekursiv">If set to <c>true</c> rekursiv.</param>
		static IEnumerable<string> GetFiles (string startdir, bool rekursiv, bool alsoDirs)
		{
			// startdir is always scanned first. Exceptions are not caught here, so the public
			// overloads turn them into message entries.
			List<string> lstDir = new List<string>(new []{startdir});
			if(rekursiv)
			{
				lstDir.AddRange(GetDirectories(startdir, true));
			}

			List<string> result = new List<string>();
			foreach(string dir in lstDir)
			{
				foreach(string file in System.IO.Directory.GetFiles(dir))
				{
					if(!result.Contains(file))
					   result.Add (file);
				}

				Java.IO.File root = new Java.IO.File(dir);
				Java.IO.File[] rootfiles = root.ListFiles();

				if(rootfiles != null)
				{
					foreach(Java.IO.File dirf in rootfiles)
					{
						if(dirf.IsFile && !result.Contains (dirf.AbsolutePath))
							result.Add (dirf.AbsolutePath);
					}
				}
			}

			if(alsoDirs)
			{
				result.AddRange(lstDir);
			}

			return result;
		}
	}
}
