/*
 * Stores and queries Kulturart rows through the SQLite.Net connection that VerbindungHerstellen
 * from SQLitePCLRepositoryBase passes to each callback. Save replaces the whole table with the
 * given list, and GetAll reads every row through the table mapping. Three raw SQL queries narrow
 * the cultures by their links to Sorten and Saetze. Each method fills a local list inside the
 * callback and returns it afterwards.
 */
namespace GalriRo.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using GalriRo.DataStructures;
    using SQLite.Net;

    /// <summary>
    /// Implementierung des Repositories zum Speichern von Kulturarten mittels der SQLitePCL-Datenbank
    /// </summary>
    internal class SQLitePCLKulturartenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IKulturartenRepository
    {
        /// <summary>
        /// Speichert die übergebene Liste
        /// </summary>
        /// <param name="list">Liste von Kulturarten</param>
        public void Save(IList<IBaseEntity> list)
        {
            // All entries are converted before the database is touched. This way one bad entry
            // cannot leave the table half replaced.
            List<Kulturart> kulturarten = new List<Kulturart>();
            foreach (IBaseEntity item in list)
            {
                // An entry that is not a Kulturart throws InvalidCastException here, so DeleteAll
                // below is never reached and the stored table stays as it was.
                kulturarten.Add((Kulturart)item);
            }

            this.VerbindungHerstellen(
                (verbindung) =>
                {
                    // Delete then insert replaces the full table contents with the given list. An
                    // empty list leaves the table empty.
                    verbindung.DeleteAll<Kulturart>();
                    verbindung.InsertAll(kulturarten);
                });
        }

        /// <summary>
        /// Alle in der Datenbank gespeicherten Kulturarten holen
        /// </summary>
        /// <returns>Liste der Kulturarten</returns>
        public List<Kulturart> GetAll()
        {
            List<Kulturart> kulturarten = new List<Kulturart>();

            this.VerbindungHerstellen(
                (verbindung) =>
                {
                    kulturarten = verbindung.Table<Kulturart>().ToList();
                });

            return kulturarten;
        }

        /// <summary>
        /// Holt eine Liste der sich in der Datenbank befindlichen Kulturen auf die mindestens ein Satz gebucht wurde
        /// </summary>
        /// <returns>Liste von Kulturarten</returns>
        public List<Kulturart> GetAllOnAtLeastOneSet()
        {
            // Starts empty, so an empty list is returned when no culture is reached from any set.
            List<Kulturart> kulturarten = new List<Kulturart>();

            this.VerbindungHerstellen(
                (verbindung) =>
                {
                    // The inner joins keep only cultures reached from at least one row in Saetze
                    // through its Sorte. Grouping by KulturartId returns each such culture once,
                    // in no specified order. SQLite matches the differently cased names Sorteid
                    // and SorteId as the same column.
                    string query =
                    @"
                    SELECT 
                        [Kulturarten].KulturartId,
                        [Kulturarten].Nummer, 
                        [Kulturarten].Bezeichnung,
                        [Kulturarten].Einheit 
                    FROM [Saetze]
                    INNER JOIN [Sorten] 
                        ON [Saetze].[SorteId] = [Sorten].[Sorteid]
                    INNER JOIN [Kulturarten]
                        ON [Kulturarten].[KulturartId] = [Sorten].[KulturartId]
                    GROUP BY 
                        [Kulturarten].[KulturartId] 
                    HAVING 
                           COUNT([Kulturarten].[KulturartId]) > 0;";

                    // Query<Kulturart> runs the raw SQL and maps the four selected columns onto
                    // new Kulturart objects.
                    kulturarten = verbindung.Query<Kulturart>(query).ToList();
                });

            return kulturarten;
        }

        /// <summary>
        /// Liste der Kulturen holen für die es mindestens eine Sorte mit mindestens einem Satz gibt
        /// </summary>
        /// <returns>Liste an Kulturen</returns>
        public List<Kulturart> GetCulturesWithAtLeastOneSet()
        {
            List<Kulturart> kulturarten = new List<Kulturart>();

            this.VerbindungHerstellen(
                (verbindung) =>
                {
                    // The subquery counts, per culture, the set rows reached through its sorts.
                    // The inner join with Saetze drops sorts without sets. For example, a culture
                    // whose only sort has two sets gets Anzahl 2 and is kept, while a culture with
                    // sorts but no sets forms no group and drops out of the outer join. SQLite
                    // matches the capitalized table names case-insensitively.
                    string query =
                        @"
                    SELECT 
                        KULTURARTEN.KulturartId, KULTURARTEN.Nummer, KULTURARTEN.Bezeichnung, KULTURARTEN.Einheit 
                    FROM 
                        KULTURARTEN INNER JOIN 
                        (SELECT 
                            KULTURARTEN.KulturartId AS KulturartId, COUNT(SORTEN.SorteId) AS Anzahl 
                        FROM 
                            KULTURARTEN LEFT JOIN SORTEN ON KULTURARTEN.KulturartId = SORTEN.KulturartId 
                    INNER JOIN Saetze ON Sorten.SorteId = Saetze.SorteId 
                        GROUP BY 
                            KULTURARTEN.KulturartId) AS SubQuery 
                        ON KULTURARTEN.KulturartId = SubQuery.KulturartId 
                    WHERE 
                        SubQuery.[Anzahl] > 0 
                    ORDER BY 
                        KULTURARTEN.Bezeichnung;";

                    // The result is sorted by Bezeichnung.
                    kulturarten = verbindung.Query<Kulturart>(query).ToList();
                });

            return kulturarten;
        }

        /// <summary>
        /// Liste der Kulturen holen für die es mindestens eine Sorte gibt
        /// </summary>
        /// <returns>Liste an Kulturen</returns>
        public List<Kulturart> GetCulturesWithAtLeastOneIlk()
        {
            List<Kulturart> kulturarten = new List<Kulturart>();

            this.VerbindungHerstellen(
                (verbindung) =>
                {
                    // The LEFT JOIN keeps cultures without sorts, and COUNT(SORTEN.SorteId) skips
                    // the NULLs that join produces. Such a culture gets Anzahl 0 and is removed by
                    // the WHERE clause, while a culture with two sorts gets 2 and stays. The
                    // result is sorted by Bezeichnung.
                    string query =
                        @"
                    SELECT 
                        KULTURARTEN.KulturartId, KULTURARTEN.Nummer, KULTURARTEN.Bezeichnung, KULTURARTEN.Einheit 
                    FROM 
                        KULTURARTEN INNER JOIN 
                        (SELECT 
                            KULTURARTEN.KulturartId AS KulturartId, COUNT(SORTEN.SorteId) AS Anzahl 
                        FROM 
                            KULTURARTEN LEFT JOIN SORTEN ON KULTURARTEN.KulturartId = SORTEN.KulturartId 
                        GROUP BY 
                            KULTURARTEN.KulturartId) AS SubQuery 
                        ON KULTURARTEN.KulturartId = SubQuery.KulturartId 
                    WHERE 
                        SubQuery.[Anzahl] > 0 
                    ORDER BY 
                        KULTURARTEN.Bezeichnung;";

                    // The list is replaced by the query result inside the callback and returned
                    // afterwards.
                    kulturarten = verbindung.Query<Kulturart>(query).ToList();
                });

            return kulturarten;
        }
    }
}
