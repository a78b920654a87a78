using System;

namespace GalriRo.DASServer
{
	/// <summary>
	/// Error callback delegate.
	/// </summary>
	public delegate Status ErrorCallback(int aktProc, Exception innerEx, string errorMsg);

	/// <summary>
	/// Finished callback delegate.
	/// </summary>
	public delegate bool FinishedCallback(string msg);

	/// <summary>
	/// Interrupt delegate.
	/// </summary>
	public delegate int InterruptDelegate(Status state);

	/// <summary>
	/// Progress callback delegate.
	/// </summary>
	public delegate void ProgressCallback(int aktProc, int maxProc);

	/// <summary>
	/// Downloader interface.
	/// </summary>
	public interface IDownloader
    {
        /// <summary>
        /// Downloads the file specified by fileName.
        /// </summary>
        /// <returns>The file.</returns>
        /// <param name="fileName">File name.</param>
        string DownloadFile(String fileName);
    }

    /// <summary>
    /// Importer interface.
    /// </summary>
    public interface IImporter
    {
		/// <summary>
		/// Import this instance.
		/// </summary>
		void Import();
	}
}
