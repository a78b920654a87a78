/*
 * Reads and writes booking-fertilizer link rows in SQLite through the base class's
 * VerbindungHerstellen callback. Save overwrites the whole table with the given list. GetAll reads
 * every row. GetAllByBookingId returns one booking's rows whose fertilizer also exists in
 * Duengemittel.
 */
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using SQLite.Net;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungDuengemittelRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsFertilizersRepository
    {
        private IList<BuchungDuengemittel> _bookingsFertilizers = new List<BuchungDuengemittel>();

        public void Save(IList<IBaseEntity> list)
        {
            var buchungDuengemittel = new List<BuchungDuengemittel>();

            foreach (IBaseEntity iBaseEntity in list)
            {
                // The cast throws InvalidCastException for any entity that is not a
                // BuchungDuengemittel, before any row is deleted.
                buchungDuengemittel.Add((BuchungDuengemittel)iBaseEntity);
            }

            VerbindungHerstellen(verbindung =>
            {
                // Deleting and then inserting leaves the table holding exactly the given list, so
                // an empty list empties the table.
                verbindung.DeleteAll<BuchungDuengemittel>();
                verbindung.InsertAll(buchungDuengemittel);
            });
        }

        public IList<BuchungDuengemittel> GetAll()
        {
            IList<BuchungDuengemittel> buchungDuengemittel = new List<BuchungDuengemittel>();

            VerbindungHerstellen(verbindung =>
            {
                buchungDuengemittel = verbindung.Table<BuchungDuengemittel>().ToList();
            });

            return buchungDuengemittel;
        }

        public List<BuchungDuengemittel> GetAllByBookingId(int bookingId)
        {
            var buchungDuengemittel = new List<BuchungDuengemittel>();

            VerbindungHerstellen(verbindung =>
            {
                // The inner join drops link rows whose DuengemittelId has no Duengemittel row, and
                // only the four link columns are selected.
                string query = @"
                    SELECT 
                      [BuchungDuengemittel].[BuchungId], 
                      [BuchungDuengemittel].[DuengemittelId], 
                      [BuchungDuengemittel].[Gesamtmenge], 
                      [BuchungDuengemittel].[MengeProHa] 
                    FROM 
                        [BuchungDuengemittel]
                    JOIN 
                        [Duengemittel]
                    ON 
                        [BuchungDuengemittel].[DuengemittelId] = [Duengemittel].[DuengemittelId]
                    WHERE 
                    [BuchungDuengemittel].[BuchungId] = @bookingId;";

                // bookingId is bound as the query's only argument to @bookingId.
                buchungDuengemittel = verbindung.Query<BuchungDuengemittel>(query, bookingId).ToList();
            });

            return buchungDuengemittel;
        }
    }
}
