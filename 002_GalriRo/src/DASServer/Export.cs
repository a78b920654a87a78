/*
 * Collects the bookings made on the device and their linked records into one ExportData object,
 * then serializes it to ExportData.xml in an Export folder on external storage. It posts that file
 * to the configured server over HTTP and, after a successful upload, empties the booking tables in
 * the local SQLite database. StartExport runs these steps in that fixed order through Start, which
 * checks the cancel flag between steps and passes failures to the CantWriteFiles and
 * ExceptionOccurred events. The three EventArgs classes only carry progress, error and finish data
 * through read-only properties.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using GalriRo.XML.ExportFormat;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GalriRo.DASServer
{
    /// <summary>
    /// Progress snapshot holding the current step and the total number of steps, both fixed at
    /// construction.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int _currentProcess;
        private int _maxProcessesAmount;

        public int CurrentProcess { get { return _currentProcess; } }
        public int MaxProcessesAmount { get { return _maxProcessesAmount; } }

        internal ProgressEventArgs(int currentProcess, int maxProcessesAmount)
        {
            _maxProcessesAmount = maxProcessesAmount;
            _currentProcess = currentProcess;
        }
    }

    /// <summary>
    /// Error details; only InnerException and ErrorMessage can be read from outside, while the step
    /// number and cancel flag stay private.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        private int _currentProcess;
        private Exception _innerException;
        private string _errorMessage;
        private bool _cancelReason;

        public Exception InnerException { get { return _innerException; } }
        public string ErrorMessage { get { return _errorMessage; } }

        internal ErrorEventArgs(int currentProcess, Exception innerException, string errorMessage, bool cancelReason)
        {
            _currentProcess = currentProcess;
            _innerException = innerException;
            _errorMessage = errorMessage;
            _cancelReason = cancelReason;
        }
    }

    /// <summary>
    /// Outcome of a run: a message and whether the run succeeded.
    /// </summary>
    public class FinishEventArgs : EventArgs
    {
        private string _message;
        private bool _success;

        public string Message { get { return _message; } }
        public bool Success { get { return _success; } }

        internal FinishEventArgs(string message, bool success)
        {
            _success = success;
            _message = message;
        }
    }


    public class Exporter
    {
        private string _exportDirectory;
        /// <summary>
        /// Set by Cancel and read only between the steps of Start, so a write or upload that is
        /// already running is not interrupted.
        /// </summary>
        private bool _canceled;
        private bool _deleteFilesAfterExport;
        private Settings _settings;

        public event Action CantWriteFiles;
        public event Action<Exception> ExceptionOccurred;

        /// <summary>
        /// The repositories below are created per Exporter and are only read in WriteDataFiles; the
        /// deletes after an upload go straight through SQL in DeleteExportedDataFromDB.
        /// </summary>
        IBookingsRepository _bookingsRepository = new SQLitePCLBuchungenRepository();

        IBookingsFertilizersRepository _bookingsFertilizersRepository = new SQLiteBookingsFertilizersRepository();

        IBookingsProtectorsRepository _bookingsProtectorsRepository = new SQLiteBookingsProtectorsRepository();

        IBookingsIndicatorsRepository _bookingsIndicatorsRepository = new SQLiteBookingsIndicatorsRepository();

        IBookingsMachinesRepository _bookingsMachinesRepository = new SQLiteBookingsMachinesRepository();

        IBuchungMitarbeiterRepository _bookingsEmployeesRepository = new SQLiteBookingsEmployeesRepository();

        IBookingsHarvestsRepository _bookingsHarvestsRepository = new SQLitePCLBuchungErnteRepository();

        IBookingsSetsRepository _bookingsSetsRepository = new SQLiteBookingsSetsRepository();

        ISetsRepository _setsRepository = new SQLiteSetsRepository();

        IPlantingsMachinesRepository _pflanzungMaschinenRepository = new SQLitePCLPflanzungMaschinenRepository();

        IPlantingsEmployeesRepository _pflanzungMitarbeiterRepository = new SQLitePCLPflanzungMitarbeiterRepository();

        IBookingsGroundActionsRepository _buchungBodenmassnahmen = new SQLitePCLBuchungBodenmassnahmeRepository();

        /// <summary>
        /// The export folder sits under the external storage root from GlobalSettings, and Start
        /// wipes and recreates it on each run.
        /// </summary>
        internal Exporter(Settings settings)
        {
            _settings = settings;
            _exportDirectory = Path.Combine(GlobalSettings.Instance.ExternalStorage, "Export");
        }

        public bool StartExport()
        {
            return Start();
        }

        internal void Cancel()
        {
            _canceled = true;
        }

        /// <summary>
        /// Returns true only when the file was written, uploaded and the delete step was reached.
        /// Any exception thrown by the steps is passed to ExceptionOccurred and yields false.
        /// </summary>
        bool Start()
        {
            try
            {
                if (_canceled)
                    return false;

                // Removing the old folder first means no file left from an earlier run can be
                // uploaded.
                if (Directory.Exists(_exportDirectory))
                    Directory.Delete(_exportDirectory, true);

                Directory.CreateDirectory(_exportDirectory);

                if (_canceled)
                    return false;

                // The device number is used as the User value in the exported data and, in
                // SendToServer, as the login name.
                string deviceNumber = _settings.DeviceNumber;

                if (!WriteDataFiles(deviceNumber))
                {
                    CantWriteFiles();
                    return false;
                }

                if (_canceled)
                    return false;

                // This path must match the name Write derives from the type name, which for an
                // ExportData object is ExportData.xml.
                if (!SendToServer(Path.Combine(_exportDirectory, "ExportData.xml"), _settings))
                    return false;

                // Local rows are removed only after the server has answered without error, so a
                // failed upload leaves the data in place for the next attempt.
                DeleteExportedDataFromDB();

                return true;
            }
            catch (Exception ex)
            {
                ExceptionOccurred(ex);
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the folder is removed
                // whenever the flag is set.
                if (Directory.Exists(_exportDirectory) && _deleteFilesAfterExport)
                    Directory.Delete(_exportDirectory, true);
            }
        }


        #region ~~~ Schreibe Exportdateien im "lose" Format ~~~
        // Die Methode WRITEDATAFILES schreibt alle für den Export nötigen Dateien in den Pfad 
        // des Ausgabeverzeichnisses. Wie üblich wird der boolsche Rückgabewert verwendet um
        // feststellen zu können, ob alle Dateien erfolgreich geschreiben wurden (True) oder im
        // Fehlerfall (False)

        private bool WriteDataFiles(string user)
        {
            // Bookings created on the device are the root, and each linked list below receives
            // only rows whose booking id belongs to one of them.
            ExportData data = new ExportData();

            data.WorkStation = "Mobil";
            // DateTime.ToString without a format uses the current culture, so the layout of the
            // time stamp depends on the device settings.
            data.TimeStamp = DateTime.UtcNow.ToString();
            data.User = user;
            // Takes the file version attribute of the running assembly as the export version.
            data.Version = (Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true).FirstOrDefault() as AssemblyFileVersionAttribute).Version;

            // The linked lists are created here so they are not null when AddRange runs and when
            // the object is serialized.
            data.BookingsFertilizers = new List<BuchungDuengemittel>();
            data.BookingsIndicators = new List<BuchungBenutzerindikation>();
            data.BookingsProtectors = new List<BuchungPflanzenschutzmittel>();
            data.BookingsEmployees = new List<BuchungMitarbeiter>();
            data.BookingsMachines = new List<BuchungMaschine>();
            data.BookingsSets = new List<BuchungSatz>();
            data.BookingsHarvests = new List<BuchungErnte>();

            data.Bookings = _bookingsRepository.GetAllCreatedOnMobileDevice();

            foreach (var booking in data.Bookings)
            {
                var bookingFertilizers = _bookingsFertilizersRepository.GetAllByBookingId(booking.Id);
                data.BookingsFertilizers.AddRange(bookingFertilizers);

                // Indicators, employees, machines and sets are read as whole tables and filtered
                // in memory for each booking, while fertilizers, protectors and harvests are
                // queried by booking id.
                var bookingIndicators = _bookingsIndicatorsRepository.GetAll().Where((bookingIndicator) => bookingIndicator.BuchungId == booking.Id);
                data.BookingsIndicators.AddRange(bookingIndicators);

                var bookingProtectors = _bookingsProtectorsRepository.GetBookingProtectorsByBookingId(booking.Id);
                data.BookingsProtectors.AddRange(bookingProtectors);

                var bookingsEmployees = _bookingsEmployeesRepository.AlleBuchungMitarbeiterHolen().Where((bookingEmployee) => bookingEmployee.BuchungId == booking.Id);
                data.BookingsEmployees.AddRange(bookingsEmployees);

                var bookingsMachines = _bookingsMachinesRepository.GetAll().Where((bookingMachine) => bookingMachine.BuchungId == booking.Id);
                data.BookingsMachines.AddRange(bookingsMachines);

                var bookingsHarvests = _bookingsHarvestsRepository.GetAllByBookingId(booking.Id);
                data.BookingsHarvests.AddRange(bookingsHarvests);

                var bookingsSets = _bookingsSetsRepository.GetAll().Where((bookingSet) => bookingSet.BuchungId == booking.Id);
                data.BookingsSets.AddRange(bookingsSets);

                // The ground action values are copied onto the booking itself, so width and depth
                // travel inside the Bookings list rather than in a list of their own.
                var bookingGroundAction = _buchungBodenmassnahmen.GetByBookingId(booking.Id);
                booking.Arbeitsbreite = bookingGroundAction.Arbeitsbreite;
                booking.Arbeitstiefe = bookingGroundAction.Arbeitstiefe;
            }

            // Sets are limited to those created on the device, whereas planting machines and
            // planting employees are exported in full.
            data.Sets = _setsRepository.GetAllCreatedOnMobileDevice();
            data.PlantingsMachines = _pflanzungMaschinenRepository.GetAll().ToList();
            data.PlantingsEmployees = _pflanzungMitarbeiterRepository.GetAll().ToList();

            // A false result here makes Start raise CantWriteFiles.
            return Write(data, _exportDirectory);
        }

        // Die Methode WRITE schreibt das übergebene Objekt OBJ als XML-Datei in das Verzeichnis mit der Pfadangabe PATH.
        // Der Name der Datei ergibt sich aus dem Klassennamen des Objektes, so dass die Erstellung der Datei die polymorphe
        // Methode nutzt, um verschiedene Objekte serialisieren zu können. Im Fehlerfall wird der Rückgabewert 'False'
        // gesetzt, ansonsten ist das Rückgabeargument immer auf 'True' positioniert.
        private bool Write(Object obj, string path)
        {
            bool returnValue = default(bool);
            XmlWriter xmlTextWriter = default(XmlWriter);
            try
            {
                // The runtime type, not the declared Object parameter, decides both the serializer
                // and the file name; for example, an ExportData object ends up in ExportData.xml
                // inside path.
                System.Type objectType = obj.GetType();

                path = Path.Combine(path, string.Format("{0}.xml", objectType.Name));

                XmlSerializer xmlSerializer = new XmlSerializer(objectType);

                // XmlWriter.Create replaces any existing file of that name; indentation only
                // affects readability.
                xmlTextWriter = XmlWriter.Create(path, new System.Xml.XmlWriterSettings()
                {
                    Indent = true
                });

                xmlSerializer.Serialize(xmlTextWriter, obj);

                returnValue = true;
            }
            catch (System.Exception)
            {
                // Errors stop here and are reported only through the false result.
                returnValue = false;
            }
            finally
            {
                // Closing in finally flushes the writer and releases the file handle even when
                // serialization throws.
                if (xmlTextWriter != null)
                    xmlTextWriter.Close();
            }
            return returnValue;
        }
        #endregion
        // Ende Prozedur WRITE

        #region ~~~ Kommunikation ~~~
        // Der SENDTOSERVER speichert die UploadDatei PATHFILE auf den Server, indem
        // eine POST-Anfrage erstellt wird und den PATHFILE in den RequestStream schreibt.
        private bool SendToServer(string pathFile, Settings settings)
        {
            // UriBuilder defaults to http, and the server-side file name is built from local time
            // as day, month, four-digit year, hour and minute joined by underscores, so two
            // uploads in the same minute get the same name.
            UriBuilder builder = new UriBuilder();
            builder.Host = settings.ServerName;
            builder.Port = settings.Port;
            builder.Path = "/upload/" + DateTime.Now.ToString("dd_MM_yyyy_HH_mm") + ".xml";

            // Erstelle die Byte-Reihenfolge des XML-Pakets
            Byte[] postArray = File.ReadAllBytes(pathFile);

            // File.ReadAllBytes runs before this try, so a read error is not caught here but by
            // the catch in Start, which also reports it through ExceptionOccurred.
            bool returnValue = false;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader responseStream = null;
            try
            {
                request = WebRequest.Create(builder.Uri) as HttpWebRequest;

                // The device number and password from the settings answer the server's
                // authentication challenge.
                request.Credentials = new NetworkCredential(settings.DeviceNumber, settings.Password);

                // Erstelle die Verbindung über HTTP
                request.Method = "POST";
                request.Accept = "*/*";
                // A 5000 ms limit applies to the request; redirects are not followed and the
                // connection is not kept alive.
                request.Timeout = 5000;
                request.KeepAlive = false;
                request.AllowAutoRedirect = false;
                request.AllowWriteStreamBuffering = true;
                request.ContentType = "binary/octet-stream";
                // The length is known up front from the byte array, so the whole file goes out as
                // one body.
                request.ContentLength = postArray.Length;

                // Schreibe den Stream in den HTTP-Post-Request
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(postArray, 0, postArray.Length);
                requestStream.Close();

                // Frage den Server nach einer Antwort ab. Wenn der Server die Datei nicht erfolgreich annehmen 
                // kann (etwa aufgrund falscher Nutzerdaten oder fehlender Serververzeichnisse), wird hier
                // eine Exception ausgelöst.
                response = request.GetResponse() as HttpWebResponse;

                // Öffne den ResponseStream und lese das Ergebnis, um eine Prozessorblockade zu verhindern.
                responseStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                // The body is read to the end so the exchange can complete before the response is
                // closed; its content is not used.
                responseStream.ReadToEnd();

                returnValue = true;
            }
            catch (System.Exception ex)
            {
                string err = ex.Message;

                // The exception is reported through ExceptionOccurred and the method returns
                // false, so Start stops before any delete.
                ExceptionOccurred(ex);
            }
            finally
            {
                // ensure that the request, the underlying connection and the response streams are released/closed
                if ((request != null))
                {
                    // Aborting the request releases the underlying connection; the response and
                    // reader are closed afterwards.
                    request.Abort();
                    request = null;
                }
                if ((response != null))
                {
                    response.Close();
                    response = null;
                }
                if ((responseStream != null))
                {
                    responseStream.Close();
                    responseStream = null;
                }
            }
            return returnValue;
        }
        #endregion
        // Ende Prozedur SENDTOSERVER

        #region ~~~ Aufräumen ~~~

        // Entfernt alle Datensätze, die mit den Buchungen des letzten Exports/Importvorgangs 
        // in Beziehung stehen.
        private bool DeleteExportedDataFromDB()
        {
            // Opens its own connection to the database file from GlobalSettings with
            // synchronous=off, so SQLite does not wait for disk syncs during the deletes.
            using (SqliteConnection connection = new SqliteConnection($"Data Source={GlobalSettings.Instance.DatabasePath};synchronous=off"))
            {
                try
                {
                    connection.Open();

                    // All deletes share this transaction, so they are committed together or rolled
                    // back together.
                    var transaction = connection.BeginTransaction();

                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;

                        // Each listed table is emptied completely; rows are not filtered by the
                        // exported booking ids.
                        var tableNames = new[] {
                            "BuchungDuengemittel",
                            "BuchungMaschinen",
                            "BuchungMitarbeiter",
                            "BuchungBenutzerindikationen",
                            "BuchungSaetze",
                            "Buchungen",
                            "PflanzungMitarbeiter",
                            "PflanzungMaschinen",
                            "BuchungPflanzenschutzmittel",
                            "BuchungBodenmassnahmen",
                            "BuchungErnten"
                        };



                        try
                        {
                            foreach (var tableName in tableNames)
                            {
                                command.CommandText = string.Format("DELETE FROM {0}", tableName);
                                command.ExecuteNonQuery();
                            }

                            // In Saetze, only rows with a negative SatzId are removed and all
                            // other sets stay.
                            command.CommandText = "DELETE FROM Saetze WHERE SatzId < 0";
                            command.ExecuteNonQuery();

                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            // Undoes every delete of this run, so the tables keep their rows
                            // together.
                            transaction.Rollback();

                        }
                    }

                    return true;
                }
                catch (Exception)
                {
                    // Reached when an error escapes the inner block, such as a failure to open the
                    // connection.
                    return false;
                }
                finally
                {
                    if (null != connection && connection.State != ConnectionState.Closed)
                        connection.Close();
                }
            }
        }
        #endregion
        // Ende Prozedur DELETEEXPORTEDDATAFROMDB
    }

}
