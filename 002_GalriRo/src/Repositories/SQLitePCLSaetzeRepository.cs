/*
 * Reads and writes plantings (Satz rows) through the sqlite-net ORM, each method running inside
 * VerbindungHerstellen from the base class. Reads return lists or single objects from the Saetze
 * table, and some filter by culture through a join on Sorten. Saving gives the set a new negative
 * id, so sets created on the device are the ones MobilErzeugteSaetzeHolen returns.
 */
using GalriRo.DataStructures;
using SQLite.Net;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    internal class SQLitePCLSaetzeRepository : SQLitePCLRepositoryBase, ISaetzeRepository
    {
        public IList<Satz> AlleSaetzeHolen()
        {
            List<Satz> saetze = new List<Satz>();

            VerbindungHerstellen(verbindung =>
            {
                saetze = verbindung.Table<Satz>().ToList();
            }
            );

            return saetze;
        }

        public List<Satz> MobilErzeugteSaetzeHolen()
        {
            List<Satz> saetze = new List<Satz>();

            VerbindungHerstellen(verbindung =>
            {
                saetze = verbindung.Table<Satz>().Where(s => s.Id < 0).ToList();
            }
            );

            return saetze;
        }

        public Satz SatzAnhandSatzIdHolen(int satzId)
        {
            Satz satz = new Satz();

            VerbindungHerstellen(verbindung =>
            {
                // Find returns null when no row has this key, so the new Satz above is replaced
                // and the caller gets null.
                satz = verbindung.Find<Satz>(satzId);
            }
            );

            return satz;
        }

        /// <summary>
        /// Sets of one culture, found through their variety.
        /// </summary>
        public List<Satz> SatzAnhandKulturIdHolen(int kulturId)
        {
            List<Satz> saetze = new List<Satz>();

            VerbindungHerstellen(verbindung =>
            {
                // The ? placeholder is bound positionally to kulturId.
                saetze = verbindung.Query<Satz>(@"
                    SELECT [Saetze].*
                    FROM [Sorten] JOIN [Saetze] ON [Sorten].[SorteId] = [Saetze].[SorteId]
                    WHERE [Sorten].[KulturartId] = ?", kulturId);
            });

            return saetze;
        }

        /// <summary>
        /// Sets of one culture that at least one booking uses, each once.
        /// </summary>
        public List<Satz> SaetzeMitMindestensEinerBuchungHolen(int kulturId)
        {
            List<Satz> saetze = new List<Satz>();

            VerbindungHerstellen(verbindung =>
            {
                // The inner joins keep only sets that have a BuchungSaetze row whose booking
                // exists in Buchungen. GROUP BY on SatzId folds a set used by several bookings
                // into one row.
                saetze = verbindung.Query<Satz>(@"
                    SELECT [Saetze].*
                    FROM [Buchungen]
                    INNER JOIN [BuchungSaetze] ON [Buchungen].[BuchungId] = [BuchungSaetze].[BuchungId]
                    INNER JOIN [Saetze] ON [BuchungSaetze].[SatzId] = [Saetze].[SatzId]
                    INNER JOIN [Sorten] ON [Saetze].[SorteId] = [Sorten].[SorteId]
                    WHERE [Sorten].[KulturartId] = ?
                    GROUP BY [Saetze].[SatzId]", kulturId);
            });

            return saetze;
        }

        public void SatzSpeichern(Satz satz)
        {
            VerbindungHerstellen(verbindung => verbindung.RunInTransaction(() =>
            {
                // The old row is deleted by primary key before the minimum is read, so its own id
                // does not count toward the new one.
                verbindung.Delete(satz);

                // wenn kein negativer Wert in der Tabelle ist, dann ist vergebniss -1, sonst ist vergeben -2 oder noch kleiner
                int minID = verbindung.Table<Satz>().AsEnumerable().Select(s => s.Id).DefaultIfEmpty(0).Min();
                // With ids 4 and 9 the minimum is 4, so the new id is -1. With ids 3, -1 and -4 it
                // is -5, and an empty table gives the default 0 and so -1.
                satz.Id = minID > 0 ? -1 : minID - 1;

                // Get throws if the plot, variety or crop does not exist. The transaction then
                // takes back the delete above, so the old row is kept.
                Parzelle parzelle = verbindung.Get<Parzelle>(p => p.Id.Equals(satz.ParzelleId));
                Sorte sorte = verbindung.Get<Sorte>(s => s.Id.Equals(satz.SorteId));
                Kulturart kulturart = verbindung.Get<Kulturart>(k => k.Id.Equals(sorte.KulturartId));

                // For a plot "Beet 1", variety "Roma" and crop "Tomate", the name becomes "Beet 1
                // - Roma - Tomate".
                satz.Bezeichnung = string.Format("{0} - {1} - {2}", parzelle.Bezeichnung, sorte.Bezeichnung, kulturart.Bezeichnung);

                satz.Zeitstempel = System.DateTime.Now;


                verbindung.Insert(satz);
            }
            ));
        }
    }
}
