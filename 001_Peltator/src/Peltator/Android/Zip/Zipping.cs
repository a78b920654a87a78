using System;
using System.IO;
using Java.IO;
using Java.Util.Zip;

namespace Peltator.Android.Zip
{
    /// <summary>
    /// Class for the zipping procedure
    /// </summary>
    public class Zipping : IPacking
    {
        /// <summary>
        /// sets the source and destination of this element
        /// </summary>
        /// <param name="source">Source to zip</param>
        /// <param name="destination">Destination where the zipped file will be put</param>
        public Zipping(string source, string destination)
        {
            this._Source = source;
            this._Destination = destination;
        }

        /// <summary>
        /// Starts the packing procedure
        /// </summary>
        public override SuccessState Start()
        {
            // Only an existing directory can be zipped; a single file path is rejected the same
            // way as a missing one.
            if (!System.IO.Directory.Exists(this._Source))
                return SuccessState.UndefinedSource;

            ZipOutputStream zout = null;

            Stream stream = null;

            // Opening the destination creates or overwrites that file before any entry is written.
            stream = new StreamWriter(this._Destination).BaseStream;

            zout = new ZipOutputStream(stream);
            // The empty path makes the source folder's own name the top-level entry prefix in the
            // archive.
            this.AddFolderToZip("", this._Source, zout);
            // The stream must be closed to write the zip central directory; without it the archive
            // cannot be read.
            zout.Flush();
            zout.Close();
            
            return SuccessState.Succeeded;
        }

        /// <summary>
        /// The method to start the packing procedure asynchronous
        /// </summary>
        /// <param name="callback">The callback function</param>
        public override void StartAsync(SuccessCallback callback)
        {
            throw new System.NotSupportedException("Method is not implemented" +
                "\r\n" +
                "TODO is still added");
        }

        #region Adding Methods

        /// <summary>
        /// Adds a file to the zipping procedure
        /// </summary>
        /// <param name="path">Path how the file should be packed</param>
        /// <param name="srcFile">Source file</param>
        /// <param name="zip">ZipOutputStream on which we zip our files</param>
        /// <param name="flag">If it's an empty file or folder</param>
        private void AddFileToZip(string path, string srcFile, ZipOutputStream zip, bool flag)
        {
            Java.IO.File folder = new Java.IO.File(srcFile); 
            
            // With flag set, an entry ending in the separator is written, so an empty folder
            // survives as a directory entry.
            if (flag)
                zip.PutNextEntry(new ZipEntry(Path.Combine(path, folder.Name) + Path.DirectorySeparatorChar));
			else
            {
                if (folder.IsDirectory)
                {
                    this.AddFolderToZip(path, srcFile, zip);
                }
                else
                {
                    byte[] buf = new byte[IPacking.BUFFER_SIZE];
                    int len;
                    Java.IO.FileInputStream file = new Java.IO.FileInputStream(srcFile);
                    // The entry name is the archive path plus the file name, not the path on the
                    // device.
                    zip.PutNextEntry(new ZipEntry(Path.Combine(path, folder.Name)));

                    // Read returns -1 at end of file, so the loop stops on any value that is not
                    // positive.
                    while ((len = file.Read(buf)) > 0)
                    {
                        zip.Write(buf, 0, len);
                    }
                    file.Close();
                }
            }
        }


        /// <summary>
        /// Add a folder to zips
        /// </summary>
        /// <param name="path">Path how the file should be packed</param>
        /// <param name="srcFolder">The folder to zip</param>
        /// <param name="zip">ZipOutputStream on which we zip our files</param>
        private void AddFolderToZip(string path, string srcFolder, ZipOutputStream zip)
        {
            Java.IO.File folder = new Java.IO.File(srcFolder);

			

			// An empty folder is handed back to AddFileToZip with the flag set so it still appears
			// in the archive.
			if (folder.List().Length == 0) // Check if it is an empty folder
				this.AddFileToZip(path, srcFolder, zip, true);
			else
			{
				foreach (string fileName in folder.List())
				{
                    // At the top level the folder name alone starts the path; deeper down it is
                    // appended to the path already built.
                    if (string.IsNullOrEmpty(path))
						this.AddFileToZip(folder.Name, Path.Combine(srcFolder, fileName), zip, false);
					else
                        this.AddFileToZip(Path.Combine(path, folder.Name), Path.Combine(srcFolder, fileName), zip, false);

				}
			}


        }
        #endregion

    }
}
