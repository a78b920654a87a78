using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Booking-set repository on a raw command; the field holds the entries of the current Save
    /// call only.
    /// </summary>
    class SQLiteBookingsSetsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsSetsRepository
    {
        IList<BuchungSatz> _bookingsSets = new List<BuchungSatz>();

        public void Save(IList<IBaseEntity> list)
        {
            _bookingsSets.Clear();
            foreach (IBaseEntity entity in list)
            {
                _bookingsSets.Add((BuchungSatz)entity);
            }

            this.CreateConnection(command =>
            {
                // Only the entries of this call are written; the field was cleared first.
                var deletedBookingIds = new HashSet<int>();
                foreach (BuchungSatz bookingSet in _bookingsSets)
                {
                    // Both parameters are cleared and added again for every entry.
                    command.Parameters.Clear();
                    command.Parameters.Add("@BuchungId", DbType.Int32);
                    command.Parameters.Add("@SatzId", DbType.Int32);

                    // Old links for the booking are deleted before its first set only, so each
                    // booking keeps every set given in the list.
                    command.CommandText = @"
                        DELETE FROM 
                            BuchungSaetze 
                        WHERE 
                            BuchungId = @BuchungId";
                    command.Parameters["@BuchungId"].Value = bookingSet.BuchungId;
                    if (deletedBookingIds.Add(bookingSet.BuchungId))
                        command.ExecuteNonQuery();

                    command.CommandText = @"
                        INSERT INTO 
                            BuchungSaetze (
                                BuchungId, 
                                SatzId) 
                            values (
                                @BuchungId, 
                                @SatzId)";
                    command.Parameters["@BuchungId"].Value = bookingSet.BuchungId;
                    command.Parameters["@SatzId"].Value = bookingSet.SatzId;

                    command.ExecuteNonQuery();
                }
            });
        }

        public IList<BuchungSatz> GetAll()
        {
            List<BuchungSatz> bookingSets = new List<BuchungSatz>();

            this.CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        BuchungId,
                        SatzId
                    FROM 
                        BuchungSaetze";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var bookingSet = new BuchungSatz();
                        // Columns are read by position, so the order in the SELECT must stay
                        // BuchungId then SatzId.
                        bookingSet.BuchungId = reader.GetInt32(0);
                        bookingSet.SatzId = reader.GetInt32(1);
                        bookingSets.Add(bookingSet);
                    }
                }
            });

            return bookingSets;
        }
    }
}
