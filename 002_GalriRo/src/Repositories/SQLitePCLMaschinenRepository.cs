/*
 * Reads and replaces Maschine rows through the VerbindungHerstellen callback of
 * SQLitePCLRepositoryBase. Save swaps the whole table for a given list. The read methods return
 * the full table, the machines linked to one booking through BuchungMaschinen, or one machine by
 * Id. Each method assigns its result to a local inside the callback and returns that local
 * afterwards.
 */
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLMaschinenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IMachinesRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            // Every entry is cast to Maschine before the connection is used, so a non-Maschine
            // entry throws InvalidCastException before any row is deleted.
            List<Maschine> maschinen = new List<Maschine>();

            foreach (var baseEntity in list)
            {
                maschinen.Add((Maschine)baseEntity);
            }

            VerbindungHerstellen(verbindung =>
            {
                // The table is emptied first, so after Save it holds exactly the given list, and
                // an empty list leaves it empty.
                verbindung.DeleteAll<Maschine>();
                verbindung.InsertAll(maschinen, true);
            });
        }

        public List<Maschine> GetAll()
        {
            List<Maschine> maschinen = new List<Maschine>();
            VerbindungHerstellen(verbindung =>
            {
                maschinen =
                    verbindung.Table<Maschine>().ToList();
            });
            return maschinen;
        }

        public List<Maschine> GetAllByBookingId(int bookingId)
        {
            List<Maschine> maschinen = new List<Maschine>();
            VerbindungHerstellen(verbindung =>
            {
                const string query = @"
                    SELECT 
                       [Maschinen].[MaschineId], 
                       [Maschinen].[Nummer], 
                       [Maschinen].[Bezeichnung]
                    FROM 
                        [BuchungMaschinen]
                    JOIN 
                        [Maschinen]
                    ON 
                        [BuchungMaschinen].[MaschineId] = [Maschinen].[MaschineId]
                    WHERE 
                    [BuchungMaschinen].[BuchungId] = @bookingId;";

                // The bookingId argument binds by position to the single parameter in the query.
                maschinen =
                    verbindung.Query<Maschine>(query, bookingId).ToList();
            });
            return maschinen;
        }

        public Maschine GetById(int id)
        {
            Maschine maschine = new Maschine();
            VerbindungHerstellen(verbindung =>
            {
                maschine = verbindung.Get<Maschine>(m => m.Id.Equals(id));
            });
            return maschine;
        }
    }
}
