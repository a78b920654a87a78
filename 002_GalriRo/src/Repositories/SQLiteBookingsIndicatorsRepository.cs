/*
 * Replaces the user-defined indication entries of bookings in BuchungBenutzerindikationen and
 * reads them all back. Save works in two passes on one command. First it deletes the rows of every
 * distinct booking id in the list; then it inserts every entry, so entries of the same booking
 * never delete one another. GetAll maps each row by column position.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Access to user-defined indications per booking in BuchungBenutzerindikationen; a save
    /// replaces the rows of each booking in the list.
    /// </summary>
    class SQLiteBookingsIndicatorsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsIndicatorsRepository
    {
        private IList<BuchungBenutzerindikation> _bookingsIndicators = new List<BuchungBenutzerindikation>();

        public void Save(IList<IBaseEntity> list)
        {
            // The list is read directly, without copying it into the field. An empty list runs
            // neither the delete pass nor the insert pass.
            CreateConnection(command =>
            {
                command.CommandText = "DELETE FROM BuchungBenutzerindikationen WHERE BuchungId = @BuchungId";
                command.Parameters.Add("@BuchungId", DbType.Int32);
                // Distinct runs each booking's DELETE once; entries for bookings 2, 2 and 9 issue
                // two DELETEs. Cast throws InvalidCastException when enumeration reaches an item
                // of another type, and by then DELETEs for ids seen earlier may already have run.
                foreach (var bookingId in list.Cast<BuchungBenutzerindikation>().Select(e => e.BuchungId).Distinct())
                {
                    command.Parameters["@BuchungId"].Value = bookingId;
                    command.ExecuteNonQuery();
                }

                // The @BuchungId parameter from the delete pass stays on the command and is
                // reused; only the three extra parameters are added here.
                command.CommandText = "INSERT INTO BuchungBenutzerindikationen (BuchungId, BenutzerindikationId, Gesamtmenge, MengeProHa) VALUES (@BuchungId, @BenutzerindikationId, @Gesamtmenge, @MengeProHa)";
                command.Parameters.Add("@BenutzerindikationId", DbType.Int32);
                command.Parameters.Add("@Gesamtmenge", DbType.Double);
                command.Parameters.Add("@MengeProHa", DbType.Double);
                // Declaring the element type in foreach casts each item, so a wrong type throws at
                // that point.
                foreach (BuchungBenutzerindikation element in list)
                {
                    // Every parameter is overwritten on each pass, so no value leaks from one
                    // entry into the next.
                    command.Parameters["@BuchungId"].Value = element.BuchungId;
                    command.Parameters["@BenutzerindikationId"].Value = element.BenutzerindikationId;
                    command.Parameters["@Gesamtmenge"].Value = element.Gesamtmenge;
                    command.Parameters["@MengeProHa"].Value = element.MengeProHa;
                    command.ExecuteNonQuery();
                }
            });
        }

        public IList<BuchungBenutzerindikation> GetAll()
        {
            var bookingIndicators = new List<BuchungBenutzerindikation>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        BuchungId, 
                        BenutzerindikationId, 
                        Gesamtmenge, 
                        MengeProHa 
                    FROM 
                        BuchungBenutzerindikationen";

                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var element = new BuchungBenutzerindikation();
                        element.BuchungId = rdr.GetInt32(0);
                        element.BenutzerindikationId = rdr.GetInt32(1);
                        element.Gesamtmenge = rdr.GetFloat(2);
                        // Both amounts come back as float, although they were bound as Double when
                        // written.
                        element.MengeProHa = rdr.GetFloat(3);

                        bookingIndicators.Add(element);
                    }
                }
            });

            // An empty table gives an empty list.
            return bookingIndicators;
        }
    }
}
