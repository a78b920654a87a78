/*
 * Starts the launcher on fresh host data folders and checks what it leaves behind: the hub screen,
 * the schema version in the database, an error dialog when the database cannot be opened, and
 * licence and settings kept across an upgrade. The class is in xUnit's "App" collection, so it
 * does not run in parallel with other classes of that collection, which matters because
 * GlobalSettings.Instance and the data provider are shared by the whole process.
 */
using System.IO;
using System.Threading;
using Device;
using GalriRo;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Mono.Data.Sqlite;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The launcher, run on the device's host, prepares the database and shows the hub.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        /// <summary>
        /// The folder exists before Host is built, so a test can place files in it first.
        /// </summary>
        static string NewDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "galriro-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string Version()
        {
            // Reads the single Version value of DBDescription from the database at the path
            // GlobalSettings holds.
            using (var connection = new SqliteConnection("Data Source=" + GlobalSettings.Instance.DatabasePath))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT Version FROM DBDescription";
                return (string)command.ExecuteScalar();
            }
        }

        [Fact]
        public void NewDeviceGetsDatabaseAndHub()
        {
            var host = new Host(NewDataFolder());
            var screen = host.Execute("wait");

            Assert.Contains("imageButton1", screen);
            Assert.Contains("Buchung", screen);
            Assert.Contains("Testversion", screen);
            Assert.Empty(host.Crashes);
            // The host's current activity is also the one the CurrentActivity plugin reports.
            Assert.Same(host.CurrentActivity, Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity);
            Assert.Equal("2.4.0", Version());
        }

        [Fact]
        public void DatabaseThatCannotBeOpenedShowsTheError()
        {
            var folder = NewDataFolder();
            // A folder where the database file belongs cannot be opened as a database.
            Directory.CreateDirectory(Path.Combine(folder, "data", "galriro.galriro", "files", "galriro.db"));

            var screen = new Host(folder).Execute("wait");

            Assert.Contains("dialog \"Fehler\"", screen);
            Assert.Contains("Es konnte keine Verbindung zur Datenbank erstellt werden", screen);
        }

        [Fact]
        public void SecondStartOfTheLauncherInOneProcessReportsFinishedOnce()
        {
            new Host(NewDataFolder()).Execute("wait");
            var finished = 0;

            // Starts the data provider again after the launcher already did; the loop waits up to
            // 50 × 20 ms, about one second, and stops early only if the callback fires a second
            // time.
            DataProvider.InitializeDataprovider((success, error) => { }, (success, error) => Interlocked.Increment(ref finished));
            for (var tries = 0; tries < 50 && finished < 2; tries++)
                Thread.Sleep(20);

            Assert.Equal(1, finished);
        }

        [Fact]
        public void OlderDatabaseIsUpgradedKeepingLicenceAndSettings()
        {
            var folder = NewDataFolder();
            new Host(folder).Execute("wait");
            // Marks the fresh database as older, so the next start has to upgrade it.
            new SQLiteDBDescriptionRepository().UpdateVersion("2.3.0");
            new SQLiteLicenceRepository().Save("LIZENZ");
            new SQLiteSettingsRepository().Save(new Settings { ServerName = "127.0.0.1", Port = 32081, DeviceNumber = "7", Password = "geheim" });

            // A second host on the same folder runs the launcher over the older database.
            var screen = new Host(folder).Execute("wait");

            Assert.Contains("imageButton1", screen);
            Assert.Equal("2.4.0", Version());
            Assert.Equal("LIZENZ", new SQLiteLicenceRepository().Get());
            var settings = new SQLiteSettingsRepository().Get();
            Assert.Equal(32081, settings.Port);
            Assert.Equal("geheim", settings.Password);
        }
    }
}
