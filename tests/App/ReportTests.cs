/*
 * Starts a server in this process and an app pointed at it, opens the reports screen from the hub
 * and triggers the download from its help menu item, then confirms the result dialog. The tests
 * check the PDF files under the external storage folder, the list order before and after header
 * taps, and what choosing a row does.
 */
using System.IO;
using Device;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The reports, opened from the hub's Berichte button and downloaded from the DAS
    /// server stand-in running in this process.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Returns the host with the reports screen open; screen holds the text after the
        /// download's wait, which carries the result dialog confirmed next.
        /// </summary>
        static Host DownloadReports(out string screen)
        {
            var port = SyncTests.StartServer(Path.Combine(Path.GetTempPath(), "das-" + Path.GetRandomFileName()));
            var host = SyncTests.StartApp(port, "geheim");
            host.Execute("click imageButton4");
            host.Execute("wait");
            host.Execute("menu EinstellungenWithHelpMenu_MenuItemHilfe");
            screen = host.Execute("wait");
            host.Execute("dialog positive");
            return host;
        }

        static string Report(string fileName)
        {
            // Reports live in a Berichte folder under GlobalSettings' external storage, the same
            // path the viewer intent is expected to carry.
            return Path.Combine(GlobalSettings.Instance.ExternalStorage, "Berichte", fileName);
        }

        static void AssertOrder(string screen, string first, string second)
        {
            // Passes only when first occurs and comes before second; the screen text is the
            // failure message, so a wrong order shows the whole list.
            Assert.True(screen.IndexOf(first) >= 0 && screen.IndexOf(first) < screen.IndexOf(second), screen);
        }

        [Fact]
        public void DownloadedReportsAreStoredAndListed()
        {
            var host = DownloadReports(out var screen);

            Assert.Contains("2 von 2 Berichten heruntergeladen.", screen);
            Assert.True(File.Exists(Report("Bericht_S1001.pdf")));
            Assert.True(File.Exists(Report("Bericht_S1002.pdf")));
            // Going back and opening the hub's reports button again builds the list anew from what
            // was stored.
            host.Execute("back");
            host.Execute("wait");
            host.Execute("click imageButton4");
            screen = host.Execute("wait");
            Assert.Contains("berichteListView (2 rows)", screen);
            // In the default order the winter wheat report comes first.
            AssertOrder(screen, "Hinterm Hof - Julius - Winterweizen", "Am Bach - Belana - Kartoffeln");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void HeaderTapsSortByTheirColumns()
        {
            var host = DownloadReports(out _);

            host.Execute("click berichtHeaderKulturart");
            AssertOrder(host.Execute("wait"), "Kartoffeln", "Winterweizen");
            // By date, not by the text of the short date.
            host.Execute("click berichtHeaderGueltigBis");
            AssertOrder(host.Execute("wait"), "Winterweizen", "Kartoffeln");
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChosenReportOpensInTheViewerOrTellsWhyNot(bool present)
        {
            var host = DownloadReports(out _);
            // Deleting the file keeps its row in the list, so choosing the row meets a missing
            // file.
            if (!present)
                File.Delete(Report("Bericht_S1001.pdf"));

            // The intent is shown once, on whichever screen follows it.
            var screen = host.Execute("item berichteListView 1") + host.Execute("wait");

            if (present)
                Assert.Contains("intent: android.intent.action.VIEW file://" + Report("Bericht_S1001.pdf") + " (application/pdf)", screen);
            else
                Assert.Contains("Der Bericht konnte nicht angezeigt werden.", screen);
        }
    }
}
