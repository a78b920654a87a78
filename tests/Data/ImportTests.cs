/*
 * Runs SpecialImporter, the SQLite repositories and ImportManager against a fresh test database.
 * Each test calls DataTestDatabase.Create first, writes an import file through LocalFile, runs one
 * importer per table, then reads the rows back through the repository or a COUNT query. The
 * ImportManager tests use a loopback port with no listener, or a blocked import folder, and check
 * two things: StartImport returns false, and the failure reaches the Synchronizer's ErrorOccurred
 * event. The repository tests cover how Save replaces a table's rows, how a failing Save leaves
 * stored rows in place, and Saves followed by Commit on a permanent connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalriRo.DASServer;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using GalriRo.XML.SerialFormat;
using Xunit;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// Import files in the DAS server's format (root Dashttpserver, one RECORD per row) read by the
    /// importer into their tables, as ImportManager joins them.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// Hands the importer a file that is already on disk, as the Downloader would after a GET.
        /// </summary>
        class LocalFile : IDownloader
        {
            /// <summary>
            /// Full path of the written file. DownloadFile returns it whatever name it is asked
            /// for, so every download the importer makes reads this one file.
            /// </summary>
            readonly string _path;

            /// <summary>
            /// The XML is written at construction, so the file exists before Import runs. A second
            /// LocalFile in the same folder overwrites import.xml, so each Import must finish
            /// before the next LocalFile is built.
            /// </summary>
            internal LocalFile(string folder, string xml)
            {
                _path = Path.Combine(folder, "import.xml");
                File.WriteAllText(_path, xml);
            }

            public string DownloadFile(string fileName)
            {
                return _path;
            }
        }

        /// <summary>
        /// Three rows: booking 5 appears with MITARBEITERID 1 and 2, and booking 6 with
        /// MITARBEITERID 1. STUNDEN of the first row has a fraction, and the test expects it back
        /// as 2.5f.
        /// </summary>
        const string Employees = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Dashttpserver VERSION=""1"" ZEITPUNKT=""03.05.2016"" ARBEITSPLATZ=""Server"" BENUTZER=""7"">
  <RECORD><BUCHUNGID>5</BUCHUNGID><MITARBEITERID>1</MITARBEITERID><STUNDEN>2.5</STUNDEN></RECORD>
  <RECORD><BUCHUNGID>5</BUCHUNGID><MITARBEITERID>2</MITARBEITERID><STUNDEN>1</STUNDEN></RECORD>
  <RECORD><BUCHUNGID>6</BUCHUNGID><MITARBEITERID>1</MITARBEITERID><STUNDEN>4</STUNDEN></RECORD>
</Dashttpserver>";

        [Fact]
        public void EveryEmployeeOfABookingIsImported()
        {
            var folder = DataTestDatabase.Create();
            var repository = new SQLiteBookingsEmployeesRepository();

            // Import reads the downloaded file and stores its rows through the given repository in
            // one call.
            new SpecialImporter<BookingsEmployees>(new LocalFile(folder, Employees), repository, "Buchungen_Mitarbeiter").Import();

            var rows = repository.AlleBuchungMitarbeiterHolen();
            // Both rows sharing BuchungId 5 must survive, expected in the order 1, 2. A store
            // keyed on BuchungId alone would keep only one of them.
            Assert.Equal(new[] { 1, 2 }, rows.Where(r => r.BuchungId == 5).Select(r => r.MitarbeiterId));
            // The test expects the first returned row to be the file's first record, whose hours
            // are 2.5.
            Assert.Equal(2.5f, rows.First().Stunden);
            Assert.Single(rows, r => r.BuchungId == 6);
        }

        [Fact]
        public void EveryRowOfABookingIsImportedIntoEachBookingTable()
        {
            var folder = DataTestDatabase.Create();
            // Builds a two-RECORD file for booking 5 whose records differ only in the fragment
            // passed in, for example MASCHINEID 1 and 2. No XML declaration or root attributes are
            // given.
            Func<string, string, string> twoRecords = (first, second) => "<Dashttpserver><RECORD><BUCHUNGID>5</BUCHUNGID>" + first + "</RECORD><RECORD><BUCHUNGID>5</BUCHUNGID>" + second + "</RECORD></Dashttpserver>";

            // Each importer runs to completion before the next line's LocalFile overwrites
            // import.xml.
            new SpecialImporter<BookingsMachines>(new LocalFile(folder, twoRecords("<MASCHINEID>1</MASCHINEID>", "<MASCHINEID>2</MASCHINEID>")), new SQLiteBookingsMachinesRepository(), "Buchungen_Maschinen").Import();
            new SpecialImporter<BookingsFertilizers>(new LocalFile(folder, twoRecords("<DUENGEMITTELID>1</DUENGEMITTELID>", "<DUENGEMITTELID>2</DUENGEMITTELID>")), new SQLiteBookingsFertilizersRepository(), "Buchungen_Duengung").Import();
            new SpecialImporter<BookingsProtectors>(new LocalFile(folder, twoRecords("<PSMID>1</PSMID>", "<PSMID>2</PSMID>")), new SQLiteBookingsProtectorsRepository(), "Buchungen_Pflanzenschutz").Import();
            new SpecialImporter<BookingsSets>(new LocalFile(folder, twoRecords("<SATZID>1</SATZID>", "<SATZID>2</SATZID>")), new SQLiteBookingsSetsRepository(), "Buchungen_Saetze").Import();

            // Every one of the four tables must hold both rows for booking 5, so none of them may
            // collapse rows that share a BuchungId.
            foreach (var table in new[] { "BuchungMaschinen", "BuchungDuengemittel", "BuchungPflanzenschutzmittel", "BuchungSaetze" })
                Assert.Equal(2, DataTestDatabase.Scalar("SELECT COUNT(*) FROM " + table + " WHERE BuchungId = 5"));
        }

        [Fact]
        public void BookingKeepsItsServerTimestamp()
        {
            var folder = DataTestDatabase.Create();
            var repository = new SQLiteBookingsRepository();
            // MODITIME is 2016-05-02 08:30, a day before DATUM. That exact value must come back as
            // the Zeitstempel of booking 5.
            var xml = "<Dashttpserver><RECORD><KULTURARTID>3</KULTURARTID><DATUM>2016-05-03T00:00:00</DATUM><ID>5</ID><MODITIME>2016-05-02T08:30:00</MODITIME></RECORD></Dashttpserver>";

            new SpecialImporter<Bookings>(new LocalFile(folder, xml), repository, "Buchungen").Import();

            Assert.Equal(new DateTime(2016, 5, 2, 8, 30, 0), repository.GetById(5).Zeitstempel);
        }

        [Fact]
        public void GroundActionKeepsFractionalWidthAndDepth()
        {
            var folder = DataTestDatabase.Create();
            var repository = new SQLiteBookingsGroundActionsRepository();
            // Both values have fractions, and 0.2 is below one. A path that rounds to integers
            // would give 2 and 0 and fail here.
            var xml = "<Dashttpserver><RECORD><BUCHUNGID>5</BUCHUNGID><ARBEITSBREITE>2.5</ARBEITSBREITE><ARBEITSTIEFE>0.2</ARBEITSTIEFE></RECORD></Dashttpserver>";

            new SpecialImporter<BookingsGroundActions>(new LocalFile(folder, xml), repository, "Buchungen_Bodenmassnahmen").Import();

            var groundAction = repository.GetByBookingId(5);
            Assert.Equal(2.5f, groundAction.Arbeitsbreite);
            Assert.Equal(0.2f, groundAction.Arbeitstiefe);
        }

        [Fact]
        public void DownloadFromAStoppedServerReportsTheConnectionErrorAndFailsTheImport()
        {
            // No server is started, and LocalPort.Free gives a port nobody listens on, so the
            // download cannot connect.
            DataTestDatabase.Create();
            var synchronizer = new Synchronizer();
            var errors = new List<string>();
            // Collects the ErrorMessage of every ErrorOccurred event. Exactly one, with the text
            // Connection Error, is expected.
            synchronizer.ErrorOccurred += (sender, e) => errors.Add(e.ErrorMessage);
            var manager = new ImportManager(new Settings { ServerName = "127.0.0.1", Port = LocalPort.Free(), DeviceNumber = "7", Password = "geheim" }, synchronizer);
            // Handlers that do nothing are attached to both events. The assertions rely only on
            // the return value and the collected errors.
            manager.ImportFilesAmountDetermined += amount => { };
            manager.ImportSucceeded += () => { };

            // The failed download shows up as a false return, not as an exception out of
            // StartImport.
            Assert.False(manager.StartImport());
            Assert.Equal(new[] { "Connection Error" }, errors);
        }

        [Fact]
        public void ImportThatCannotStoreItsFilesReportsTheErrorAndFails()
        {
            DataTestDatabase.Create();
            // A file where the import folder belongs: the downloads cannot be written.
            Directory.CreateDirectory(GlobalSettings.Instance.ExternalStorage);
            // ExternalStorage has to exist before the blocking file can be written into it. The
            // empty content is enough; only the file's presence matters.
            File.WriteAllText(Path.Combine(GlobalSettings.Instance.ExternalStorage, "Import"), "");
            var synchronizer = new Synchronizer();
            var errors = new List<Exception>();
            // This test keeps each event's InnerException instead of the message, because it
            // checks the type of the underlying failure.
            synchronizer.ErrorOccurred += (sender, e) => errors.Add(e.InnerException);
            var manager = new ImportManager(new Settings { ServerName = "127.0.0.1", Port = LocalPort.Free(), DeviceNumber = "7", Password = "geheim" }, synchronizer);
            manager.ImportFilesAmountDetermined += amount => { };
            manager.ImportSucceeded += () => { };

            Assert.False(manager.StartImport());
            // Assert.Single requires this IOException (or a subclass) to be the only error
            // reported, even though the port has no listener either.
            Assert.IsAssignableFrom<IOException>(Assert.Single(errors));
        }

        /// <summary>
        /// The second record's Nachname sorts before the first's, so a listing by name differs from
        /// file order.
        /// </summary>
        const string Staff = @"<Dashttpserver>
  <RECORD><ID>1</ID><MITARBEITERNR>11</MITARBEITERNR><VORNAME>Anna</VORNAME><NACHNAME>Zeller</NACHNAME></RECORD>
  <RECORD><ID>2</ID><MITARBEITERNR>12</MITARBEITERNR><VORNAME>Bernd</VORNAME><NACHNAME>Adam</NACHNAME></RECORD>
</Dashttpserver>";

        [Fact]
        public void EmployeesAreImportedAndListedByName()
        {
            var folder = DataTestDatabase.Create();
            var repository = new SQLiteEmployeesRepository();

            new SpecialImporter<Employees>(new LocalFile(folder, Staff), repository, "Mitarbeiter").Import();

            // GetAll is expected to list by Nachname ascending, which here reverses the file
            // order.
            Assert.Equal(new[] { "Adam", "Zeller" }, repository.GetAll().Select(e => e.Nachname));
        }

        [Fact]
        public void StaffListWithADuplicateIdKeepsTheStoredStaff()
        {
            DataTestDatabase.Create();
            var repository = new SQLitePCLMitarbeiterRepository();
            repository.Save(new List<IBaseEntity> { new Mitarbeiter { Id = 1, Vorname = "Anna", Nachname = "Zeller" } });

            // Two entries share Id 2, so this Save must throw. The row from the first Save must
            // still be the only one afterwards, so the failed Save cannot leave the table cleared.
            Assert.ThrowsAny<Exception>(() => repository.Save(new List<IBaseEntity> { new Mitarbeiter { Id = 2, Vorname = "", Nachname = "" }, new Mitarbeiter { Id = 2, Vorname = "", Nachname = "" } }));

            Assert.Equal("Zeller", Assert.Single(repository.GetAll()).Nachname);
        }

        /// <summary>
        /// A second Save on the same repository writes its own list only: the row that only the
        /// first list held is gone (master data replaced, or a booking's rows replaced).
        /// </summary>
        [Fact]
        public void SecondSaveOnOneRepositoryWritesOnlyItsOwnList()
        {
            DataTestDatabase.Create();
            // Each tuple holds a repository, two entities and the table to count. The entities
            // differ in key: Id 1 and 2, or a second machine, set or agent id under the same
            // parent 1 or booking 5.
            var cases = new List<Tuple<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>>
            {
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteEmployeesRepository(), new Mitarbeiter { Id = 1, Vorname = "", Nachname = "" }, new Mitarbeiter { Id = 2, Vorname = "", Nachname = "" }, "Mitarbeiter"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteMachinesRepository(), new Maschine { Id = 1, Bezeichnung = "" }, new Maschine { Id = 2, Bezeichnung = "" }, "Maschinen"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteCulturesRepository(), new Kulturart { Id = 1, Bezeichnung = "", Einheit = "" }, new Kulturart { Id = 2, Bezeichnung = "", Einheit = "" }, "Kulturarten"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteIndicatorsRepository(), new Benutzerindikation { Id = 1, Bezeichnung = "", Schadorganismus = "", Einheit = "" }, new Benutzerindikation { Id = 2, Bezeichnung = "", Schadorganismus = "", Einheit = "" }, "Benutzerindikationen"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteSetsRepository(), new Satz { Id = 1, Bezeichnung = "", Nummer = "" }, new Satz { Id = 2, Bezeichnung = "", Nummer = "" }, "Saetze"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteWorkProcessesRepository(), new WorkProcess { Id = 1 }, new WorkProcess { Id = 2 }, "Arbeitsverfahren"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteWorkProcessesMachinesRepository(), new WorkProcessMachine { WorkProcessId = 1, MachineId = 1 }, new WorkProcessMachine { WorkProcessId = 1, MachineId = 2 }, "ArbeitsverfahrenMaschinen"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteBookingsEmployeesRepository(), new BuchungMitarbeiter { BuchungId = 5, MitarbeiterId = 1 }, new BuchungMitarbeiter { BuchungId = 5, MitarbeiterId = 2 }, "BuchungMitarbeiter"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteBookingsMachinesRepository(), new BuchungMaschine { BuchungId = 5, MaschineId = 1 }, new BuchungMaschine { BuchungId = 5, MaschineId = 2 }, "BuchungMaschinen"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteBookingsSetsRepository(), new BuchungSatz { BuchungId = 5, SatzId = 1 }, new BuchungSatz { BuchungId = 5, SatzId = 2 }, "BuchungSaetze"),
                Tuple.Create<IRepository<IBaseEntity>, IBaseEntity, IBaseEntity, string>(new SQLiteBookingsProtectorsRepository(), new BuchungPflanzenschutzmittel { BuchungId = 5, PflanzenschutzmittelId = 1 }, new BuchungPflanzenschutzmittel { BuchungId = 5, PflanzenschutzmittelId = 2 }, "BuchungPflanzenschutzmittel")
            };

            // Both Saves go through one repository instance. A count of 1 afterwards shows the
            // second Save removed the first entity even though their keys differ.
            foreach (var c in cases)
            {
                c.Item1.Save(new List<IBaseEntity> { c.Item2 });
                c.Item1.Save(new List<IBaseEntity> { c.Item3 });

                // The table name is the failure message, so a failing case names its table.
                Assert.True(DataTestDatabase.Scalar("SELECT COUNT(*) FROM " + c.Item4) == 1, c.Item4);
            }
        }

        [Fact]
        public void PermanentConnectionCommitsSeveralSavesTogether()
        {
            DataTestDatabase.Create();
            // With IsPermanentConnection set, Commit is called explicitly after both Saves. Once
            // it returns, the rows for bookings 5 and 6 must both be present, 2 in all.
            var repository = new SQLiteBookingsEmployeesRepository { IsPermanentConnection = true };

            repository.Save(new List<IBaseEntity> { new BuchungMitarbeiter { BuchungId = 5, MitarbeiterId = 1 } });
            repository.Save(new List<IBaseEntity> { new BuchungMitarbeiter { BuchungId = 6, MitarbeiterId = 1 } });
            repository.Commit();

            Assert.Equal(2, DataTestDatabase.Scalar("SELECT COUNT(*) FROM BuchungMitarbeiter"));
        }

        [Fact]
        public void FileWithoutRecordsKeepsTheTableAndAnUnreadableFileFails()
        {
            var folder = DataTestDatabase.Create();
            // Fills Mitarbeiter with the two Staff rows first, so the later imports have rows to
            // keep or lose.
            new SpecialImporter<Employees>(new LocalFile(folder, Staff), new SQLiteEmployeesRepository(), "Mitarbeiter").Import();

            // A root with no RECORD children imports nothing. The table keeps its 2 rows, so an
            // empty file does not clear it.
            new SpecialImporter<Employees>(new LocalFile(folder, "<Dashttpserver VERSION=\"1\"/>"), new SQLiteEmployeesRepository(), "Mitarbeiter").Import();
            // ID x cannot be read as a number. Only Import, not the constructor, is expected to
            // throw.
            var unreadable = new SpecialImporter<Employees>(new LocalFile(folder, "<Dashttpserver><RECORD><ID>x</ID></RECORD></Dashttpserver>"), new SQLiteEmployeesRepository(), "Mitarbeiter");

            // The expected type is InvalidDataException. After the throw, the 2 stored rows must
            // still be counted.
            Assert.Throws<InvalidDataException>(() => unreadable.Import());
            Assert.Equal(2, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Mitarbeiter"));
        }
    }
}
