/*
 * Opens the server settings screen from the hub menu and fills its four fields through Type, which
 * returns the screen after the password is typed. Tests read single view lines from the screen
 * text to see whether Save and Test are enabled, and read SQLiteSettingsRepository afterwards to
 * see what was stored. The connection test runs against a server started in this process; saving,
 * refusing and the back prompt need no server.
 */
using System.IO;
using System.Linq;
using Device;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The server settings from the hub's menu, tested against the DAS server stand-in.
    /// </summary>
    public class SettingsScreenTests
    {
        /// <summary>
        /// Each call opens the settings screen afresh from the menu before typing.
        /// </summary>
        static string Type(Host host, string server, string port, string deviceNumber, string password)
        {
            host.Execute("menu AppEinstellungen");
            host.Execute("type editTextServer " + server);
            host.Execute("type editTextPort " + port);
            host.Execute("type editTextDeviceNumber " + deviceNumber);
            return host.Execute("type editTextPassword " + password);
        }

        static string Line(string screen, string id)
        {
            // Takes the first line naming the id with a space on both sides, so an id that is a
            // prefix of another does not match; First throws if the view is not on the screen.
            return screen.Split('\n').First(l => l.Contains(" " + id + " "));
        }

        [Fact]
        public void ValuesTypedAndSavedAreLoadedOnTheNextOpen()
        {
            var host = SyncTests.StartApp(0, null);
            // With the password left empty both buttons stay disabled; typing it enables them.
            var partly = Type(host, "127.0.0.1", "32081", "7", "");
            Assert.Contains("[disabled]", Line(partly, "buttonSave"));
            Assert.Contains("[disabled]", Line(partly, "buttonTest"));

            var filled = host.Execute("type editTextPassword geheim");
            Assert.DoesNotContain("[disabled]", Line(filled, "buttonSave"));
            Assert.DoesNotContain("[disabled]", Line(filled, "buttonTest"));
            Assert.Contains("(MainActivity)", host.Execute("click buttonSave"));

            // The port is stored as a number, so "32081" comes back as the int 32081; the other
            // values stay strings.
            var settings = new SQLiteSettingsRepository().Get();
            Assert.Equal(new[] { "127.0.0.1", "7", "geheim" }, new[] { settings.ServerName, settings.DeviceNumber, settings.Password });
            Assert.Equal(32081, settings.Port);
            // Reopening shows the stored values loaded into the fields.
            var reopened = host.Execute("menu AppEinstellungen");
            Assert.Contains("editTextPort \"32081\"", reopened);
            Assert.Contains("editTextDeviceNumber \"7\"", reopened);
            Assert.Empty(host.Crashes);
        }

        [Theory]
        [InlineData("geheim", null, "Verbindungstest erfolgreich")]
        [InlineData("falsch", null, "Verbindungstest fehlgeschlagen")]
        [InlineData("geheim", "abc", "Verbindungstest fehlgeschlagen")]
        public void ConnectionTestShowsTheServersAnswer(string password, string port, string title)
        {
            var serverPort = SyncTests.StartServer(Path.Combine(Path.GetTempPath(), "das-" + Path.GetRandomFileName()));
            var host = SyncTests.StartApp(0, null);
            // A null port uses the running server's port; "abc" is no number, so the test fails
            // even with the right password.
            Type(host, "127.0.0.1", port ?? serverPort.ToString(), "7", password);

            var screen = host.Execute("click buttonTest");

            Assert.Contains("dialog \"" + title + "\"", screen);
            // No progress indicator may remain on screen once the answer is shown.
            Assert.DoesNotContain("progress", screen);
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void PortThatIsNoNumberIsRefusedAndNothingStored()
        {
            var host = SyncTests.StartApp(0, null);
            Type(host, "127.0.0.1", "abc", "7", "geheim");

            var screen = host.Execute("click buttonSave");

            Assert.Contains("toast: Die Einstellungen sind nicht gültig", screen);
            Assert.Contains("(SettingsActivity)", screen);
            // Get returns null when nothing was ever saved, since StartApp(0, null) stores no
            // settings.
            Assert.Null(new SQLiteSettingsRepository().Get());
        }

        [Theory]
        [InlineData("positive", true)]
        [InlineData("negative", false)]
        public void BackAsksWhetherToSave(string answer, bool saved)
        {
            var host = SyncTests.StartApp(0, null);
            Type(host, "127.0.0.1", "32081", "7", "geheim");

            // Back with unsaved changes asks before leaving; positive saves and negative discards,
            // and both return to the hub.
            Assert.Contains("Sollen die Änderungen gespeichert werden?", host.Execute("back"));
            var screen = host.Execute("dialog " + answer);

            Assert.Contains("(MainActivity)", screen);
            Assert.Equal(saved, new SQLiteSettingsRepository().Get() != null);
        }
    }
}
