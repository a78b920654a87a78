/*
 * Stores and reads Parzelle rows with hand-written SQL on the command from CreateConnection. Save
 * copies the given entities into the _plots field, empties the Parzellen table, then writes each
 * plot with one reused parameterised command. GetAll returns all plots sorted by Bezeichnung, and
 * GetById looks up one plot by ParzelleId.
 */
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePlotsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IPlotsRepository
    {
        /// <summary>
        /// Holds the plots of the latest Save call. It is cleared at the start of every Save so
        /// that entries from an earlier call are not written again.
        /// </summary>
        readonly IList<Parzelle> _plots = new List<Parzelle>();
        public void Save(IList<IBaseEntity> list)
        {
            _plots.Clear();
            foreach (var baseEntity in list)
            {
                // A non-Parzelle entry throws InvalidCastException here, before any SQL runs.
                _plots.Add((Parzelle)baseEntity);
            }
            CreateConnection(command =>
            {
                // Emptying the table first makes it end up equal to the given list. An empty list
                // leaves Parzellen empty.
                command.CommandText = "DELETE FROM Parzellen";
                command.ExecuteNonQuery();

                // With Insert or Replace, duplicate Ids in the list do not fail. For two plots
                // with Id 5, the second plot's values are the ones stored.
                command.CommandText =
                    "Insert or Replace into Parzellen (ParzelleId, Nummer, Bezeichnung, Flaeche) values (@ParzelleId, @Nummer, @Bezeichnung, @Flaeche)";

                // The four parameters are added once, and only their values change for each plot.
                // Adding them inside the loop would put duplicate names on the same command.
                command.Parameters.Add("@ParzelleId", System.Data.DbType.Int32);
                command.Parameters.Add("@Nummer", System.Data.DbType.Int32);
                command.Parameters.Add("@Bezeichnung", System.Data.DbType.String);
                command.Parameters.Add("@Flaeche", System.Data.DbType.Single);

                foreach (var plot in _plots)
                {
                    command.Parameters["@ParzelleId"].Value = plot.Id;
                    command.Parameters["@Nummer"].Value = plot.Nummer;
                    command.Parameters["@Bezeichnung"].Value = plot.Bezeichnung;
                    command.Parameters["@Flaeche"].Value = plot.Flaeche;
                    command.ExecuteNonQuery();
                }
            });
        }

        public List<Parzelle> GetAll()
        {
            var plots = new List<Parzelle>();
            CreateConnection(command =>
            {
                // Sorting by Bezeichnung gives callers an alphabetical list rather than one in Id
                // order.
                command.CommandText = @"
                    SELECT 
                      [Parzellen].[ParzelleId], 
                      [Parzellen].[Nummer], 
                      [Parzellen].[Bezeichnung], 
                      [Parzellen].[Flaeche]
                    FROM 
                        [Parzellen]
                    ORDER BY 
                        [Parzellen].[Bezeichnung]
		                    ";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var plot = new Parzelle
                        {
                            Id = reader.GetInt32(0),
                            Nummer = reader.GetInt32(1),
                            Bezeichnung = reader.GetString(2),
                            Flaeche = reader.GetFloat(3)
                        };

                        plots.Add(plot);
                    }
                }
            });
            return plots;
        }

        public Parzelle GetById(int id)
        {
            var plot = new Parzelle();
            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                      [Parzellen].[ParzelleId], 
                      [Parzellen].[Nummer], 
                      [Parzellen].[Bezeichnung], 
                      [Parzellen].[Flaeche]
                    FROM 
                        [Parzellen]
                    WHERE 
                        [Parzellen].[ParzelleId] = @id
		                    ";

                // The id is bound as a typed parameter instead of being written into the SQL text.
                command.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;
                using (var reader = command.ExecuteReader())
                {
                    // When no row matches, the Parzelle created above is returned unchanged. If
                    // several rows matched, the values of the last row read would win.
                    while (reader.Read())
                    {
                        plot.Id = reader.GetInt32(0);
                        plot.Nummer = reader.GetInt32(1);
                        plot.Bezeichnung = reader.GetString(2);
                        plot.Flaeche = reader.GetFloat(3);
                    }
                }
            });
            return plot;
        }
    }
}
