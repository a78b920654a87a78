/*
 * Persists and queries Benutzerindikationen rows through CreateConnection callbacks, each of which
 * receives a command to set up and execute. Save copies the given entities into the _indicators
 * field, deletes the whole table, then re-inserts every entity with one parameterized command
 * whose values change per row. GetAll filters by KulturartId and GetById by BenutzerindikationId.
 * Both readers run the same column list and share one mapping from reader ordinals to properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    class SQLiteIndicatorsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IIndicatorsRepository
    {
        /// <summary>
        /// Each Save clears this list first and writes only the treatments it is given.
        /// </summary>
        private IList<Benutzerindikation> _indicators = new List<Benutzerindikation>();

        #region IRepository Implementation

        /// <summary>
        /// Leaves the table holding exactly the entities in list, and an empty list empties it.
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _indicators.Clear();
            foreach (var baseEntity in list)
            {
                // A non-Benutzerindikation element throws InvalidCastException here, before any
                // SQL runs.
                _indicators.Add((Benutzerindikation)baseEntity);
            }

            CreateConnection(command =>
                {
                    // Deleting first makes Save a full replace; without it, rows for ids not in
                    // list would stay.
                    command.CommandText = "DELETE FROM Benutzerindikationen";
                    command.ExecuteNonQuery();

                    // After the delete, OR REPLACE only decides what happens when two entries in
                    // list clash on a unique key: the later entry overwrites the earlier.
                    command.CommandText = "Insert or Replace into Benutzerindikationen (BenutzerindikationId, Nummer, Bezeichnung, KulturartId, WartezeitInTagen, Schadorganismus, Einheit, MengeProHa) values (@BenutzerindikationId, @Nummer, @Bezeichnung, @KulturartId, @WartezeitInTagen, @Schadorganismus, @Einheit, @MengeProHa)";

                    command.Parameters.Add("@BenutzerindikationId", System.Data.DbType.Int32);
                    command.Parameters.Add("@Nummer", System.Data.DbType.Int32);
                    command.Parameters.Add("@Bezeichnung", System.Data.DbType.String);
                    command.Parameters.Add("@KulturartId", System.Data.DbType.Int32);
                    command.Parameters.Add("@WartezeitInTagen", System.Data.DbType.Int32);
                    command.Parameters.Add("@Schadorganismus", System.Data.DbType.String);
                    command.Parameters.Add("@Einheit", System.Data.DbType.String);
                    // MengeProHa goes in as Decimal, while both readers below fetch it back with
                    // GetFloat.
                    command.Parameters.Add("@MengeProHa", System.Data.DbType.Decimal);

                    foreach (var indicator in _indicators)
                    {
                        command.Parameters["@BenutzerindikationId"].Value = indicator.Id;
                        command.Parameters["@Nummer"].Value = indicator.Nummer;
                        command.Parameters["@Bezeichnung"].Value = indicator.Bezeichnung;
                        command.Parameters["@KulturartId"].Value = indicator.KulturartId;
                        command.Parameters["@WartezeitInTagen"].Value = indicator.WartezeitInTagen;
                        command.Parameters["@Schadorganismus"].Value = indicator.Schadorganismus;
                        command.Parameters["@Einheit"].Value = indicator.Einheit;
                        command.Parameters["@MengeProHa"].Value = indicator.MengeProHa;
                        command.ExecuteNonQuery();
                    }
                });
        }

        #endregion

        /// <summary>
        /// Returns the entries whose KulturartId equals cultureId, sorted by Bezeichnung; an
        /// unknown cultureId gives an empty list.
        /// </summary>
        public List<Benutzerindikation> GetAll(int cultureId)
        {
            var indicators = new List<Benutzerindikation>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                      [Benutzerindikationen].[BenutzerindikationId], 
                      [Benutzerindikationen].[Nummer],
                      [Benutzerindikationen].[Bezeichnung], 
                      [Benutzerindikationen].[WartezeitInTagen], 
                      [Benutzerindikationen].[Schadorganismus], 
                      [Benutzerindikationen].[Einheit], 
                      [Benutzerindikationen].[MengeProHa],
                      [Benutzerindikationen].[KulturartId]
                    FROM 
                        [Benutzerindikationen]
                    WHERE 
                        [Benutzerindikationen].[KulturartId] = @cultureId 
                    ORDER BY 
                        [Benutzerindikationen].[Bezeichnung]
                    ";

                command.Parameters.Add("@cultureId", System.Data.DbType.Int32).Value = cultureId;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var indicator = new Benutzerindikation();
                        // The ordinals follow the SELECT list, not the order of these assignments.
                        // KulturartId is the eighth column, index 7, while WartezeitInTagen,
                        // Schadorganismus and Einheit sit at 3, 4 and 5.
                        indicator.Id = reader.GetInt32(0);
                        indicator.Nummer = reader.GetInt32(1);
                        indicator.Bezeichnung = reader.GetString(2);
                        indicator.KulturartId = reader.GetInt32(7);
                        indicator.WartezeitInTagen = reader.GetInt32(3);
                        indicator.Schadorganismus = reader.GetString(4);
                        indicator.Einheit = reader.GetString(5);
                        // A NULL MengeProHa becomes 0, so callers cannot tell a missing amount
                        // from an amount of zero.
                        indicator.MengeProHa = reader.IsDBNull(6) ? 0 : reader.GetFloat(6);
                        indicators.Add(indicator);
                    }
                }
            });

            return indicators;
        }

        /// <summary>
        /// Never returns null: when no row has this id, the caller gets a new Benutzerindikation
        /// with its fields as constructed.
        /// </summary>
        public Benutzerindikation GetById(int indicatorId)
        {
            var indicator = new Benutzerindikation();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                      [Benutzerindikationen].[BenutzerindikationId], 
                      [Benutzerindikationen].[Nummer],
                      [Benutzerindikationen].[Bezeichnung], 
                      [Benutzerindikationen].[WartezeitInTagen], 
                      [Benutzerindikationen].[Schadorganismus], 
                      [Benutzerindikationen].[Einheit], 
                      [Benutzerindikationen].[MengeProHa],
                      [Benutzerindikationen].[KulturartId]
                    FROM 
                        [Benutzerindikationen]
                    WHERE 
                        [Benutzerindikationen].[BenutzerindikationId] = @indicatorId 
                    ORDER BY 
                        [Benutzerindikationen].[Bezeichnung]
                    ";

                // The id is bound as an Int32 parameter, which keeps it out of the SQL text.
                command.Parameters.Add("@indicatorId", System.Data.DbType.Int32).Value = indicatorId;

                using (var reader = command.ExecuteReader())
                {
                    // Each row overwrites the same object, so if several rows matched, the last
                    // row read would win.
                    while (reader.Read())
                    {

                        indicator.Id = reader.GetInt32(0);
                        indicator.Nummer = reader.GetInt32(1);
                        indicator.Bezeichnung = reader.GetString(2);
                        // The same ordinal mapping as in GetAll applies here: KulturartId comes
                        // from index 7, the last selected column.
                        indicator.KulturartId = reader.GetInt32(7);
                        indicator.WartezeitInTagen = reader.GetInt32(3);
                        indicator.Schadorganismus = reader.GetString(4);
                        indicator.Einheit = reader.GetString(5);
                        // This uses the same NULL-to-0 rule for MengeProHa as GetAll.
                        indicator.MengeProHa = reader.IsDBNull(6) ? 0 : reader.GetFloat(6);
                    }
                }
            });

            return indicator;
        }
    }
}
