/*
 * Drives the booking flow through the host's text commands, from the hub's new-booking button over
 * set selection, the booking screen's work switches, the ground action or harvest screen and the
 * employee and machine hours screens, then reads the saved booking back through the repositories
 * to check its child rows. Every test starts from an app that has synced its master data, and each
 * command's screen is asserted at once, so a test stops at the step that went wrong.
 */
using System;
using System.IO;
using System.Linq;
using Device;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;
using static GalriRo.Tests.App.BookingDetailScreens;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// A booking recorded from the hub on the device's host, after a sync
    /// with the DAS server stand-in has brought the master data.
    /// </summary>
    public class BookingScreenTests
    {
        /// <summary>
        /// Runs the commands; each must be carried out. Returns the last screen.
        /// </summary>
        static string Run(Host host, params string[] commands)
        {
            var screen = "";
            foreach (var command in commands)
            {
                screen = host.Execute(command);
                // A screen starting with '!' counts as a command not carried out; the command and
                // that screen make up the failure message.
                Assert.False(screen.StartsWith("!"), command + "\n" + screen);
            }
            // Checked once after all commands, so a crash during any of them fails the call even
            // if every screen looked normal.
            Assert.Empty(host.Crashes);
            return screen;
        }

        /// <summary>
        /// From a booking screen with ground action or harvest done: one employee and one machine
        /// with their hours, after which the booking is saved and the hub shows again.
        /// </summary>
        internal static string EmployeeAndMachine(Host host, string employeeHours, string machineHours)
        {
            // The employee takes the add dialog's first entry and gets its hours in column 1 of
            // table row 0; the machine takes the entry at index 2 and gets its hours through
            // edit-all. The first btnNext leads to the machine screen, the second saves.
            return Run(host, "click btnHinzu", "dialog 0", "dialog positive", "item TableLayoutEx1 0 1", "type #666 " + employeeHours, "dialog positive", "click btnNext",
                "click btnHinzu", "dialog 2", "dialog positive", "click btnEditAll", "type #666 " + machineHours, "dialog positive", "click btnNext");
        }

        static KomplettBuchung StoredBooking()
        {
            // Bookings made on the device have negative ids, and the one booking a test saves is
            // read back under -1.
            return new SQLitePCLKomplettBuchungenRepository().KomplettBuchungHolen(-1);
        }

        [Fact]
        public void BookingWithGroundActionIsStoredWithItsChildRows()
        {
            var host = SyncedApp();

            // The date is typed day first, and the harvest year is set apart from it; list entry 1
            // then entry 0 lead to culture 2 and set 1002 as asserted below.
            Run(host, "click imageButton1", "click edittext_date", "type datePicker 03.05.2016", "dialog positive", "type edittext_year 2015",
                "click button_select_set", "item list 1", "item list 0", "click buttonNext", "check Switch_Bodenarbeiten", "click button_out");
            var screen = Run(host, "type editText_LEGoerateArbeitsbreite 150", "type EditText_LEArbeitstiefe 25.555");
            // Typing 150 leaves 15 in the width field, and 25.555 leaves 25.55 in the depth: the
            // third decimal is dropped, not rounded to 25.56.
            Assert.Contains("editText_LEGoerateArbeitsbreite \"15\"", screen);
            Assert.Contains("EditText_LEArbeitstiefe \"25.55\"", screen);
            Run(host, "type editText_LEGoerateArbeitsbreite 1.5", "click templateFooterBtn_Weiter");
            screen = EmployeeAndMachine(host, "7.5", "2");

            Assert.Contains("(MainActivity)", screen);
            var booking = StoredBooking();
            Assert.Equal(new DateTime(2016, 5, 3), booking.Buchung.Datum.Date);
            Assert.Equal(2015, booking.Buchung.ErnteJahr);
            Assert.Equal(2, booking.Buchung.KulturartId);
            Assert.Equal(1.75f, booking.Buchung.Flaeche);
            Assert.True(booking.Buchung.IstBodenmassnahme && !booking.Buchung.IstErnte);
            Assert.Equal(1002, booking.BuchungSaetze.Single().SatzId);
            Assert.Equal(1.5f, booking.BuchungBodenmassnahme.Arbeitsbreite);
            Assert.Equal(25.55f, booking.BuchungBodenmassnahme.Arbeitstiefe);
            Assert.Equal(7.5f, booking.BuchungMitarbeiter.Single(e => e.MitarbeiterId == 201).Stunden);
            Assert.Equal(2f, booking.BuchungMaschinen.Single(m => m.MaschineId == 303).Stunden);
        }

        [Fact]
        public void BookingThatCannotBeSavedShowsTheErrorAndIsSavedOnTheNextTry()
        {
            var host = BookingFromHub("Switch_Bodenarbeiten");
            Run(host, "type editText_LEGoerateArbeitsbreite 1.5", "click templateFooterBtn_Weiter");
            // The database refuses the booking's machine rows, as a full disk would.
            Data.DataTestDatabase.Scalar("CREATE TRIGGER failing BEFORE INSERT ON BuchungMaschinen BEGIN SELECT RAISE(ABORT, 'disk I/O error'); END");

            var screen = EmployeeAndMachine(host, "8", "2");

            Assert.Contains("(MibelioIsWorkingView)", screen);
            Assert.Contains("disk I/O error", screen);
            // No negative-id booking row is left, though only the machine rows were refused, so a
            // failed save keeps none of the booking.
            Assert.Equal(0, Data.DataTestDatabase.Scalar("SELECT COUNT(*) FROM Buchungen WHERE BuchungId < 0"));
            Data.DataTestDatabase.Scalar("DROP TRIGGER failing");
            // Closing the error and passing Weiter and both Next buttons without new input saves
            // the booking with the hours from the first try.
            Assert.Contains("(MainActivity)", Run(host, "dialog positive", "click button_out", "click btnNext", "click btnNext"));
            Assert.Equal(2f, StoredBooking().BuchungMaschinen.Single().Stunden);
        }

        [Fact]
        public void HarvestExcludesTheOtherWorkAndAnInvalidYieldIsAlerted()
        {
            var host = SyncedApp();

            Run(host, "click imageButton1", "click button_select_set", "item list 0", "item list 0", "click buttonNext", "check Switch_Bodenarbeiten");
            // Checking harvest unchecks the ground action switch checked just before it.
            var screen = Run(host, "check switch_harvest");
            Assert.Contains("Switch_Bodenarbeiten [ ]", screen);
            Run(host, "click button_out");
            // '1..5' is no number, so Weiter alerts and the harvest screen stays open.
            screen = Run(host, "type ernteErfassen_ErtragProHaInputEditText 1..5", "click ernteErfassen_WeiterButton");
            Assert.Contains("Ungültige Eingabe", screen);
            Assert.Contains("(HarvestActivity)", screen);
            Run(host, "dialog positive", "type ernteErfassen_ErtragProHaInputEditText 85.5", "click ernteErfassen_WeiterButton");
            EmployeeAndMachine(host, "8", "1.25");

            var booking = StoredBooking();
            Assert.True(booking.Buchung.IstErnte && !booking.Buchung.IstBodenmassnahme);
            Assert.Equal(DateTime.Now.Year, booking.Buchung.ErnteJahr);
            Assert.Equal(85.5, booking.BuchungErnte.ErtragProHa);
            Assert.Equal(1001, booking.BuchungSaetze.Single().SatzId);
            Assert.Equal(1.25f, booking.BuchungMaschinen.Single().Stunden);
        }

        [Fact]
        public void SetsAreSortedChosenAndTheirAreaSummed()
        {
            var host = SyncedApp();
            // The added set has no id given; the booking screen later lists it under -1.
            new SQLitePCLSaetzeRepository().SatzSpeichern(new Satz { ParzelleId = 102, SorteId = 12, Flaeche = 0.5f, Nummer = "A7" });

            var screen = Run(host, "click imageButton1", "click button_select_set", "item list 0");
            // Sets are labelled name first until the second sort option is taken, after which the
            // number leads and A7 sorts first.
            Assert.Contains("[0] [ ] \"Am Bach - Belana - Kartoffeln | S1001\"", screen);
            screen = Run(host, "menu Sortieren", "dialog 1");
            Assert.Contains("[0] [ ] \"A7 | Hinterm Hof - Gala - Kartoffeln\"", screen);
            // A7 with 0.5 ha plus S1001 with 1.5 ha, taken through the text search, make the shown
            // area of 2; taking the first S1 suggestion a second time leaves it at 2.
            screen = Run(host, "item list 0", "type autoCompleteTextViewSetsSelection S1", "item autoCompleteTextViewSetsSelection 0",
                "type autoCompleteTextViewSetsSelection S1", "item autoCompleteTextViewSetsSelection 0");
            Assert.Contains("textViewAreaSets \"2\"", screen);
            screen = Run(host, "click buttonNext");

            Assert.Contains("\"-1 | Hinterm Hof - Gala - Kartoffeln\"", screen);
            Assert.Contains("\"1001 | Am Bach - Belana - Kartoffeln\"", screen);
            Assert.Contains("textview_area \"2\"", screen);
        }

        [Fact]
        public void HoursScreenNeedsAnEntryWarnsOfBadHoursAndCancelsBackToTheBooking()
        {
            var host = SyncedApp();

            var screen = Run(host, "click imageButton1", "click button_select_set", "item list 0", "item list 0", "click buttonNext",
                "check switch_harvest", "click button_out", "click ernteErfassen_WeiterButton");
            Assert.Contains("btnNext \"Weiter\" [disabled]", screen);
            // Once every offered employee is in the table, the add button shows this message
            // instead of the dialog.
            screen = Run(host, "click btnHinzu", "dialog 0", "dialog 1", "dialog positive", "click btnHinzu");
            Assert.Contains("Alle Mitarbeiter sind bereits ausgewählt.", screen);
            // The first row is removed before edit-all gets '1..2', which is rejected; the removed
            // employee is no longer listed.
            screen = Run(host, "dialog positive", "item TableLayoutEx1 0 0", "click btnEntf", "click btnEditAll", "type #666 1..2", "dialog positive");
            Assert.Contains("Ungültiges Stundenformat", screen);
            Assert.DoesNotContain("Berger, Anna", screen);
            Run(host, "dialog positive", "click btnNext", "click btnBack");
            // Back on the machine screen asks first; confirming returns to the booking screen
            // rather than the hub, and nothing is stored.
            screen = Run(host, "dialog positive");

            Assert.Contains("(MibelioIsWorkingView)", screen);
            Assert.Contains("(HarvestActivity)", Run(host, "click button_out"));
            Assert.Empty(new SQLitePCLBuchungenRepository().GetAllCreatedOnMobileDevice());
        }

        [Fact]
        public void NextStaysDisabledWithoutSets()
        {
            var host = SyncedApp();

            var screen = Run(host, "click imageButton1", "check switch_harvest");
            Assert.Contains("button_out \"Weiter\" [disabled]", screen);
            // Going on from the set list without picking a set leaves Weiter disabled too.
            screen = Run(host, "click button_select_set", "item list 0", "click buttonNext");
            Assert.Contains("button_out \"Weiter\" [disabled]", screen);
        }

        [Fact]
        public void CancelAsksFirstAndStoresNothing()
        {
            var host = SyncedApp();

            Run(host, "click imageButton1", "click button_back");
            var screen = Run(host, "dialog negative");
            Assert.Contains("(MibelioIsWorkingView)", screen);
            Run(host, "click button_back");
            screen = Run(host, "dialog positive");

            Assert.Contains("(MainActivity)", screen);
            Assert.Empty(new SQLitePCLBuchungenRepository().GetAllCreatedOnMobileDevice());
        }
    }
}
