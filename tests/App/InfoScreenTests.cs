/*
 * Drives the app on a host through text commands: each Execute returns the rendered screen as
 * text, which the test searches for view ids, field values, toasts and the current activity in
 * parentheses. The app starts with no server settings saved, and a refused licence key leaves the
 * stored licence empty.
 */
using System.Text.RegularExpressions;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The info screen from the hub's menu and the licence activation it starts;
    /// the licence stand-in refuses every key.
    /// </summary>
    public class InfoScreenTests
    {
        [Fact]
        public void InfoShowsTheVersionAndActivationRefusesATypedKey()
        {
            var host = SyncTests.StartApp(0, null);

            var info = host.Execute("menu Info");
            Assert.Contains("TextViewVersionName \"2.4.0\"", info);
            Assert.Contains("TextViewVersionCode \"24\"", info);
            Assert.Contains("Button ButtonActivation", info);

            var activation = host.Execute("click ButtonActivation");
            // The letter code is checked only for its shape, three groups of three capital letters
            // joined by hyphens, not for its letters.
            Assert.Matches(new Regex("labelLetterCode \"[A-Z]{3}-[A-Z]{3}-[A-Z]{3}\""), activation);
            host.Execute("type textLicense ABC-123-XYZ");
            var refused = host.Execute("click btnOK");
            Assert.Contains("toast: Der Lizenzschlüssel ist ungültig.", refused);
            Assert.Contains("(Activation)", refused);
            Assert.Equal("", new SQLiteLicenceRepository().Get());

            Assert.Contains("(InfoActivity)", host.Execute("click btnCancel"));
            Assert.Empty(host.Crashes);
        }
    }
}
