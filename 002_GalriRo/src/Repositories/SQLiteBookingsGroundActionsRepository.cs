/*
 * Keeps a soil-work record per booking, with working width and depth, in BuchungBodenmassnahmen.
 * Save casts the entities and, for each entry, deletes that booking's rows and inserts the entry,
 * all on one command from CreateConnection. GetByBookingId reads the rows of one booking and
 * returns them as a single object.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    class SQLiteBookingsGroundActionsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsGroundActionsRepository
    {
        /// <summary>
        /// Holds the entries of the current Save; each call clears it first, so entries from
        /// earlier saves are not written again.
        /// </summary>
        private IList<BuchungBodenmassnahme> _BuchungBodenmassnahme = new List<BuchungBodenmassnahme>();

        public void Save(IList<IBaseEntity> list)
        {
            _BuchungBodenmassnahme.Clear();
            foreach (var item in list)
            {
                // An item of any other entity type throws InvalidCastException here, before the
                // database is touched.
                _BuchungBodenmassnahme.Add((BuchungBodenmassnahme)item);
            }

            CreateConnection(command =>
            {
                // An empty list leaves the table unchanged.
                foreach(var element in _BuchungBodenmassnahme)
                {
                    // The previous entry's parameters are cleared before they are added anew.
                    command.Parameters.Clear();
                    command.Parameters.Add("@BuchungId", DbType.Int32);
                    // Width and depth are sent as Double, so fractional values survive the round
                    // trip through GetFloat.
                    command.Parameters.Add("@Arbeitsbreite", DbType.Double);
                    command.Parameters.Add("@Arbeitstiefe", DbType.Double);

                    command.CommandText = @"
                        DELETE FROM 
                            BuchungBodenmassnahmen
                        WHERE 
                            BuchungId = @BuchungId";

                    command.Parameters["@BuchungId"].Value = element.BuchungId;

                    // The DELETE runs for every entry, not only for a booking's first one. If the
                    // list holds two entries for booking 4, the second entry's DELETE removes the
                    // row the first one inserted, and only the last entry for that booking
                    // remains.
                    command.ExecuteNonQuery();

                    command.CommandText = @"
                        INSERT INTO 
                            BuchungBodenmassnahmen (
                                BuchungId, 
                                Arbeitsbreite,
                                Arbeitstiefe) 
                            values (
                                @BuchungId, 
                                @Arbeitsbreite, 
                                @Arbeitstiefe)";

                    // BuchungId is set again for the INSERT; width and depth are read only by this
                    // statement.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;
                    command.Parameters["@Arbeitsbreite"].Value = element.Arbeitsbreite;
                    command.Parameters["@Arbeitstiefe"].Value = element.Arbeitstiefe;

                    command.ExecuteNonQuery();
                }
            });
        }

        public BuchungBodenmassnahme GetByBookingId(int buchungId)
        {
            // This default object is what the method returns when no row matches, so callers get
            // an object with default field values instead of null.
            var bookingGroundAction = new BuchungBodenmassnahme();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT
                        [BuchungBodenmassnahmen].[BuchungId],
                        [BuchungBodenmassnahmen].[Arbeitsbreite],
                        [BuchungBodenmassnahmen].[Arbeitstiefe]
                    FROM 
                        [BuchungBodenmassnahmen]
                    WHERE 
                        [BuchungBodenmassnahmen].[BuchungId] = @BuchungId";

                command.Parameters.Add("@BuchungId", DbType.Int32);
                command.Parameters["@BuchungId"].Value = buchungId; 

                using (var rdr = command.ExecuteReader())
                {
                    // If several rows match, each one replaces the previous object, and the last
                    // row read is returned.
                    while (rdr.Read())
                    {
                        bookingGroundAction = new BuchungBodenmassnahme
                        {
                            BuchungId = rdr.GetInt32(0),
                            Arbeitsbreite = rdr.GetFloat(1),
                            Arbeitstiefe = rdr.GetFloat(2)
                        };
                    }
                }
            });

            // Returns either the default object or the last matching row.
            return bookingGroundAction;
        }
    }
}
