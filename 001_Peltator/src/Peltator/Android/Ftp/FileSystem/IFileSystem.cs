using System;


namespace Peltator.Android.Ftp.FileSystem
{
    /// <summary>
    /// Paths always start with '/' and are given relative to the file system root.
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        ///  Opens the file for reading/writing
        /// </summary>
        /// <param name="sPath">Path retrieved from user (always starts with '/')</param>
        /// <returns>Returns a IFile instance on success, otherwise null</returns>
        IFile OpenFile(string sPath, bool fWrite);

        /// <summary>
        ///  Gets the information about a file
        /// </summary>
        /// <param name="sPath">Path retrieved from user (always starts with '/')</param>
        /// <returns>Returns a IFileInfo instance</returns>
        IFileInfo GetFileInfo( string sPath );

        string[] GetFiles( string sPath );
        string[] GetFiles( string sPath, string sWildcard );
        string[] GetDirectories( string sPath );
        string[] GetDirectories( string sPath, string sWildcard );

        bool DirectoryExists( string sPath );
        bool FileExists( string sPath );

        bool CreateDirectory( string sPath );

        bool Move( string sOldPath, string sNewPath );
        bool Delete( string sPath );
    }

    /// <summary>
    /// Read and Write take a byte count and return an int count.
    /// </summary>
    public interface IFile
    {
        int Read(byte[] abData, int nDataSize);

        int Write(byte[] abData, int nDataSize);

        void Close();
    }

    public interface IFileInfo
    {
        DateTime GetModifiedTime();

        long GetSize();

        string GetAttributeString();

        Boolean IsDirectory();
    }

    public interface IFileSystemClassFactory
    {
        /// <summary>
        /// A file system is created for each user and password pair.
        /// </summary>
        IFileSystem Create( string sUser, string sPassword );
    }
}
