/*
 * Keeps planting-machine rows: read all or by satzId, insert one, save a list, or delete one by id
 * or all.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IPlantingsMachinesRepository
    {
        IList<PflanzungMaschine> GetAll();

        void DeleteById(int id);

        void DeleteAll();

        void Insert(PflanzungMaschine plantingMachine);

        IList<PflanzungMaschine> PflanzungMaschineAnhandSatzIdHolen(int satzId);

        void PflanzungMaschinenSpeichern(IList<PflanzungMaschine> pflanzungMaschinen);
    }
}
