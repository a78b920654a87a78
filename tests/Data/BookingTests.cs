/*
 * Saves, loads and deletes a complete booking, a booking row with its child lists, through
 * SQLitePCLKomplettBuchungenRepository on a fresh database from DataTestDatabase. A booking saved
 * for the first time is read back under id -1, and deleting it must empty the booking table and
 * every child table. A resave that throws must leave the stored booking as it was, and a booking
 * written through the plain table repositories, as an import does, must still load with its child
 * rows.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// A complete booking through SQLitePCLKomplettBuchungenRepository, as the booking
    /// screens use it.
    /// </summary>
    public class BookingTests
    {
        /// <summary>
        /// Every child table a complete booking writes to; after the delete each must be empty.
        /// </summary>
        static readonly string[] ChildTables = { "BuchungMitarbeiter", "BuchungMaschinen", "BuchungDuengemittel", "BuchungPflanzenschutzmittel",
            "BuchungBenutzerindikationen", "BuchungSaetze", "BuchungErnten", "BuchungBodenmassnahmen" };

        /// <summary>
        /// Fills every part, with IstErnte and IstBodenmassnahme set, so the harvest and
        /// ground-action parts are stored and loaded back too.
        /// </summary>
        static KomplettBuchung NewBooking()
        {
            return new KomplettBuchung
            {
                Buchung = new Buchung { KulturartId = 3, Flaeche = 1.5f, Datum = new DateTime(2016, 5, 3), ErnteJahr = 2016, IstErnte = true, IstBodenmassnahme = true },
                BuchungMitarbeiter = new List<BuchungMitarbeiter> { new BuchungMitarbeiter { MitarbeiterId = 1, Stunden = 2.5f }, new BuchungMitarbeiter { MitarbeiterId = 2, Stunden = 1 } },
                BuchungMaschinen = new List<BuchungMaschine> { new BuchungMaschine { MaschineId = 4, Stunden = 3 }, new BuchungMaschine { MaschineId = 5, Stunden = 0.5f } },
                BuchungDuengemittel = new List<BuchungDuengemittel> { new BuchungDuengemittel { DuengemittelId = 6, MengeProHa = 0.1f, Gesamtmenge = 0.15f } },
                BuchungPflanzenschutzmittel = new List<BuchungPflanzenschutzmittel> { new BuchungPflanzenschutzmittel { PflanzenschutzmittelId = 7, MengeProHa = 2, Gesamtmenge = 3 } },
                BuchungBenutzerindikationen = new List<BuchungBenutzerindikation> { new BuchungBenutzerindikation { BenutzerindikationId = 8, MengeProHa = 1, Gesamtmenge = 1.5f } },
                BuchungSaetze = new List<BuchungSatz> { new BuchungSatz { SatzId = 9 }, new BuchungSatz { SatzId = 10 } },
                BuchungErnte = new BuchungErnte { ErtragProHa = 12.5 },
                BuchungBodenmassnahme = new BuchungBodenmassnahme { Arbeitsbreite = 2.5f, Arbeitstiefe = 0.2f }
            };
        }

        [Fact]
        public void FirstBookingIsSavedLoadedAndDeletedWithAllChildRows()
        {
            DataTestDatabase.Create();
            var repository = new SQLitePCLKomplettBuchungenRepository();

            repository.KomplettBuchungSpeichern(NewBooking());
            // A new booking is read back under id -1.
            var loaded = repository.KomplettBuchungHolen(-1);

            Assert.Equal(new DateTime(2016, 5, 3), loaded.Buchung.Datum);
            Assert.True(loaded.Buchung.IstErnte);
            Assert.Equal(new[] { 1, 2 }, loaded.BuchungMitarbeiter.ConvertAll(e => e.MitarbeiterId));
            // The machine is picked by its id 5, so the check holds in whatever order the rows
            // load.
            Assert.Equal(new[] { 0.5f }, loaded.BuchungMaschinen.FindAll(m => m.MaschineId == 5).ConvertAll(m => m.Stunden));
            Assert.Equal(0.1f, loaded.BuchungDuengemittel[0].MengeProHa);
            Assert.Equal(7, loaded.BuchungPflanzenschutzmittel[0].PflanzenschutzmittelId);
            Assert.Single(loaded.BuchungBenutzerindikationen);
            Assert.Equal(2, loaded.BuchungSaetze.Count);
            Assert.Equal(12.5, loaded.BuchungErnte.ErtragProHa);
            Assert.Equal(0.2f, loaded.BuchungBodenmassnahme.Arbeitstiefe);

            repository.KomplettBuchungLoeschen(-1);

            // Loading the deleted booking must throw, whatever the exception type.
            Assert.ThrowsAny<Exception>(() => repository.KomplettBuchungHolen(-1));
            Assert.Equal(0, DataTestDatabase.Scalar("SELECT COUNT(*) FROM Buchungen"));
            foreach (var table in ChildTables)
                Assert.Equal(0, DataTestDatabase.Scalar("SELECT COUNT(*) FROM " + table));
        }

        [Fact]
        public void FailedResaveKeepsTheStoredBooking()
        {
            DataTestDatabase.Create();
            var repository = new SQLitePCLKomplettBuchungenRepository();
            repository.KomplettBuchungSpeichern(NewBooking());
            var edited = repository.KomplettBuchungHolen(-1);
            // Nulling the set list makes the resave throw NullReferenceException partway through.
            edited.BuchungSaetze = null;

            Assert.Throws<NullReferenceException>(() => repository.KomplettBuchungSpeichern(edited));

            // The stored booking still has both sets, both employees and its one harvest row, so
            // the failed save changed nothing.
            var loaded = repository.KomplettBuchungHolen(-1);
            Assert.Equal(2, loaded.BuchungSaetze.Count);
            Assert.Equal(2, loaded.BuchungMitarbeiter.Count);
            Assert.Equal(1, DataTestDatabase.Scalar("SELECT COUNT(*) FROM BuchungErnten"));
        }

        [Fact]
        public void ImportedBookingWithoutHarvestOrGroundActionLoadsItsChildRows()
        {
            DataTestDatabase.Create();
            // Written with the table repositories under id 5, with a time of day that must survive
            // loading.
            new SQLiteBookingsRepository().Save(new List<IBaseEntity> { new Buchung { Id = 5, KulturartId = 3, Datum = new DateTime(2016, 5, 3, 8, 30, 0) } });
            new SQLiteBookingsEmployeesRepository().Save(new List<IBaseEntity> { new BuchungMitarbeiter { BuchungId = 5, MitarbeiterId = 1, Stunden = 2 } });

            var loaded = new SQLitePCLKomplettBuchungenRepository().KomplettBuchungHolen(5);

            Assert.Equal(new DateTime(2016, 5, 3, 8, 30, 0), loaded.Buchung.Datum);
            // Loading marks such a booking as imported.
            Assert.True(loaded.Buchung.IstImportiert);
            Assert.Single(loaded.BuchungMitarbeiter);
            // With no harvest row, BuchungErnte still loads, with ErtragProHa 0.
            Assert.Equal(0, loaded.BuchungErnte.ErtragProHa);
        }
    }
}
