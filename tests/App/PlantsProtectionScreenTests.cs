/*
 * Drives the plant protection screen through the host's text commands and checks both the stored
 * booking and the rows shown. The first test walks the whole booking from the hub, while the other
 * two start the screen directly for culture 1 on 1.5 ha. SyncedApp must run before either, so the
 * culture's indication and protectors exist locally. Run fails the test on any command the host
 * answers with "!".
 */
using System.Linq;
using Xunit;
using static GalriRo.Tests.App.BookingDetailScreens;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// A booking with plant protection entered from the hub. On the screens, amounts per ha
    /// and in total follow each other over the area (1.5 ha) on the indication screen and in the
    /// cells of both tables; an indication without an amount.
    /// </summary>
    public class PlantsProtectionScreenTests
    {
        [Fact]
        public void BookingWithPlantProtectionIsStoredWithItsIndicationAndProtector()
        {
            var host = BookingFromHub("switch_plants_protection");

            // The culture's indication shows its pest, waiting days and unit; its amount is changed.
            var screen = Run(host, "click buttonAdd");
            Assert.Contains("textViewSchmarotzer \"Kraut- und Knollenfäule\"", screen);
            Assert.Contains("textView_Pause \"7\"", screen);
            Assert.Contains("textView_Einheit1 \"l/ha\"", screen);
            // 0.5 l/ha is typed per ha, so the stored total must be 0.5 × 1.5 = 0.75.
            Run(host, "type textViewMenge 0.5;enter textViewMenge;click templateFooterBtn_Weiter");
            // Only the protector allowed for the culture is offered.
            screen = Run(host, "click buttonAddProtector");
            Assert.DoesNotContain("Herbizid Feldrein", screen);
            // Cell 1 of the protector row is the amount per ha: 1.2 × 1.5 ha gives the total of
            // 1.8 checked below.
            Run(host, "dialog 0;dialog positive;item tableLayoutProtectorsBooking 0 1;type #666 1.2;dialog positive;click buttonNext");
            var booking = StoredBooking(host);

            // Only the plant protection switch was checked, so the booking carries no fertilizers.
            Assert.True(booking.Buchung.IstPflanzenschutz && !booking.Buchung.IstDuengung);
            var indication = booking.BuchungBenutzerindikationen.Single();
            Assert.Equal(601, indication.BenutzerindikationId);
            Assert.Equal(0.5f, indication.MengeProHa);
            Assert.Equal(0.75f, indication.Gesamtmenge);
            var protector = booking.BuchungPflanzenschutzmittel.Single();
            Assert.Equal(501, protector.PflanzenschutzmittelId);
            Assert.Equal(1.2f, protector.MengeProHa);
            Assert.Equal(1.8f, protector.Gesamtmenge);
            Assert.Empty(booking.BuchungDuengemittel);
        }

        /// <summary>
        /// Typing a total divides by the area (1.2 / 1.5 = 0.8, 5 / 1.5 shown as 3.33), and typing
        /// per ha multiplies (2 × 1.5 = 3); cell 1 is per ha, cell 2 the total.
        /// </summary>
        [Theory]
        [InlineData("click buttonAdd;type textView_Inzahlmenge 1.2;enter textView_Inzahlmenge;click templateFooterBtn_Weiter", Resource.Id.tableLayoutIndicatorsBooking, "Krautfäule Kartoffeln|0.8|1.2")]
        [InlineData("click buttonAdd;click templateFooterBtn_Weiter;item tableLayoutIndicatorsBooking 0 1;type #666 2;dialog positive", Resource.Id.tableLayoutIndicatorsBooking, "Krautfäule Kartoffeln|2|3")]
        [InlineData("click buttonAddProtector;dialog 0;dialog positive;item tableLayoutProtectorsBooking 0 2;type #666 5;dialog positive", Resource.Id.tableLayoutProtectorsBooking, "Fungizid Blattschutz|3.33|5")]
        public void AmountPerHaAndTotalFollowEachOther(string commands, int table, string row)
        {
            var host = SyncedApp();
            Start(host, typeof(PlantsProtectionActivity));

            Run(host, commands);

            Assert.Equal(row, Row(host, table, 0));
            // Recomputing the other cell must not throw on the UI thread.
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// An empty field or a lone "." counts as no amount.
        /// </summary>
        [Theory]
        [InlineData("textViewMenge", "\"\"")]
        [InlineData("textViewMenge", ".")]
        [InlineData("textView_Inzahlmenge", ".")]
        public void IndicationWithoutAmountCannotBeSaved(string field, string text)
        {
            var host = SyncedApp();
            Start(host, typeof(PlantsProtectionActivity));

            var screen = Run(host, "click buttonAdd;type " + field + " " + text + ";enter " + field);

            // Save stays disabled rather than parsing the text as a number.
            Assert.Contains("Button templateFooterBtn_Weiter \"Speichern\" [disabled]", screen);
            Assert.Empty(host.Crashes);
        }
    }
}
