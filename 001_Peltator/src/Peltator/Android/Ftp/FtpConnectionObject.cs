using Peltator.Android.Ftp.FileSystem;

namespace Peltator.Android.Ftp
{
    /// <summary>
    /// State of one FTP session: its file system and its current directory.
    /// </summary>
    internal class FtpConnectionObject
    {
        public FtpConnectionObject(IFileSystem fileSystem)
        {
            FileSystemObject = fileSystem;
            CurrentDirectory = "/";
        }

        /// <summary>
        /// Always starts with '/'; "/" is the root.
        /// </summary>
        public string CurrentDirectory { get; set; }

        public IFileSystem FileSystemObject { get; private set; }
    }
}
