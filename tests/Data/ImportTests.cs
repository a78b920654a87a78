using System.IO;
using System.Linq;
using GalriRo.DASServer;
using GalriRo.Repositories;
using GalriRo.XML.SerialFormat;
using Xunit;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// Import files in the DAS server's format (root Dashttpserver, one RECORD per row) read by the
    /// importer into their tables, as ImportManager joins them (job A3).
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// Hands the importer a file that is already on disk, as the Downloader would after a GET.
        /// </summary>
        class LocalFile : IDownloader
        {
            readonly string _path;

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

            new SpecialImporter<BookingsEmployees>(new LocalFile(folder, Employees), repository, "Buchungen_Mitarbeiter").Import();

            var rows = repository.AlleBuchungMitarbeiterHolen();
            Assert.Equal(new[] { 1, 2 }, rows.Where(r => r.BuchungId == 5).Select(r => r.MitarbeiterId));
            Assert.Equal(2.5f, rows.First().Stunden);
            Assert.Single(rows, r => r.BuchungId == 6);
        }

        [Fact]
        public void GroundActionKeepsFractionalWidthAndDepth()
        {
            var folder = DataTestDatabase.Create();
            var repository = new SQLiteBookingsGroundActionsRepository();
            var xml = "<Dashttpserver><RECORD><BUCHUNGID>5</BUCHUNGID><ARBEITSBREITE>2.5</ARBEITSBREITE><ARBEITSTIEFE>0.2</ARBEITSTIEFE></RECORD></Dashttpserver>";

            new SpecialImporter<BookingsGroundActions>(new LocalFile(folder, xml), repository, "Buchungen_Bodenmassnahmen").Import();

            var groundAction = repository.GetByBookingId(5);
            Assert.Equal(2.5f, groundAction.Arbeitsbreite);
            Assert.Equal(0.2f, groundAction.Arbeitstiefe);
        }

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

            Assert.Equal(new[] { "Adam", "Zeller" }, repository.GetAll().Select(e => e.Nachname));
        }

        [Fact]
        public void FileWithoutRecordsKeepsTheTable()
        {
            var folder = DataTestDatabase.Create();
            new SpecialImporter<Employees>(new LocalFile(folder, Staff), new SQLiteEmployeesRepository(), "Mitarbeiter").Import();

            new SpecialImporter<Employees>(new LocalFile(folder, "<Dashttpserver VERSION=\"1\"/>"), new SQLiteEmployeesRepository(), "Mitarbeiter").Import();

            Assert.Equal(2, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Mitarbeiter"));
        }
    }
}
