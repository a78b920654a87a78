/*
 * Stores, per booking, which fertilisers were applied, with the total amount and the amount per
 * hectare, in the BuchungDuengemittel table. Save casts the incoming entities to
 * BuchungDuengemittel and then works on one command: each booking's existing rows are deleted
 * once, before its first entry, and every entry is inserted. GetAll reads every row.
 * GetAllByBookingId reads one booking's rows, joined with Duengemittel. Both readers map columns
 * by position, so each SELECT's column order must match the GetInt32 and GetFloat indexes that
 * follow it.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Used to store bookings fertilizers : BuchungDuengemittel in SQLite database
    /// </summary>
    class SQLiteBookingsFertilizersRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsFertilizersRepository
    {
        /// <summary>
        /// The entries of the current Save call; it is cleared first, so a save sends only its own
        /// entries.
        /// </summary>
        private IList<BuchungDuengemittel> _bookingsFertilizers = new List<BuchungDuengemittel>();

        /// <summary>
        /// Save booking fertilizers
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _bookingsFertilizers.Clear();
            foreach (var item in list)
            {
                // Any item of another entity type throws InvalidCastException here, before any
                // database work starts.
                _bookingsFertilizers.Add((BuchungDuengemittel)item);
            }

            // An empty list opens no statement inside the callback, so nothing is deleted or
            // inserted.
            CreateConnection(command =>
            {
                // A booking's rows are deleted only before its first fertiliser is inserted, so
                // several fertilisers for the same booking are all kept.
                var deletedBookingIds = new HashSet<int>();
                foreach (var element in _bookingsFertilizers)
                {
                    // The four parameters are cleared and added anew on each pass; the DELETE
                    // ignores all but @BuchungId.
                    command.Parameters.Clear();
                    command.Parameters.Add("@BuchungId", DbType.Int32);
                    command.Parameters.Add("@DuengemittelId", DbType.Int32);
                    command.Parameters.Add("@Gesamtmenge", DbType.Decimal);
                    command.Parameters.Add("@MengeProHa", DbType.Decimal);

                    command.CommandText = @"
                        DELETE FROM 
                            BuchungDuengemittel 
                        WHERE 
                            BuchungId = @BuchungId";

                    // The id is set before the check so the DELETE targets this entry's booking;
                    // when the booking was already cleared in this call, the DELETE text is set
                    // but not executed.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;

                    // For entries with bookings 3, 3 and 8, booking 3 is deleted once and booking
                    // 8 once, and all three entries are then inserted.
                    if (deletedBookingIds.Add(element.BuchungId))
                        command.ExecuteNonQuery();

                    command.CommandText = @"
                        INSERT INTO 
                            BuchungDuengemittel (
                                BuchungId, 
                                DuengemittelId, 
                                Gesamtmenge,
                                MengeProHa) 
                            values (
                                @BuchungId, 
                                @DuengemittelId, 
                                @Gesamtmenge, 
                                @MengeProHa)";

                    // BuchungId is set again for the INSERT; the fertiliser id and both amounts
                    // are read only by this statement.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;
                    command.Parameters["@DuengemittelId"].Value = element.DuengemittelId;
                    command.Parameters["@Gesamtmenge"].Value = element.Gesamtmenge;
                    command.Parameters["@MengeProHa"].Value = element.MengeProHa;

                    // Each entry becomes one row, so two entries with the same booking and
                    // fertiliser ids give two rows unless a table constraint rejects the second
                    // one.
                    command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Get all booking fertilizers
        /// </summary>
        public IList<BuchungDuengemittel> GetAll()
        {
            IList<BuchungDuengemittel> bookingsFertilizers = new List<BuchungDuengemittel>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        BuchungId, 
                        DuengemittelId, 
                        Gesamtmenge, 
                        MengeProHa 
                    FROM 
                        BuchungDuengemittel";

                // Columns 2 and 3 are read as float, whatever DbType they were written with.
                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var bookingFertilizers = new BuchungDuengemittel
                        {
                            BuchungId = rdr.GetInt32(0),
                            DuengemittelId = rdr.GetInt32(1),
                            Gesamtmenge = rdr.GetFloat(2),
                            MengeProHa = rdr.GetFloat(3)
                        };

                        bookingsFertilizers.Add(bookingFertilizers);
                    }
                }
            });

            // If the table has no rows, the result is an empty list rather than null.
            return bookingsFertilizers;
        }

        /// <summary>
        /// Get all by booking id
        /// </summary>
        public List<BuchungDuengemittel> GetAllByBookingId(int bookingId)
        {
            List<BuchungDuengemittel> bookingsFertilizers = new List<BuchungDuengemittel>();

            CreateConnection(command =>
            {
                // The inner JOIN drops rows whose DuengemittelId has no match in Duengemittel.
                // This method can therefore return fewer rows for a booking than GetAll holds for
                // it.
                command.CommandText = @"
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

                // The booking id is bound as a parameter, not pasted into the SQL text; an unknown
                // id simply yields an empty list.
                command.Parameters.Add("@bookingId", DbType.Int32);
                command.Parameters["@bookingId"].Value = bookingId;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var bookingFertilizers = new BuchungDuengemittel
                        {
                            BuchungId = reader.GetInt32(0),
                            DuengemittelId = reader.GetInt32(1),
                            Gesamtmenge = reader.GetFloat(2),
                            MengeProHa = reader.GetFloat(3)
                        };

                        // Columns come in the order of the SELECT list: booking, fertiliser,
                        // total, per hectare.
                        bookingsFertilizers.Add(bookingFertilizers);
                    }
                }
            });

            // The concrete List type is returned here, while GetAll returns IList.
            return bookingsFertilizers;
        }
    }
}
