using System;
using System.IO;

using Java.IO;
using Java.Util.Zip;

namespace Peltator.Android.Zip
{
    /// <summary>
    /// Class for the unzipping procedure (Or undoing this method, depends how you wanna see it)
    /// </summary>
    public class Unzipping : IPacking
    {
        /// <summary>
        /// an instance to the source and destination of this element
        /// </summary>
        /// <param name="source">Source to unzip</param>
        /// <param name="destination">Destination where the unzipped file will be located</param>
        public Unzipping(string source, string destination)
        {
            this._Source = source;
            this._Destination = destination;
        }

        /// <summary>
        /// Starts the packing procedure
        /// </summary>
		/// <returns>The state of the packing</returns>
        public override SuccessState Start()
        {
            // The source has to be an existing file; anything else returns UndefinedSource before
            // the destination is touched.
            if (!System.IO.File.Exists(this._Source))
                return SuccessState.UndefinedSource;

            BufferedStream bfs = null;


			StreamReader stream = new StreamReader(this._Source);

            ZipInputStream zin = new ZipInputStream(stream.BaseStream);

            // The canonical base path is what each entry's target is compared with, so entry names
            // such as "../x" that resolve outside the destination are skipped.
            string basePath = new Java.IO.File(this._Destination).CanonicalPath;

            ZipEntry ze;
            while ((ze = zin.NextEntry) != null)
            {
                string path = ze.Name;

                Java.IO.File file = new Java.IO.File(Path.Combine(this._Destination, path));

                // Entries that resolve outside the destination folder are skipped without any
                // error being reported.
                if (!IsInsideFolder(file, basePath))
                    continue;

                // Files that already exist are left as they are, and that entry's data is skipped.
                if (!file.Exists())
                {
                    if (ze.IsDirectory)
                        file.Mkdirs();
                    else
                    {
                        byte[] buffer = new byte[IPacking.BUFFER_SIZE];
                        file.ParentFile.Mkdirs(); // the entry's folders, the destination included
						StreamWriter forstream = new StreamWriter(file.AbsolutePath);
                        bfs = new BufferedStream(forstream.BaseStream, IPacking.BUFFER_SIZE);

                        int count;
                        // ZipInputStream.Read returns -1 at the end of the current entry, so the
                        // loop copies just that entry's data.
                        while ((count = zin.Read(buffer, 0, IPacking.BUFFER_SIZE)) != -1)
                        {
                            bfs.Write(buffer, 0, count);
                        }
                        bfs.Flush();
                        bfs.Close();
                    }
                }
            }
            zin.Close();

            return SuccessState.Succeeded;
        }

        /// <summary>
        /// Checks whether a file lies within the given folder
        /// </summary>
        /// <param name="file">The file to check</param>
        /// <param name="basePath">The canonical path of the folder</param>
        /// <returns>True if the file is located inside the folder</returns>
        private static bool IsInsideFolder(Java.IO.File file, string basePath)
        {
            string target = file.CanonicalPath;
            // The separator is appended so that "/data/out" does not match a sibling like
            // "/data/output".
            string prefix = basePath.EndsWith(Java.IO.File.Separator) ? basePath : basePath + Java.IO.File.Separator;
            // The base folder itself counts as inside; ordinal comparison avoids culture-dependent
            // matching.
            return target == basePath || target.StartsWith(prefix, StringComparison.Ordinal);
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
    }
}
