/*
 * Records the hours each machine ran for a booking in BuchungMaschinen. Save casts the entities,
 * then on one command deletes each booking's existing rows once, before its first entry, and
 * inserts every entry. GetAll reads the table back without any filter, mapping columns by
 * position.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    class SQLiteBookingsMachinesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsMachinesRepository
    {
        /// <summary>
        /// The entries of the current Save call; each Save clears it first, so earlier entries are
        /// not written again.
        /// </summary>
        private IList<BuchungMaschine> _bookingsMachines = new List<BuchungMaschine>();

        public void Save(IList<IBaseEntity> list)
        {
            _bookingsMachines.Clear();
            foreach (var item in list)
            {
                // Any other entity type throws InvalidCastException here, before CreateConnection
                // runs.
                _bookingsMachines.Add((BuchungMaschine)item);
            }

            // With an empty list the callback runs no statement.
            CreateConnection(command =>
            {
                // A booking's rows are deleted before its first machine is inserted, so two
                // machines on one booking are both stored.
                var deletedBookingIds = new HashSet<int>();
                foreach(var element in _bookingsMachines)
                {
                    // The previous entry's parameters are cleared before they are added anew.
                    command.Parameters.Clear();
                    command.Parameters.Add("@BuchungId", DbType.Int32);
                    command.Parameters.Add("@MaschineId", DbType.Int32);
                    command.Parameters.Add("@Stunden", DbType.Decimal);

                    command.CommandText = @"
                        DELETE FROM 
                            BuchungMaschinen 
                        WHERE 
                            BuchungId = @BuchungId";

                    // The id is set before the check so the DELETE, when it runs, targets this
                    // entry's booking.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;

                    // For entries (booking 6, machine 1) and (booking 6, machine 2), only the
                    // first triggers the DELETE, and both rows are then inserted.
                    if (deletedBookingIds.Add(element.BuchungId))
                        command.ExecuteNonQuery();

                    command.CommandText = @"
                        INSERT INTO 
                            BuchungMaschinen (
                            BuchungId,
                            MaschineId, 
                            Stunden) 
                        VALUES (
                            @BuchungId,
                            @MaschineId,
                            @Stunden)";

                    // The INSERT reuses the parameter objects; MaschineId and Stunden are read
                    // only by this statement.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;
                    command.Parameters["@MaschineId"].Value = element.MaschineId;
                    command.Parameters["@Stunden"].Value = element.Stunden;

                    command.ExecuteNonQuery();
                }
            });
        }

        public IList<BuchungMaschine> GetAll()
        {
            var bookingMachines = new List<BuchungMaschine>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        BuchungId, 
                        MaschineId, 
                        Stunden 
                    FROM 
                        BuchungMaschinen";

                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var element = new BuchungMaschine();
                        element.BuchungId = rdr.GetInt32(0);
                        element.MaschineId = rdr.GetInt32(1);
                        // Stunden is read as a float, whatever DbType was used to write it.
                        element.Stunden = rdr.GetFloat(2);

                        bookingMachines.Add(element);
                    }
                }
            });

            // An empty table yields an empty list, not null.
            return bookingMachines;
        }
    }
}
