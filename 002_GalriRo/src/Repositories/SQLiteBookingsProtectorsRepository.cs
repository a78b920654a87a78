/*
 * Stores which plant protection products were used per booking, with the amount per hectare and
 * the total amount, in BuchungPflanzenschutzmittel. Save replaces the rows of every booking in its
 * list, deleting each booking's rows once before its first insert. Two readers return either all
 * rows or the rows of one booking; they wrap any failure while mapping a row in an exception with
 * a fixed message. InsertBookingProtector and DeleteBookingProtector each handle a single entry or
 * a single booking in a separate CreateConnection call.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Used to store bookings protectors : BuchungPflanzenschutzmittel in SQLite database
    /// </summary>
    class SQLiteBookingsProtectorsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsProtectorsRepository
    {
        /// <summary>
        /// The entries of the current Save call; it is cleared first, so earlier entries are not
        /// written again.
        /// </summary>
        private IList<BuchungPflanzenschutzmittel> _BuchungPflanzenschutzmittel = new List<BuchungPflanzenschutzmittel>();

        /// <summary>
        /// Save booking protectors
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _BuchungPflanzenschutzmittel.Clear();
            foreach (var item in list)
            {
                // An item of any other entity type throws InvalidCastException here, before any
                // SQL runs.
                _BuchungPflanzenschutzmittel.Add((BuchungPflanzenschutzmittel)item);
            }

            // An empty list runs no statement inside the callback.
            CreateConnection(command =>
            {
                // A booking's rows are deleted only before its first entry, so every protector of
                // a booking survives a save.
                var deletedBookingIds = new HashSet<long>();
                foreach(var element in _BuchungPflanzenschutzmittel)
                {
                    // The previous entry's parameters are cleared before they are added anew.
                    command.Parameters.Clear();
                    command.Parameters.Add("@BuchungId", DbType.Int32);
                    command.Parameters.Add("@PflanzenschutzmittelId", DbType.Int32);
                    command.Parameters.Add("@Gesamtmenge", DbType.Decimal);
                    command.Parameters.Add("@MengeProHa", DbType.Decimal);

                    command.CommandText = @"
                        DELETE FROM 
                            BuchungPflanzenschutzmittel 
                        WHERE 
                            BuchungId = @BuchungId";

                    // The id is set before the check so the DELETE targets this entry's booking
                    // whenever it runs.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;

                    // Add returns false for a booking already cleared in this call. Entries for
                    // bookings 12, 12 and 15 therefore delete twice, once per booking, and insert
                    // three rows.
                    if (deletedBookingIds.Add(element.BuchungId))
                        command.ExecuteNonQuery();

                    command.CommandText = @"
                        INSERT INTO 
                            BuchungPflanzenschutzmittel (
                                BuchungId, 
                                PflanzenschutzmittelId, 
                                Gesamtmenge, 
                                MengeProHa) 
                            values (
                                @BuchungId, 
                                @PflanzenschutzmittelId, 
                                @Gesamtmenge, 
                                @MengeProHa)";

                    // The INSERT names its columns, so it does not depend on the column order of
                    // the table.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;
                    command.Parameters["@PflanzenschutzmittelId"].Value = element.PflanzenschutzmittelId;
                    command.Parameters["@Gesamtmenge"].Value = element.Gesamtmenge;
                    command.Parameters["@MengeProHa"].Value = element.MengeProHa;

                    // Each entry becomes one row; two entries with the same booking and product
                    // ids give two rows unless a table constraint rejects the second one.
                    command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Get booking protectors by booking id
        /// </summary>
        public List<BuchungPflanzenschutzmittel> GetBookingProtectorsByBookingId(long id)
        {
            var bookingProtectors = new List<BuchungPflanzenschutzmittel>();

            CreateConnection(command =>
            {
                // MengeProHa comes before Gesamtmenge in this SELECT, and reader indexes 2 and 3
                // follow that order, so the two must be changed together.
                command.CommandText = @"
                    select 
                        BuchungId, 
                        PflanzenschutzmittelId, 
                        MengeProHa, 
                        Gesamtmenge 
                        from 
                    [BuchungPflanzenschutzmittel]
                        where 
                    [BuchungId] = @BuchungId;";

                // Add returns the new parameter, so its Value is set in the same statement; the
                // long id is bound under DbType.Int32.
                command.Parameters.Add("@BuchungId", DbType.Int32).Value = id;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The InvalidCastException clause comes first so cast errors keep their
                        // type, and every other failure is wrapped in a plain Exception. In both
                        // cases the original is kept as the inner exception, and reading stops at
                        // the failing row.
                        try
                        {
                            var rec = new BuchungPflanzenschutzmittel();
                            rec.BuchungId = reader.GetInt32(0);
                            rec.PflanzenschutzmittelId = reader.GetInt32(1);
                            rec.MengeProHa = reader.GetFloat(2);
                            rec.Gesamtmenge = reader.GetFloat(3);
                            bookingProtectors.Add(rec);
                        }
                        catch (InvalidCastException cast_ex)
                        {
                            throw new InvalidCastException("Get booking protectors failed on cast...", cast_ex);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Get booking protectors failed...", ex);
                        }
                    }
                }
            });
            // A booking with no rows gives an empty list.
            return bookingProtectors;
        }

        /// <summary>
        /// Get all booking protectors
        /// </summary>
        public IList<BuchungPflanzenschutzmittel> GetAll()
        {
            var bookingProtectors = new List<BuchungPflanzenschutzmittel>();

            CreateConnection(command =>
            {
                // This uses the same column order as the per-booking query, so indexes 2 and 3
                // again mean MengeProHa and Gesamtmenge.
                command.CommandText = "select BuchungId, PflanzenschutzmittelId, MengeProHa, Gesamtmenge from [BuchungPflanzenschutzmittel]";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A failure on any row aborts the whole read, so no partial list is
                        // returned.
                        try
                        {
                            var rec = new BuchungPflanzenschutzmittel();
                            rec.BuchungId = reader.GetInt32(0);
                            rec.PflanzenschutzmittelId = reader.GetInt32(1);
                            rec.MengeProHa = reader.GetFloat(2);
                            rec.Gesamtmenge = reader.GetFloat(3);
                            bookingProtectors.Add(rec);
                        }
                        catch (InvalidCastException cast_ex)
                        {
                            throw new InvalidCastException("Get booking protectors failed on cast...", cast_ex);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Get booking protectors failed...", ex);
                        }
                    }
                }
            });

            // An empty table gives an empty list.
            return bookingProtectors;
        }

        /// <summary>
        /// Insert or replace booking protector
        /// </summary>
        public void InsertBookingProtector(BuchungPflanzenschutzmittel bookingProtector)
        {
            CreateConnection(command =>
            {
                // With no column list, the four values fill the table's columns in their declared
                // order, so that order must be booking, product, per hectare, total. The REPLACE
                // part takes effect only when a row conflicts on a unique or primary key; without
                // one, this is a plain insert.
                command.CommandText = "insert or replace into [BuchungPflanzenschutzmittel] values(@BuchungId, @PflanzenschutzmittelId,@MengeProHa,@Gesamtmenge);";

                command.Parameters.Add("@BuchungId", DbType.Int32).Value = bookingProtector.BuchungId;
                command.Parameters.Add("@PflanzenschutzmittelId", DbType.Int32).Value = bookingProtector.PflanzenschutzmittelId;
                // Both amounts are bound as Single here, while Save binds them as Decimal.
                command.Parameters.Add("@MengeProHa", DbType.Single).Value = bookingProtector.MengeProHa;
                command.Parameters.Add("@Gesamtmenge", DbType.Single).Value = bookingProtector.Gesamtmenge;

                // Each call uses its own CreateConnection, so inserting many entries this way runs
                // one connection callback per entry.
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Delete booking protector
        /// </summary>
        public void DeleteBookingProtector(long bookingId)
        {
            CreateConnection(command =>
            {
                // Removes every row of the booking, whatever the product; a booking with no rows
                // is not an error, because ExecuteNonQuery just affects zero rows.
                command.CommandText = "delete from [BuchungPflanzenschutzmittel] where [BuchungId] = @BuchungId;";

                // The long bookingId is bound under DbType.Int32, like the reader's parameter.
                command.Parameters.Add("@BuchungId", DbType.Int32).Value = bookingId;

                command.ExecuteNonQuery();
            });
        }
    }
}
