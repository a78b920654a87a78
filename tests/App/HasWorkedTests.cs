/*
 * Checks the hub's list of work done on the device, each test on a fresh host directory filled
 * through the repositories with master data, a planting with its set and a harvest booking on that
 * set. Taps and long presses then drive the list, and the repositories are read back to see what a
 * delete or an edit left beside what the list shows; edits run from the list through the booking
 * or planting screens and back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Device;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The hub's "Hat gearbeitet" list of the device's bookings and plantings, grouped by
    /// day, with its context menu to delete an entry or a whole day.
    /// </summary>
    [Collection("App")]
    public class HasWorkedTests
    {
        /// <summary>
        /// The app on a new device with master data, a planting made today and a harvest booking on
        /// it today, both saved the way the booking and planting screens save them; the list is
        /// opened from the hub and today's group expanded.
        /// </summary>
        static Host OpenListWithWork()
        {
            // A new temporary directory per call gives each test its own app data, free of other
            // tests' rows.
            var host = new Host(Path.Combine(Path.GetTempPath(), "galriro-" + Path.GetRandomFileName()));
            host.Execute("wait");
            new SQLitePCLParzellenRepository().Save(new List<IBaseEntity> { new Parzelle { Id = 1, Nummer = 1, Bezeichnung = "A1", Flaeche = 2 } });
            new SQLitePCLSortenRepository().Save(new List<IBaseEntity> { new Sorte { Id = 1, KulturartId = 3, Nummer = 1, Bezeichnung = "Korona" }, new Sorte { Id = 2, KulturartId = 3, Nummer = 2, Bezeichnung = "Elsanta" } });
            new SQLitePCLKulturartenRepository().Save(new List<IBaseEntity> { new Kulturart { Id = 3, Nummer = 3, Bezeichnung = "Erdbeere" } });
            new SQLitePCLMitarbeiterRepository().Save(new List<IBaseEntity> { new Mitarbeiter { Id = 5, Nummer = 5, Nachname = "Berger", Vorname = "Anna" } });
            new SQLitePCLMaschinenRepository().Save(new List<IBaseEntity> { new Maschine { Id = 6, Nummer = 6, Bezeichnung = "Traktor" } });
            // Its valid-since date lies in the past, yet the planting shows in today's group, so
            // the list does not group it by that date.
            new SQLitePCLPflanzungenRepository().KomplettPflanzungSpeichern(new KomplettPflanzung(new Satz { ParzelleId = 1, SorteId = 2, Flaeche = 1, GueltigVon = new DateTime(2016, 10, 15), Nummer = "7" })
            {
                PflanzungMitarbeiter = { new PflanzungMitarbeiter { MitarbeiterId = 5, Stunden = 2 } },
                PflanzungMaschinen = { new PflanzungMaschine { MaschineId = 6, Stunden = 1 } }
            });
            // Set id -1 is the set the planting above was saved with, the set the edit test sees
            // as -1 | A1 - Elsanta - Erdbeere.
            new SQLitePCLKomplettBuchungenRepository().KomplettBuchungSpeichern(new KomplettBuchung
            {
                Buchung = new Buchung { KulturartId = 3, Flaeche = 1, Datum = DateTime.Now, ErnteJahr = DateTime.Today.Year, IstErnte = true },
                BuchungSaetze = new List<BuchungSatz> { new BuchungSatz { SatzId = -1 } },
                BuchungMitarbeiter = new List<BuchungMitarbeiter> { new BuchungMitarbeiter { MitarbeiterId = 5, Stunden = 2 } },
                BuchungMaschinen = new List<BuchungMaschine> { new BuchungMaschine { MaschineId = 6, Stunden = 1 } },
                BuchungErnte = new BuchungErnte { ErtragProHa = 12 }
            });
            // imageButton3 opens the list from the hub, and item list 0 expands its first group,
            // today's.
            host.Execute("click imageButton3");
            host.Execute("item list 0");
            return host;
        }

        [Fact]
        public void BookingAndPlantingOfADayShowInOneGroup()
        {
            var host = OpenListWithWork();
            var screen = host.Screen();

            // Three rows: the day's header with the booking at child 0 and the planting at child
            // 1.
            Assert.Contains("(3 rows)", screen);
            Assert.Contains(DateTime.Today.ToShortDateString(), screen);
            Assert.Contains("[0.0] \"Erdbeere - ", screen);
            Assert.Contains("[0.1] \"A1 - Elsanta - Erdbeere - ", screen);
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// A long press on the booking entry deletes only that booking, so the planting's set
        /// stays; one on the group header deletes the whole day with the set. Both use the same
        /// menu item.
        /// </summary>
        [Theory]
        [InlineData("longitem list 0 0", 1)]
        [InlineData("longitem list 0", 0)]
        public void LongPressDeletesTheEntryOrTheDay(string longPress, int setsLeft)
        {
            var host = OpenListWithWork();

            host.Execute(longPress);
            var screen = host.Execute("menu menu_deleteGroup");

            Assert.Empty(new SQLitePCLBuchungenRepository().GetAllCreatedOnMobileDevice());
            Assert.Equal(setsLeft, new SQLitePCLSaetzeRepository().MobilErzeugteSaetzeHolen().Count);
            Assert.Contains(setsLeft == 0 ? "(0 rows)" : "(1 rows)", screen);
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The planting has a booking, so opening it asks first: yes deletes the booking and opens
        /// the planting screen with its variety selected, no keeps both and stays on the list.
        /// </summary>
        [Theory]
        [InlineData("positive", 0, "[1] \"Elsanta\" (selected)")]
        [InlineData("negative", 1, "(MibelioHatGearbeitetView)")]
        public void PlantingWithBookingsAsksBeforeItOpens(string button, int bookingsLeft, string shown)
        {
            var host = OpenListWithWork();

            var question = host.Execute("item list 0 1");
            var screen = host.Execute("dialog " + button);

            Assert.Contains("dialog \"Pflanzung ändern\"", question);
            Assert.Equal(bookingsLeft, new SQLitePCLBuchungenRepository().GetAllCreatedOnMobileDevice().Count);
            Assert.Contains(shown, screen);
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void EditedBookingOpensWithItsValuesAndKeepsItsId()
        {
            var host = OpenListWithWork();

            var screen = host.Execute("item list 0 0");
            Assert.Contains("\"-1 | A1 - Elsanta - Erdbeere\"", screen);
            Assert.Contains("switch_harvest [x]", screen);
            // Weiter brings the stored yield of 12 into the harvest screen.
            Assert.Contains("ernteErfassen_ErtragProHaInputEditText \"12\"", host.Execute("click button_out"));
            // The hours screens come back filled with the stored employee and machine, so Next on
            // each saves.
            foreach (var command in new[] { "type ernteErfassen_ErtragProHaInputEditText 20", "click ernteErfassen_WeiterButton", "click btnNext", "click btnNext" })
                screen = host.Execute(command);

            Assert.Contains("(MibelioHatGearbeitetView)", screen);
            var booking = Assert.Single(new SQLitePCLBuchungenRepository().GetAllCreatedOnMobileDevice());
            // One booking, still under -1: the edit replaced the stored booking instead of adding
            // one.
            Assert.Equal(-1, booking.Id);
            Assert.Equal(20, new SQLitePCLKomplettBuchungenRepository().KomplettBuchungHolen(-1).BuchungErnte.ErtragProHa);
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void EditedPlantingKeepsItsValidSinceDate()
        {
            var host = OpenListWithWork();

            var screen = "";
            // The question is confirmed, deleting the booking, and the planting passes through its
            // screens unchanged.
            foreach (var command in new[] { "item list 0 1", "dialog positive", "click MibelioIsPlantingMaster_Button_Next", "click btnNext", "click btnNext" })
                screen = host.Execute(command);

            Assert.Contains("(MibelioHatGearbeitetView)", screen);
            Assert.Equal(new DateTime(2016, 10, 15), new SQLitePCLPflanzungenRepository().KomplettPflanzungHolen(-1).Satz.GueltigVon);
            Assert.Empty(host.Crashes);
        }
    }
}
