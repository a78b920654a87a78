using Mono.Data.Sqlite;
using GalriRo.Database;
using GalriRo.DataStructures;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Read-only access to user-defined indications per booking; this class writes nothing to
    /// BuchungBenutzerindikationen.
    /// </summary>
    class SQLiteBookingsIndicatorsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsIndicatorsRepository
    {
        private IList<BuchungBenutzerindikation> _bookingsIndicators = new List<BuchungBenutzerindikation>();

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
                    // Columns are read by position, so the SELECT order BuchungId,
                    // BenutzerindikationId, Gesamtmenge, MengeProHa must match these indexes.
                    while (rdr.Read())
                    {
                        var element = new BuchungBenutzerindikation();
                        element.BuchungId = rdr.GetInt32(0);
                        element.BenutzerindikationId = rdr.GetInt32(1);
                        element.Gesamtmenge = rdr.GetFloat(2);
                        element.MengeProHa = rdr.GetFloat(3);

                        bookingIndicators.Add(element);
                    }
                }
            });

            return bookingIndicators;
        }
    }
}
