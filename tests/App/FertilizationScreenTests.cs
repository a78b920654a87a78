/*
 * Runs the fertilization screen once within a full booking from the hub that is stored and read
 * back, and otherwise starts it straight from the hub with the booking screen's extras. Entering
 * either a per-ha or a total amount, in the dialog or in a table cell, must yield the other over
 * the 1.5 ha, and a fertilizer left without an amount must leave the table shown with no dialog
 * open and no crash.
 */
using System.Linq;
using Xunit;
using static GalriRo.Tests.App.BookingDetailScreens;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// A booking with fertilization entered from the hub. On the screen, amounts per ha and
    /// in total follow each other over the area (1.5 ha) in the amount dialog and in the table's
    /// cells; a fertilizer without an amount.
    /// </summary>
    public class FertilizationScreenTests
    {
        [Fact]
        public void BookingWithFertilizationIsStoredWithItsFertilizer()
        {
            var host = BookingFromHub("switch_fertilization");

            // Both fertilizers at 200 per ha, the first one removed again, the total of the other edited.
            Run(host, "click buttonAdd;dialog 0;dialog 1;dialog positive;type editTextAmountPerHa 200;dialog positive;item tableLayout 0 0;click buttonRemove");
            // Column 2 holds the total: 450 over 1.5 ha gives the stored 300 per ha for the
            // fertilizer left after row 0 went.
            Run(host, "item tableLayout 0 2;type #666 450;dialog positive;click buttonNext");
            var booking = StoredBooking(host);

            Assert.True(booking.Buchung.IstDuengung && !booking.Buchung.IstPflanzenschutz);
            var fertilizer = booking.BuchungDuengemittel.Single();
            Assert.Equal(402, fertilizer.DuengemittelId);
            Assert.Equal(300f, fertilizer.MengeProHa);
            Assert.Equal(450f, fertilizer.Gesamtmenge);
            Assert.Empty(booking.BuchungBenutzerindikationen);
            Assert.Empty(booking.BuchungPflanzenschutzmittel);
        }

        /// <summary>
        /// Row 0 reads name, per ha, total: 200 per ha gives 300; a total of 150 gives 100; 120 in
        /// the per-ha cell gives 180; 30 in the total cell gives 20.
        /// </summary>
        [Theory]
        [InlineData("type editTextAmountPerHa 200;dialog positive", "Kornkali|200|300")]
        [InlineData("type editTextTotalAmount 150;dialog positive", "Kornkali|100|150")]
        [InlineData("dialog positive;item tableLayout 0 1;type #666 120;dialog positive", "Kornkali|120|180")]
        [InlineData("dialog positive;item tableLayout 0 2;type #666 30;dialog positive", "Kornkali|20|30")]
        public void AmountPerHaAndTotalFollowEachOther(string commands, string row)
        {
            var host = SyncedApp();
            Start(host, typeof(FertilizationActivity));

            Run(host, "click buttonAdd;dialog 1;dialog positive;" + commands);

            Assert.Equal(row, Row(host, Resource.Id.tableLayout, 0));
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void AComputedAmountPerHaShowsInTheDialogWithTwoDecimals()
        {
            var host = SyncedApp();
            Start(host, typeof(FertilizationActivity));

            var screen = Run(host, "click buttonAdd;dialog 1;dialog positive;type editTextTotalAmount 100");

            // 100 / 1.5 = 66.666…, shown as 66.66: cut after two decimals, not rounded to 66.67.
            Assert.Contains("editTextAmountPerHa \"66.66\"", screen);
        }

        [Theory]
        [InlineData("click buttonNext", "toast: Düngemittel ohne Menge hinzugefügt")]
        [InlineData("item tableLayout 0 1;dialog positive", "TableLayoutEx tableLayout")]
        [InlineData("item tableLayout 0 2;type #666 .;dialog positive", "TableLayoutEx tableLayout")]
        public void FertilizerWithoutAmount(string commands, string shown)
        {
            var host = SyncedApp();
            Start(host, typeof(FertilizationActivity));

            // The second dialog positive confirms the amount dialog left empty.
            var screen = Run(host, "click buttonAdd;dialog 1;dialog positive;dialog positive;" + commands);

            Assert.Contains(shown, screen);
            Assert.DoesNotContain("-- dialog", screen);
            Assert.Empty(host.Crashes);
        }
    }
}
