/*
 * Runs Exporter.StartExport against an HttpListener on a free port, or against a port nothing
 * listens on. On success the test reads the single posted XML body, checks its booking, employee,
 * harvest and set records, and expects the device's bookings, harvests and negative-id sets gone
 * from the database. When the connection fails, one WebException reaches ExceptionOccurred,
 * StartExport returns false and the device data stays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using GalriRo.DASServer;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// The export of a synchronisation: the device's bookings and sets go to the server as ExportData.xml and
    /// are cleared locally only after the server took them.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// A device booking with two employees and a harvest, and a device planting on imported
        /// master data.
        /// </summary>
        static void DeviceData()
        {
            // Master data with fixed ids, as an import would store it; the planting below refers
            // to plot 1 and variety 2, whose crop is 3.
            new SQLitePCLParzellenRepository().Save(new List<IBaseEntity> { new Parzelle { Id = 1, Bezeichnung = "A1" } });
            new SQLitePCLSortenRepository().Save(new List<IBaseEntity> { new Sorte { Id = 2, KulturartId = 3, Bezeichnung = "Elsanta" } });
            new SQLitePCLKulturartenRepository().Save(new List<IBaseEntity> { new Kulturart { Id = 3, Bezeichnung = "Erdbeere" } });
            // The planting made on the device is stored with a negative SatzId, the rows the later
            // count of Saetze with SatzId < 0 looks for.
            new SQLitePCLPflanzungenRepository().KomplettPflanzungSpeichern(new KomplettPflanzung(new Satz { ParzelleId = 1, SorteId = 2, GueltigVon = new DateTime(2016, 4, 1), Nummer = "1" }));
            // The booking's set entry refers to SatzId -1, the planting just saved.
            new SQLitePCLKomplettBuchungenRepository().KomplettBuchungSpeichern(new KomplettBuchung
            {
                Buchung = new Buchung { KulturartId = 3, Datum = new DateTime(2016, 5, 3) },
                BuchungMitarbeiter = new List<BuchungMitarbeiter> { new BuchungMitarbeiter { MitarbeiterId = 1, Stunden = 2 }, new BuchungMitarbeiter { MitarbeiterId = 2, Stunden = 1 } },
                BuchungSaetze = new List<BuchungSatz> { new BuchungSatz { SatzId = -1 } },
                BuchungErnte = new BuchungErnte { ErtragProHa = 12.5 }
            });
        }

        static Exporter NewExporter(int port, List<Exception> errors)
        {
            // Both events record into errors, so a test can check that nothing, or exactly one
            // failure, was reported.
            var exporter = new Exporter(new Settings { ServerName = "127.0.0.1", Port = port, DeviceNumber = "7", Password = "geheim" });
            exporter.CantWriteFiles += () => errors.Add(new IOException("Can't write files"));
            exporter.ExceptionOccurred += errors.Add;
            return exporter;
        }

        [Fact]
        public void DeviceBookingsAndSetsAreUploadedAndCleared()
        {
            DataTestDatabase.Create();
            DeviceData();
            var port = LocalPort.Free();
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // GetContext blocks until the exporter's request arrives, so it runs on a task started
            // before StartExport; closing the response answers the request.
            var upload = Task.Run(() =>
            {
                var context = server.GetContext();
                var body = XDocument.Load(context.Request.InputStream);
                context.Response.Close();
                return Tuple.Create(context.Request.Url.AbsolutePath, body);
            });
            var errors = new List<Exception>();

            // StartExport returns its result only after the upload has been answered, so the
            // listener can be stopped right after.
            var exported = NewExporter(port, errors).StartExport();

            server.Stop();
            Assert.Empty(errors);
            Assert.True(exported);
            Assert.StartsWith("/upload/", upload.Result.Item1);
            var xml = upload.Result.Item2.Root;
            // The device booking is exported under its local id -1.
            Assert.Equal("-1", xml.Element("BUCHUNGEN").Element("RECORD").Element("ID").Value);
            Assert.Equal(2, xml.Element("BUCHUNGMITARBEITER").Elements("RECORD").Count());
            Assert.Equal("12.5", xml.Element("ERNTE").Element("RECORD").Element("ERTRAGPROHA").Value);
            // The set's description is built from plot, variety and crop names.
            Assert.Equal("A1 - Elsanta - Erdbeere", xml.Element("SAETZE").Element("RECORD").Element("BEZEICHNUNG").Value);
            // The local rows are gone only because the upload succeeded; the stopped-server test
            // shows they stay otherwise.
            Assert.Equal(0, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Buchungen"));
            Assert.Equal(0, DataTestDatabase.Scalar("SELECT COUNT(*) FROM BuchungErnten"));
            Assert.Equal(0, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Saetze WHERE SatzId < 0"));
        }

        [Fact]
        public void StoppedServerKeepsTheDeviceData()
        {
            DataTestDatabase.Create();
            DeviceData();
            var errors = new List<Exception>();

            // Nothing listens on the free port, so the connection fails.
            var exported = NewExporter(LocalPort.Free(), errors).StartExport();

            Assert.False(exported);
            Assert.IsType<WebException>(Assert.Single(errors));
            Assert.Equal(1, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Buchungen"));
            Assert.Equal(1, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Saetze WHERE SatzId < 0"));
        }
    }
}
