/*
 * Holds helpers other test classes use: StartServer runs the server program on a free local port
 * on a background thread and waits until it accepts connections, StartApp starts a host with or
 * without stored server settings, and Count reads a table's row count. The tests here run a sync
 * from the hub menu and check the upload folder, the imported rows and the message shown when sync
 * cannot start.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Device;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Mono.Data.Sqlite;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The synchronisation from the hub's menu, against the DAS server stand-in running in this process.
    /// </summary>
    public class SyncTests
    {
        internal static int StartServer(string uploads)
        {
            var port = LocalPort.Free();
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            // The server gets port, device number, password, the data folder beside the test
            // binaries and the upload folder; as a background thread it does not keep the test
            // process alive.
            new Thread(() => DasServer.Program.Main(new[] { port.ToString(), "7", "geheim", data, uploads })) { IsBackground = true }.Start();
            // Polls up to 50 × 100 ms for a TCP connection; if none succeeds the port is returned
            // anyway and the test fails later on its own.
            for (var tries = 0; tries < 50; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            return port;
        }

        internal static Host StartApp(int port, string password)
        {
            var host = new Host(Path.Combine(Path.GetTempPath(), "galriro-" + Path.GetRandomFileName()));
            host.Execute("wait");
            // Port 0 saves no settings, the state of a new device.
            if (port != 0)
                new SQLiteSettingsRepository().Save(new Settings { ServerName = "127.0.0.1", Port = port, DeviceNumber = "7", Password = password });
            return host;
        }

        internal static long Count(string table)
        {
            using (var connection = new SqliteConnection("Data Source=" + GlobalSettings.Instance.DatabasePath))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // The table name is concatenated into the SQL, so callers pass only fixed table
                // names.
                command.CommandText = "SELECT COUNT(*) FROM " + table;
                return (long)command.ExecuteScalar();
            }
        }

        [Fact]
        public void SyncUploadsTheExportAndImportsTheMasterData()
        {
            var uploads = Path.Combine(Path.GetTempPath(), "das-" + Path.GetRandomFileName());
            var host = StartApp(StartServer(uploads), "geheim");

            host.Execute("menu Sync");
            var screen = host.Execute("wait");

            Assert.Contains("Synchronisation erfolgreich", screen);
            // Exactly one file in the upload folder shows the export reached the server.
            Assert.Single(Directory.GetFiles(uploads));
            Assert.Equal(2, Count("Mitarbeiter"));
            Assert.Equal(3, Count("Buchungen"));
        }

        [Theory]
        [InlineData("no settings", "No Server Settings available")]
        [InlineData("wrong password", "Fehler mit Loginnamen oder Passwort")]
        [InlineData("stopped server", "Fehler mit Port oder Addresse")]
        public void SyncThatCannotStartShowsWhy(string fault, string message)
        {
            // "stopped server" uses a free port on which nothing listens.
            var port = fault == "no settings" ? 0
                : fault == "stopped server" ? LocalPort.Free()
                : StartServer(Path.Combine(Path.GetTempPath(), "das-" + Path.GetRandomFileName()));
            var host = StartApp(port, fault == "wrong password" ? "falsch" : "geheim");

            host.Execute("menu Sync");
            var screen = host.Execute("wait");

            Assert.Contains(message, screen);
            // No master data is imported when sync cannot start.
            Assert.Equal(0, Count("Mitarbeiter"));
        }
    }
}
