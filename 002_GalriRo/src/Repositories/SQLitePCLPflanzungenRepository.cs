/*
 * Assembles and stores a planting made of a Satz record plus its staff and machine link rows, and
 * hands each part to its own repository. Saving writes the Satz first so that its possibly new Id
 * can be copied onto every child row before those rows are stored. Loading queries all three parts
 * by the same satzId. Deleting removes the Satz and its link rows with direct SQL.
 */
using System.Linq;
using GalriRo.DataStructures;
using SQLite.Net;

namespace GalriRo.Repositories
{
    class SQLitePCLPflanzungenRepository : SQLitePCLRepositoryBase, IKomplettPflanzungenRepository
    {
        private ISaetzeRepository _saetzeRepository = new SQLitePCLSaetzeRepository();
        private IPlantingsEmployeesRepository _pflanzungMitarbeiterRepository = new SQLitePCLPflanzungMitarbeiterRepository();
        private IPlantingsMachinesRepository _pflanzungMaschinenRepository = new SQLitePCLPflanzungMaschinenRepository();


        public KomplettPflanzung KomplettPflanzungHolen(int satzId)
        {
            return new KomplettPflanzung()
            {
                Satz = _saetzeRepository.SatzAnhandSatzIdHolen(satzId),
                PflanzungMitarbeiter = _pflanzungMitarbeiterRepository.PflanzungMitarbeiterAnhandSatzIdHolen(satzId).ToList(),
                PflanzungMaschinen = _pflanzungMaschinenRepository.PflanzungMaschineAnhandSatzIdHolen(satzId).ToList()
            };
        }

        public void KomplettPflanzungSpeichern(KomplettPflanzung pflanzung)
        {
            // The Id is read before SatzSpeichern because the check below compares it with the Id
            // after saving.
            int alteSatzId = pflanzung.Satz.Id;
            _saetzeRepository.SatzSpeichern(pflanzung.Satz);

            // A saved record that got a new Id leaves no staff or machine rows under its old Id.
            if (alteSatzId != 0 && alteSatzId != pflanzung.Satz.Id)
                KomplettPflanzungLoeschen(alteSatzId);

            // The children take the Id set by saving, so they point at the stored Satz; a null
            // list throws here.
            pflanzung.PflanzungMitarbeiter.ForEach(pm => pm.SatzId = pflanzung.Satz.Id);
            pflanzung.PflanzungMaschinen.ForEach(pm => pm.SatzId = pflanzung.Satz.Id);

            _pflanzungMaschinenRepository.PflanzungMaschinenSpeichern(pflanzung.PflanzungMaschinen);
            _pflanzungMitarbeiterRepository.PflanzungMitarbeiterSpeichern(pflanzung.PflanzungMitarbeiter);
        }

        /// <summary>
        /// Deletes the Satz and its machine and staff rows by satzId, and an id without rows
        /// deletes nothing.
        /// </summary>
        public void KomplettPflanzungLoeschen(int satzId)
        {
            VerbindungHerstellen(verbindung =>
            {
                verbindung.Query<Satz>("delete from [Saetze] where SatzId = ?", satzId);
                verbindung.Query<PflanzungMaschine>("delete from [PflanzungMaschinen] where SatzId = ?", satzId);
                verbindung.Query<PflanzungMitarbeiter>("delete from [PflanzungMitarbeiter] where SatzId = ?", satzId);
            });
        }
    }
}
