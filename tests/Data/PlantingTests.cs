/*
 * Saves complete plantings through SQLitePCLPflanzungenRepository after MasterData has stored one
 * Parzelle, Sorte and Kulturart, then loads them back by Satz id. The checks cover the Satz
 * fields, the derived Bezeichnung, and the PflanzungMitarbeiter and PflanzungMaschinen rows. New
 * plantings get negative ids counting down from -1, so two saves give -1 and -2, and saving a
 * loaded planting again gives it -3.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// A complete planting through SQLitePCLPflanzungenRepository, as the planting
    /// presenter saves and resumes it.
    /// </summary>
    public class PlantingTests
    {
        /// <summary>
        /// Ids match NewPlanting: Parzelle 1, and Sorte 2, whose KulturartId is 3. The three
        /// Bezeichnung values make up the label the tests expect.
        /// </summary>
        internal static void MasterData()
        {
            new SQLitePCLParzellenRepository().Save(new List<IBaseEntity> { new Parzelle { Id = 1, Nummer = 1, Bezeichnung = "A1", Flaeche = 2 } });
            new SQLitePCLSortenRepository().Save(new List<IBaseEntity> { new Sorte { Id = 2, KulturartId = 3, Nummer = 2, Bezeichnung = "Elsanta" } });
            new SQLitePCLKulturartenRepository().Save(new List<IBaseEntity> { new Kulturart { Id = 3, Nummer = 3, Bezeichnung = "Erdbeere" } });
        }

        /// <summary>
        /// Built fresh on each call, so a test that changes the lists does not affect another. The
        /// Satz is given no Id, leaving the repository to assign one.
        /// </summary>
        static KomplettPflanzung NewPlanting()
        {
            return new KomplettPflanzung(new Satz { ParzelleId = 1, SorteId = 2, Flaeche = 1.5f, Gesamtmenge = 300, MengeProHa = 200, GueltigVon = new DateTime(2016, 4, 1), Nummer = "7" })
            {
                PflanzungMitarbeiter = new List<PflanzungMitarbeiter> { new PflanzungMitarbeiter { MitarbeiterId = 1, Stunden = 2.5f }, new PflanzungMitarbeiter { MitarbeiterId = 2, Stunden = 1 } },
                PflanzungMaschinen = new List<PflanzungMaschine> { new PflanzungMaschine { MaschineId = 4, Stunden = 3 } }
            };
        }

        [Fact]
        public void PlantingIsSavedWithNegativeIdAndLabelAndLoaded()
        {
            DataTestDatabase.Create();
            MasterData();
            var repository = new SQLitePCLPflanzungenRepository();

            // -1 is the id the first new planting receives.
            repository.KomplettPflanzungSpeichern(NewPlanting());
            var loaded = repository.KomplettPflanzungHolen(-1);

            // The expected label joins the Bezeichnung of Parzelle, Sorte and Kulturart with " -
            // ", none of which was set on the Satz passed in.
            Assert.Equal("A1 - Elsanta - Erdbeere", loaded.Satz.Bezeichnung);
            Assert.Equal(new DateTime(2016, 4, 1), loaded.Satz.GueltigVon);
            Assert.Equal("7", loaded.Satz.Nummer);
            Assert.Equal(1.5f, loaded.Satz.Flaeche);
            Assert.Equal(new[] { 1, 2 }, loaded.PflanzungMitarbeiter.ConvertAll(e => e.MitarbeiterId));
            Assert.Equal(4, Assert.Single(loaded.PflanzungMaschinen).MaschineId);
            // The new Satz is also found through Kulturart 3, which it reaches only via its
            // Sorte's KulturartId.
            Assert.Single(new SQLitePCLSaetzeRepository().SatzAnhandKulturIdHolen(3));
        }

        [Fact]
        public void EditWithAMissingVarietyKeepsTheStoredPlanting()
        {
            DataTestDatabase.Create();
            MasterData();
            var repository = new SQLitePCLPflanzungenRepository();
            repository.KomplettPflanzungSpeichern(NewPlanting());
            var edited = repository.KomplettPflanzungHolen(-1);
            // No Sorte with id 99 is stored, so the next save is expected to throw.
            edited.Satz.SorteId = 99;

            Assert.ThrowsAny<Exception>(() => repository.KomplettPflanzungSpeichern(edited));

            // The old label still loads under -1, so the failed save left the stored planting as
            // it was.
            Assert.Equal("A1 - Elsanta - Erdbeere", repository.KomplettPflanzungHolen(-1).Satz.Bezeichnung);
        }

        [Fact]
        public void EditedPlantingWithANewIdLeavesNoRowsUnderItsOldId()
        {
            DataTestDatabase.Create();
            MasterData();
            var repository = new SQLitePCLPflanzungenRepository();
            repository.KomplettPflanzungSpeichern(NewPlanting());
            repository.KomplettPflanzungSpeichern(NewPlanting());

            var edited = repository.KomplettPflanzungHolen(-1);
            // Saving the loaded -1 planting stores it under a new id and updates the same object's
            // Satz.Id to -3, one below the -2 of the second save.
            repository.KomplettPflanzungSpeichern(edited);

            Assert.Equal(-3, edited.Satz.Id);
            Assert.Equal(2, repository.KomplettPflanzungHolen(-3).PflanzungMitarbeiter.Count);
            // Neither child table may keep rows under the old id; the two counts must add up to
            // zero.
            Assert.Equal(0, DataTestDatabase.Scalar("SELECT COUNT(*) FROM PflanzungMitarbeiter WHERE SatzId = -1") + DataTestDatabase.Scalar("SELECT COUNT(*) FROM PflanzungMaschinen WHERE SatzId = -1"));
        }

        [Fact]
        public void PlantingWithoutMachinesIsSaved()
        {
            DataTestDatabase.Create();
            MasterData();
            var planting = NewPlanting();
            // An empty machine list must not stop the two employee rows from being saved.
            planting.PflanzungMaschinen.Clear();

            new SQLitePCLPflanzungenRepository().KomplettPflanzungSpeichern(planting);

            Assert.Equal(2, DataTestDatabase.Scalar("SELECT COUNT(*) FROM PflanzungMitarbeiter WHERE SatzId = -1"));
        }
    }
}
