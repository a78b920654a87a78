using System;
using System.IO;
using System.Net;
using System.Threading;
using GalriRo.DataStructures;
using System.Xml.Serialization;

namespace GalriRo.DASServer
{
	/// <summary>
	/// Downloads one named file over HTTP with the device credentials and writes it to the import
	/// folder as "&lt;name&gt;.xml".
	/// </summary>
	public class Downloader : IDownloader
	{
		private Synchronizer _parent;
		private string _externalStoragePath;
		private Settings _settings;
		private readonly int _bufferSize = 1024;
		private readonly string _relativeRequestPath = "/mibelio/";
		/// <summary>
		/// Thirty seconds per request.
		/// </summary>
		private readonly int _timeOut = 30000;

		public Downloader(Settings settings, string externalStoragePath, Synchronizer parent = null)
		{
			_settings = settings;
			_externalStoragePath = externalStoragePath;
			_parent = parent;
		}

		/// <summary>
		/// Returns the local path, or an empty string for a file missing on the server; a
		/// connection error is reported and passed on, as is any other exception.
		/// </summary>
		public string DownloadFile(string fileName)
		{
			try
			{
				CheckImportDirectoryExists();

				// Build the full URI for the request
				Uri requestUri = new Uri(new UriBuilder
				{
					Host = _settings.ServerName,
					Port = _settings.Port,
					Path = _relativeRequestPath
				}.Uri, fileName);
				// File Request
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUri);
				request.Credentials = new NetworkCredential(_settings.DeviceNumber, _settings.Password);
				request.Timeout = _timeOut;
				request.Method = "GET";
				string filePath = Path.Combine(_externalStoragePath, fileName + ".xml");

				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					using (Stream responseStream = response.GetResponseStream())
					{
						// FileMode.Create truncates an existing file, so a new download replaces
						// the one from the previous sync.
						using (var fileStream = new FileStream(filePath, FileMode.Create))
						{
							var totalBytesRead = 0;
							int bytesRead;
							var buffer = new byte[_bufferSize];
							while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
							{
								totalBytesRead += bytesRead;
								fileStream.Write(buffer, 0, bytesRead);
							}
						}
					}
				}
				return filePath;
			}
			catch (WebException webEx)
			{
				if (webEx.Status == WebExceptionStatus.ConnectFailure ||
					webEx.Status == WebExceptionStatus.ProtocolError ||
					webEx.Status == WebExceptionStatus.ProxyNameResolutionFailure ||
					webEx.Status == WebExceptionStatus.Timeout)
				{
					// A 404 is ignored here, so a file missing on the server is skipped without an
					// error event.
					if (!webEx.Message.Contains("404"))
					{
						// Raised as the synchronizer's error event; the import stops with it.
						_parent.FireError("Connection Error");
						throw;
					}
				}

				return string.Empty;
			}
		}

		private void CheckImportDirectoryExists()
		{
			if (!Directory.Exists(_externalStoragePath))
				Directory.CreateDirectory(_externalStoragePath);
		}
	} // End of class Downloader
} // End of namespace GalriRo.DASServer
