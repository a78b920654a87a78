/*
 * Persists Satz entities in the Saetze table and reads them back through commands that the
 * inherited CreateConnection hands to each lambda. Save rewrites the table so it holds the rows of
 * the list passed in. The four query methods differ only in which rows their SELECT picks: all
 * rows, rows of one culture id, rows with a negative SatzId, or rows of one culture id that are
 * linked to at least one booking. Every query reads the same ten columns in the same order and
 * maps them by ordinal into a new Satz, turning NULL totals into 0.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System.Data;
using System;

namespace GalriRo.Repositories
{
    internal class SQLiteSetsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, ISetsRepository
    {
        /// <summary>
        /// This list is a field, not a local; each Save clears it first, so entities from earlier
        /// Save calls are not written again.
        /// </summary>
        private IList<Satz> _sets = new List<Satz>();
        /// <summary>
        /// Replaces the stored sets with the given list. The casts run before any SQL, so an
        /// element that is not a Satz throws InvalidCastException before this call touches the
        /// table. A null element passes the cast and only fails inside the lambda, when its Id is
        /// read.
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _sets.Clear();
            foreach (var baseEntity in list)
                _sets.Add((Satz)baseEntity);

            CreateConnection(command =>
            {
                // Clearing the table first removes rows whose SatzId is not in the list, so an
                // empty list leaves Saetze empty.
                command.CommandText = "DELETE FROM Saetze";
                command.ExecuteNonQuery();

                // OR REPLACE means that when two entries in the same list collide on a unique key
                // of Saetze, the later one overwrites the earlier one and the loop does not abort.
                command.CommandText = @"
                    INSERT OR REPLACE INTO 
                        Saetze(
                            SatzId,
                            ParzelleId, 
                            Flaeche, 
                            Bezeichnung, 
                            Nummer, 
                            Zeitstempel, 
                            GueltigVon, 
                            SorteId, 
                            Gesamtmenge,
                            MengeProHa) 
                        VALUES (
                            @SatzId,
                            @ParzelleId, 
                            @Flaeche, 
                            @Bezeichnung, 
                            @Nummer, 
                            @Zeitstempel, 
                            @GueltigVon, 
                            @SorteId, 
                            @Gesamtmenge,
                            @MengeProHa)";
                // The parameters are declared once and only their values change for each row, so
                // the same command text runs once per set.
                command.Parameters.Add("@SatzId", DbType.Int32); 
                command.Parameters.Add("@ParzelleId", DbType.Int32); 
                command.Parameters.Add("@Flaeche", DbType.Double); 
                command.Parameters.Add("@Bezeichnung", DbType.String); 
                command.Parameters.Add("@Nummer", DbType.String); 
                command.Parameters.Add("@Zeitstempel", DbType.DateTime); 
                command.Parameters.Add("@GueltigVon", DbType.Date); 
                command.Parameters.Add("@SorteId", DbType.Int32); 
                command.Parameters.Add("@Gesamtmenge", DbType.Double);
                command.Parameters.Add("@MengeProHa", DbType.Double);

                // Each pass overwrites all ten parameter values before executing, so no value from
                // the previous set carries over.
                foreach (var set in _sets)
                {
                    command.Parameters["@SatzId"].Value = set.Id;
                    command.Parameters["@ParzelleId"].Value = set.ParzelleId;
                    command.Parameters["@Flaeche"].Value = set.Flaeche;
                    command.Parameters["@Bezeichnung"].Value = set.Bezeichnung;
                    command.Parameters["@Nummer"].Value = set.Nummer;
                    command.Parameters["@Zeitstempel"].Value = set.Zeitstempel;
                    command.Parameters["@GueltigVon"].Value = set.GueltigVon;
                    command.Parameters["@SorteId"].Value = set.SorteId;
                    command.Parameters["@Gesamtmenge"].Value = set.Gesamtmenge;
                    command.Parameters["@MengeProHa"].Value = set.MengeProHa;

                    command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Returns every row of Saetze in the order SQLite yields them. An empty table gives an
        /// empty list, never null.
        /// </summary>
        public List<Satz> GetAll()
        {
            var setList = new List<Satz>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        SatzId,
                        ParzelleId, 
                        Flaeche, 
                        Bezeichnung, 
                        Nummer, 
                        Zeitstempel, 
                        GueltigVon, 
                        SorteId, 
                        Gesamtmenge,
                        MengeProHa 
                    FROM 
                        Saetze";

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var set = new Satz();
                        // The ordinals 0 to 9 follow the column order of the SELECT above.
                        // Reordering or inserting a column there must be mirrored here and in the
                        // three other readers.
                        set.Id = reader.GetInt32(0);
                        set.ParzelleId = reader.GetInt32(1);
                        set.Flaeche = reader.GetFloat(2);
                        set.Bezeichnung = reader.GetString(3);
                        set.Nummer = reader.GetString(4);
                        set.Zeitstempel = reader.GetDateTime(5);
                        set.GueltigVon = reader.GetDateTime(6);
                        set.SorteId = reader.GetInt32(7);
                        // Only Gesamtmenge and MengeProHa are checked for NULL, which becomes 0;
                        // the other eight columns are read without that check.
                        set.Gesamtmenge = (reader.IsDBNull(8)) ? 0 : reader.GetFloat(8);
                        set.MengeProHa = (reader.IsDBNull(9)) ? 0 : reader.GetFloat(9);

                        setList.Add(set);
                    }
                }
            });

            return setList;
        }

        /// <summary>
        /// Returns the sets whose SorteId matches a Sorten row with the given KulturartId. Because
        /// the JOIN is an inner join, a set whose SorteId has no row in Sorten is never returned.
        /// </summary>
        public List<Satz> GetAllByCultureId(int cultureId)
        {
            var setList = new List<Satz>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        [Saetze].[SatzId],
                        [Saetze].[ParzelleId], 
                        [Saetze].[Flaeche], 
                        [Saetze].[Bezeichnung], 
                        [Saetze].[Nummer], 
                        [Saetze].[Zeitstempel], 
                        [Saetze].[GueltigVon], 
                        [Saetze].[SorteId], 
                        [Saetze].[Gesamtmenge], 
                        [Saetze].[MengeProHa] 

                    FROM 
                        [Sorten] 
                    JOIN 
                        [Saetze] 
                    ON 
                        [Sorten].[SorteId] = [Saetze].[SorteId] 
                    WHERE 
                        [Sorten].[KulturartId] = @cultureId";

                // The culture id is bound as a parameter instead of being pasted into the SQL
                // text.
                command.Parameters.Add("@cultureId", DbType.Int32);
                command.Parameters["@cultureId"].Value = cultureId;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var set = new Satz();
                        set.Id = reader.GetInt32(0);
                        set.ParzelleId = reader.GetInt32(1);
                        set.Flaeche = reader.GetFloat(2);
                        set.Bezeichnung = reader.GetString(3);
                        set.Nummer = reader.GetString(4);
                        set.Zeitstempel = reader.GetDateTime(5);
                        set.GueltigVon = reader.GetDateTime(6);
                        set.SorteId = reader.GetInt32(7);
                        set.Gesamtmenge = (reader.IsDBNull(8)) ? 0 : reader.GetFloat(8);
                        set.MengeProHa = (reader.IsDBNull(9)) ? 0 : reader.GetFloat(9);

                        setList.Add(set);
                    }
                }
            });

            return setList;
        }

        public List<Satz> GetAllCreatedOnMobileDevice()
        {
            var setList = new List<Satz>();

            CreateConnection(command =>
            {
                // The filter keeps only rows with a negative SatzId, so the result is a subset of
                // GetAll built with the same mapping.
                command.CommandText = @"
                    SELECT 
                        SatzId,
                        ParzelleId, 
                        Flaeche, 
                        Bezeichnung, 
                        Nummer, 
                        Zeitstempel, 
                        GueltigVon, 
                        SorteId, 
                        Gesamtmenge,
                        MengeProHa 
                    FROM 
                        Saetze
                    WHERE
                        SatzId < 0";

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var set = new Satz();
                        set.Id = reader.GetInt32(0);
                        set.ParzelleId = reader.GetInt32(1);
                        set.Flaeche = reader.GetFloat(2);
                        set.Bezeichnung = reader.GetString(3);
                        set.Nummer = reader.GetString(4);
                        set.Zeitstempel = reader.GetDateTime(5);
                        set.GueltigVon = reader.GetDateTime(6);
                        set.SorteId = reader.GetInt32(7);
                        set.Gesamtmenge = (reader.IsDBNull(8)) ? 0 : reader.GetFloat(8);
                        set.MengeProHa = (reader.IsDBNull(9)) ? 0 : reader.GetFloat(9);

                        setList.Add(set);
                    }
                }
            });

            return setList;
        }

        /// <summary>
        /// Returns each set of the given culture that BuchungSaetze links to at least one Buchungen
        /// row; a set with no such link does not appear.
        /// </summary>
        public List<Satz> GetAllWithAtLeastOneBookingByCultureId(int cultureId)
        {
            var setList = new List<Satz>(); 

            CreateConnection(command =>
            {
                // The inner joins produce one row per booking link, and GROUP BY SatzId folds
                // these rows together. For example, a set linked to bookings 1 and 2 gives two
                // joined rows but one Satz in the result. The Kulturarten join also requires that
                // the KulturartId exists in that table.
                command.CommandText = @"
                    SELECT 
                        [Saetze].[SatzId],
                        [Saetze].[ParzelleId], 
                        [Saetze].[Flaeche], 
                        [Saetze].[Bezeichnung], 
                        [Saetze].[Nummer], 
                        [Saetze].[Zeitstempel], 
                        [Saetze].[GueltigVon], 
                        [Saetze].[SorteId], 
                        [Saetze].[Gesamtmenge], 
                        [Saetze].[MengeProHa] 
                    FROM 
                        [Buchungen]
                    INNER JOIN 
                        [BuchungSaetze] 
                    ON 
                        [Buchungen].[BuchungId] = [BuchungSaetze].[BuchungID]
                    INNER JOIN 
                        [Saetze]
                    ON 
                        [BuchungSaetze].[SatzId] = [Saetze].[SatzId]
                    INNER JOIN 
                        [Sorten]
                    ON 
                        [Saetze].[SorteId] = [Sorten].[SorteId]
                    INNER JOIN 
                        [Kulturarten]
                    ON 
                        [Sorten].[KulturartId] = [Kulturarten].[KulturartId]
                    WHERE 
                        [Kulturarten].[KulturartId] = @cultureId
                    GROUP BY 
                        [Saetze].[SatzId];";

                command.Parameters.Add("@cultureId", DbType.Int32);
                command.Parameters["@cultureId"].Value = cultureId;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var set = new Satz();
                        set.Id = reader.GetInt32(0);
                        set.ParzelleId = reader.GetInt32(1);
                        set.Flaeche = reader.GetFloat(2);
                        set.Bezeichnung = reader.GetString(3);
                        set.Nummer = reader.GetString(4);
                        set.Zeitstempel = reader.GetDateTime(5);
                        set.GueltigVon = reader.GetDateTime(6);
                        set.SorteId = reader.GetInt32(7);
                        set.Gesamtmenge = (reader.IsDBNull(8)) ? 0 : reader.GetFloat(8);
                        set.MengeProHa = (reader.IsDBNull(9)) ? 0 : reader.GetFloat(9);

                        setList.Add(set);
                    }
                }
            });

            return setList;
        }
    }
}
