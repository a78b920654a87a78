/*
 * Reads the booking indicator links through the shared connection callback, and refuses every Save
 * call, so this table can only be loaded here.
 */
using Newtonsoft.Json;
using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungBenutzerindikationenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsIndicatorsRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            throw new NotSupportedException();
        }

        public IList<BuchungBenutzerindikation> GetAll()
        {
            List<BuchungBenutzerindikation> buchungBenutzerindikation = new List<BuchungBenutzerindikation>();

            // The callback replaces the captured local with all rows of the table; if the callback
            // never runs, the empty list created above is returned.
            this.VerbindungHerstellen(verbindung =>
            {
                buchungBenutzerindikation = verbindung.Table<BuchungBenutzerindikation>().ToList();
            });

            return buchungBenutzerindikation;
        }
    }
}
