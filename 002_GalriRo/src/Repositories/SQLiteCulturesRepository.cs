/*
 * Reads and rewrites the Kulturarten table by passing callbacks to CreateConnection, which hands
 * each callback a command to fill in and run. Save replaces the whole table with the given list:
 * it casts the entities into the _cultures field, deletes every row, then reruns one parameterized
 * insert per entity. The three filtered readers differ only in their SQL. One joins through Sorten
 * to Saetze, one counts Saetze per culture and one counts Sorten per culture. The readers build
 * fresh Kulturart objects and never read _cultures.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    class SQLiteCulturesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IKulturartenRepository
    {
        /// <summary>
        /// The list lives on the instance, and each Save clears it first, so a Save writes just
        /// the list passed in.
        /// </summary>
        private IList<Kulturart> _cultures = new List<Kulturart>();

        /// <summary>
        /// Afterwards the Kulturarten table holds just the entities in list, and an empty list
        /// leaves the table empty.
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _cultures.Clear();
            foreach (var baseEntity in list)
            {
                // Any element that is not a Kulturart throws InvalidCastException here, before the
                // DELETE below is ever issued.
                _cultures.Add((Kulturart)baseEntity);
            }

            CreateConnection(command =>
                {
                    // Deleting first is what makes Save a full replace: without it, rows whose ids
                    // are absent from list would survive.
                    command.CommandText = "DELETE FROM Kulturarten";
                    command.ExecuteNonQuery();

                    // With the table just emptied, OR REPLACE only matters when two entries in
                    // list clash on a unique key; the later one then overwrites the earlier
                    // instead of stopping the loop.
                    command.CommandText = "Insert or Replace into Kulturarten (KulturartId, Nummer, Bezeichnung, Einheit) values (@KulturartId, @Nummer, @Bezeichnung, @Einheit)";

                    // The parameters are declared once with their types; each loop pass below only
                    // swaps their values and re-executes the same command.
                    command.Parameters.Add("@KulturartId", System.Data.DbType.Int32);
                    command.Parameters.Add("@Nummer", System.Data.DbType.Int32);
                    command.Parameters.Add("@Bezeichnung", System.Data.DbType.String);
                    command.Parameters.Add("@Einheit", System.Data.DbType.String);

                    foreach (var culture in _cultures)
                    {
                        command.Parameters["@KulturartId"].Value = culture.Id;
                        command.Parameters["@Nummer"].Value = culture.Nummer;
                        command.Parameters["@Bezeichnung"].Value = culture.Bezeichnung;
                        command.Parameters["@Einheit"].Value = culture.Einheit;
                        // One insert runs per entity, so three cultures cost one DELETE plus three
                        // inserts.
                        command.ExecuteNonQuery();
                    }
                });
        }

        /// <summary>
        /// Returns every Kulturarten row in whatever order SQLite yields, since the query has no
        /// ORDER BY; an empty table gives an empty list, not null.
        /// </summary>
        public List<Kulturart> GetAll()
        {
            var cultures = new List<Kulturart>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        KulturartId,
                        Nummer, 
                        Bezeichnung,
                        Einheit 
                    FROM 
                        Kulturarten";

                // The reader ordinals follow the SELECT list: 0 KulturartId, 1 Nummer, 2
                // Bezeichnung, 3 Einheit.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var culture = new Kulturart();
                        culture.Id = reader.GetInt32(0);
                        culture.Nummer = reader.GetInt32(1);
                        culture.Bezeichnung = reader.GetString(2);
                        culture.Einheit = reader.GetString(3);
                        cultures.Add(culture);
                    }
                }
            });

            return cultures;
        }

        /// <summary>
        /// Returns each culture reached from at least one Saetze row through a Sorten row with the
        /// same SorteId. A culture that has Sorten but no Saetze, or no Sorten at all, drops out at
        /// the inner joins.
        /// </summary>
        public List<Kulturart> GetAllOnAtLeastOneSet()
        {
            var cultures = new List<Kulturart>();

            CreateConnection(command =>
            {
                // Without the GROUP BY, a culture would appear once per matching Saetze row.
                // Grouping on KulturartId folds these into one row per culture, and the rows come
                // back unordered.
                command.CommandText = @"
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

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var culture = new Kulturart();
                        culture.Id = reader.GetInt32(0);
                        culture.Nummer = reader.GetInt32(1);
                        culture.Bezeichnung = reader.GetString(2);
                        culture.Einheit = reader.GetString(3);
                        cultures.Add(culture);
                    }
                }
            });

            return cultures;
        }

        /// <summary>
        /// Yields the same cultures as GetAllOnAtLeastOneSet, but computes them with a counting
        /// subquery and sorts them by Bezeichnung.
        /// </summary>
        public List<Kulturart> GetCulturesWithAtLeastOneSet()
        {
            var cultures = new List<Kulturart>();

            CreateConnection(command =>
            {
                // The inner join to Saetze after the LEFT JOIN removes cultures without Saetze
                // from the subquery, so Anzahl counts joined Saetze rows. For example, a culture
                // with two Sorten holding three Saetze each gets Anzahl 6 and is kept.
                command.CommandText = @"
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

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        cultures.Add(new Kulturart
                        {
                            Id = reader.GetInt32(0),
                            Nummer = reader.GetInt32(1),
                            Bezeichnung = reader.GetString(2),
                            Einheit = reader.GetString(3)
                        });
                    }
                }
            });

            return cultures;
        }

        /// <summary>
        /// Returns cultures that own at least one Sorten row, sorted by Bezeichnung; Saetze plays
        /// no part in this query.
        /// </summary>
        public List<Kulturart> GetCulturesWithAtLeastOneIlk()
        {
            var cultures = new List<Kulturart>();

            CreateConnection(command =>
            {
                // The LEFT JOIN gives a culture without Sorten one row whose SORTEN.SorteId is
                // NULL. COUNT skips NULLs, so that culture's Anzahl is 0 and the WHERE drops it,
                // while a culture with three Sorten gets Anzahl 3 and stays.
                command.CommandText = @"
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
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        cultures.Add(new Kulturart
                        {
                            Id = reader.GetInt32(0),
                            Nummer = reader.GetInt32(1),
                            Bezeichnung = reader.GetString(2),
                            Einheit = reader.GetString(3)
                        });
                    }
                    reader.Close();
                }
            });

            return cultures;
        }

    }
}
