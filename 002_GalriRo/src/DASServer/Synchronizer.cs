/*
 * Runs one server synchronization after the constructor has loaded the settings and wired the
 * exporter and importer events. Start runs Synchronize on a new thread or on the caller's, and it
 * checks the server, exports, pauses a second and imports, stopping at the first failing step.
 * Each step reports its own failure through FireError, so Synchronize just returns, and Finished
 * fires only after a full run. In asynchronous mode the re-raised progress and error events arrive
 * on the worker thread.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.DASServer
{
	public class Synchronizer
	{
		// Define events to fire
		public event EventHandler<ErrorEventArgs> ErrorOccurred;
		public event EventHandler<FinishEventArgs> Finished;
		public event EventHandler<ProgressEventArgs> Progress;
		private readonly int _delay = 1000;
		private int _amountProcessSteps;
		private int _currentProcess;
		private Exporter _exporter;
		private ImportManager _importer;
		private Settings _settings = new Settings();
		private ISettingsRepository _settingsRepository =
			new SQLiteSettingsRepository();
		private Thread _thread;

		public Synchronizer()
		{
			_settings = _settingsRepository.Get();
			_exporter = new Exporter(_settings);
			_exporter.CantWriteFiles += () =>
			{
				FireError("Can't write files");
			};
			_exporter.ExceptionOccurred += ex =>
			{
				FireError(this, ex, null);
			};

			_importer = new ImportManager(_settings, this);
			_importer.ImportFilesAmountDetermined += importFilesAmount =>
			{
				// Each import file is one step, plus one for the export, so 23 files give 24.
				_amountProcessSteps = importFilesAmount + 1; // 1 for the export import
			};
			_importer.ImportSucceeded += () =>
			{
				FireProgress();
			};
		}

		public void Cancel()
		{
			_exporter.Cancel();
			_importer.Cancel();

			// Polls every 300 ms until the worker leaves the Running state, then aborts it.
			while (_thread.ThreadState == ThreadState.Running)
				Thread.Sleep(300);
			_thread.Abort();
		}

		public void Start()
		{
			Start(Mode.Asynchron);
		}

		public void Start(Mode mode)
		{
			if (mode == Mode.Asynchron)
			{
				_thread = new Thread(Synchronize);
				_thread.Start();
			}
			else
			{
				Synchronize();
			}
		}

		internal void FireError(string message)
		{
			FireError(this, null, message);
		}

		internal void FireError(object sender, Exception exception, string message)
		{
			if (ErrorOccurred == null) return;
			ErrorOccurred(sender, new ErrorEventArgs(_currentProcess, exception, message, true));
		}

		internal void FireProgress()
		{
			if (Progress == null) return;
			// The counter advances only while a Progress handler is attached; its value also tags
			// each error with the step it occurred in.
			_currentProcess += 1;
			Progress(this, new ProgressEventArgs(_currentProcess, _amountProcessSteps));
		}

		private void Synchronize()
		{
			if (_settings == null)
			{
				FireError("No Server Settings available");
				return;
			}

			// Now start the process, first check the server
			if (!IsServerReachable())
				return;

			// First start to export all data
			if (!_exporter.StartExport())
				return;

			// Wait a second to: export -> import
			Thread.Sleep(_delay);

			// Now the import receives data
			if (!_importer.StartImport())
				return;

			if (Finished == null) return;
			Finished(this, new FinishEventArgs(
				Path.Combine(GlobalSettings.Instance.ExternalStorage, "Chronik.txt"), true));
		}

		private bool IsServerReachable()
		{
			WebResponse webResponse = null;
			try
			{
				var webRequest = WebRequest.Create(new UriBuilder
				{ Host = _settings.ServerName, Port = _settings.Port, Path = "Mibelio/" }.Uri) as HttpWebRequest;
				webRequest.Credentials = new NetworkCredential(_settings.DeviceNumber, _settings.Password);
				webRequest.KeepAlive = false;
				// Five seconds here against the downloader's thirty, since this request only
				// checks reachability and login.
				webRequest.Timeout = 5000;
				webResponse = webRequest.GetResponse();
				webResponse.Close();
				return true;
			}
			catch (WebException webEx)
			{
				switch (webEx.Status)
				{
					case WebExceptionStatus.ConnectFailure:
					case WebExceptionStatus.Timeout:
						FireError("Fehler mit Port oder Addresse");
						return false;
					case WebExceptionStatus.ProtocolError:
						// A 404 still means the server answered with the given login, so it counts
						// as reachable; any other protocol error is treated as a login failure.
						if (webEx.Message.Contains("404"))
							return true;
						FireError("Fehler mit Loginnamen oder Passwort");
						return false;
					case WebExceptionStatus.ProxyNameResolutionFailure:
						FireError("Fehler mit DNS");
						return false;
					default:
						FireError("Unbekannter Fehler");
						return false;
				}
			}
			catch (Exception)
			{
				FireError("Unbekannter Fehler");
				return false;
			}
			finally
			{
				webResponse?.Close();
			}
		}
	} // End of class Synchronizer
} // End of namespace GalriRo.DASServer
