/*
 * Keeps planting-employee rows: read all or by satzId, insert one, save a list, or delete one by
 * id or all of them.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IPlantingsEmployeesRepository
    {
        IList<PflanzungMitarbeiter> GetAll();

        void DeleteById(int id);

        void DeleteAll();

        void Insert(PflanzungMitarbeiter plantingEmployee);

        IList<PflanzungMitarbeiter> PflanzungMitarbeiterAnhandSatzIdHolen(int satzId);

        void PflanzungMitarbeiterSpeichern(IList<PflanzungMitarbeiter> pflanzungMitarbeiter);
    }
}
