/*
 * Writes and reads the hours each employee spent on a booking, kept as rows of BuchungMitarbeiter.
 * Save casts the incoming entities and then works on one command from CreateConnection. For each
 * booking, the first entry triggers a DELETE of that booking's rows, and every entry is then
 * inserted. AlleBuchungMitarbeiterHolen reads the whole table back without any filter.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Save serves IRepository&lt;IBaseEntity&gt;, but the list it gets must hold only
    /// BuchungMitarbeiter items.
    /// </summary>
    class SQLiteBookingsEmployeesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBuchungMitarbeiterRepository
    {
        /// <summary>
        /// The items of the current Save call; each Save clears it first, so it writes only its
        /// own list.
        /// </summary>
        private IList<BuchungMitarbeiter> _bookingsEmployees = new List<BuchungMitarbeiter>();

        public void Save(IList<IBaseEntity> list)
        {
            _bookingsEmployees.Clear();
            foreach (var item in list)
            {
                // The cast throws InvalidCastException for any other entity type before
                // CreateConnection is reached, so a mixed list writes nothing to the database.
                _bookingsEmployees.Add((BuchungMitarbeiter)item);
            }

            // An empty list still reaches CreateConnection, but no statement runs inside it.
            CreateConnection(command =>
            {
                // The DELETE runs only for the first element of each booking, so every entry of a
                // booking is kept.
                var deletedBookingIds = new HashSet<int>();
                foreach(var element in _bookingsEmployees)
                {
                    // The previous pass's parameters are cleared and the three added anew; values
                    // are set by name.
                    command.Parameters.Clear();
                    command.Parameters.Add("@BuchungId", DbType.Int32);
                    command.Parameters.Add("@MitarbeiterId", DbType.Int32);
                    command.Parameters.Add("@Stunden", DbType.Decimal);

                    command.CommandText = @"
                        DELETE FROM 
                            BuchungMitarbeiter 
                        WHERE 
                            BuchungId = @BuchungId";

                    // The id is set before the check, so the DELETE targets this entry's booking
                    // when it runs; for a booking already cleared the statement is prepared but
                    // skipped.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;

                    // HashSet.Add returns false for an id already seen. For example, entries
                    // (5,1), (5,2) and (7,1) delete booking 5 once and booking 7 once, and then
                    // all three rows are inserted.
                    if (deletedBookingIds.Add(element.BuchungId))
                        command.ExecuteNonQuery();

                    command.CommandText = @"
                        INSERT INTO 
                            BuchungMitarbeiter (
                                BuchungId, 
                                MitarbeiterId, 
                                Stunden) 
                            values (
                                @BuchungId, 
                                @MitarbeiterId, 
                                @Stunden)";

                    // The INSERT reuses the same three parameter objects; MitarbeiterId and
                    // Stunden are read only by this statement.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;
                    command.Parameters["@MitarbeiterId"].Value = element.MitarbeiterId;
                    command.Parameters["@Stunden"].Value = element.Stunden;

                    command.ExecuteNonQuery();
                }
            });
        }

        public IList<BuchungMitarbeiter> AlleBuchungMitarbeiterHolen()
        {
            var bookingEmployees = new List<BuchungMitarbeiter>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        BuchungId, 
                        MitarbeiterId, 
                        Stunden 
                    FROM 
                        BuchungMitarbeiter";

                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var element = new BuchungMitarbeiter();
                        element.BuchungId = rdr.GetInt32(0);
                        element.MitarbeiterId = rdr.GetInt32(1);
                        // Stunden comes back as a float, whatever DbType was used when it was
                        // written.
                        element.Stunden = rdr.GetFloat(2);
                        bookingEmployees.Add(element);
                    }
                }
            });

            // An empty table yields an empty list, not null.
            return bookingEmployees;
        }
    }
}
