/*
 * Stores and reads variety rows (Sorten) in SQLite through the command that CreateConnection hands
 * to each lambda. Save first copies the list into the instance field _ilks and then rebuilds the
 * table from it. GetAll returns the varieties of one KulturartId sorted by Bezeichnung, and
 * GetById fills one object from a single row.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using GalriRo.DataStructures;


namespace GalriRo.Repositories
{
    class SQLiteIlksRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, ISortenRepository
    {
        /// <summary>
        /// Kept between calls: Save clears and refills it, so after a Save it holds the last list
        /// saved.
        /// </summary>
        IList<Sorte> _ilks = new List<Sorte>();

        public void Save(IList<IBaseEntity> list)
        {
            // Clearing first stops varieties from an earlier Save from being written again.
            _ilks.Clear();

            // An item that is not a Sorte throws InvalidCastException here, before the table is
            // touched.
            foreach (IBaseEntity item in list)
                _ilks.Add((Sorte)item);

            CreateConnection(command =>
            {
                // Deleting before inserting leaves the table holding exactly the given list, and
                // duplicate SorteId values keep the later entry through Insert or Replace.
                command.CommandText = "DELETE FROM Sorten";
                command.ExecuteNonQuery();

                command.CommandText = "Insert or Replace into Sorten (SorteId, Nummer," +
                    " Bezeichnung, KulturartId) values (@SorteId, @Nummer, @Bezeichnung, @KulturartId)";
                command.Parameters.Add("@SorteId", DbType.Int32);
                command.Parameters.Add("@Nummer", DbType.Int32);
                command.Parameters.Add("@Bezeichnung", DbType.String);
                command.Parameters.Add("@KulturartId", DbType.Int32);

                foreach (Sorte ilk in _ilks)
                {
                    command.Parameters["@SorteId"].Value = ilk.Id;
                    command.Parameters["@Nummer"].Value = ilk.Nummer;
                    command.Parameters["@Bezeichnung"].Value = ilk.Bezeichnung;
                    command.Parameters["@KulturartId"].Value = ilk.KulturartId;

                    command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Fragt alle Sorten-Objekte einer bestimmten KulturartId aus der lokalen Datenbank ab. 
        /// </summary>
        /// <param name="cultureId">Id der Kulturart, nach der gefiltert wird.</param>
        /// <returns>Liste aller Sorten-Objekte mit übereinstimmender KulturartId.</returns>
        public List<Sorte> GetAll(int cultureId)
        {
            List<Sorte> ilks = new List<Sorte>();

            CreateConnection(command =>
            {
                // Only SorteId and Bezeichnung are read, so Nummer and KulturartId on the returned
                // objects keep their defaults, and an unknown cultureId gives an empty list.
                command.CommandText = @"
                SELECT 
                    SorteId,
                    Bezeichnung
                FROM 
                    sorten
                WHERE 
                    KulturartId = @cultureId 
                ORDER BY 
                    Bezeichnung
                ";
                command.Parameters.Add("@cultureId", DbType.Int32).Value = cultureId;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Sorte ilk = new Sorte();
                        ilk.Id = reader.GetInt32(0);
                        ilk.Bezeichnung = reader.GetString(1);

                        ilks.Add(ilk);
                    }
                }
            });

            return ilks;
        }

        public Sorte GetById(int id)
        {
            Sorte ilk = new Sorte();

            CreateConnection(command =>
            {
                command.CommandText = @"
                SELECT 
                    Nummer,
                    Bezeichnung, 
                    KulturartId 
                FROM 
                    Sorten 
                WHERE 
                    SorteId = @id
                ";
                command.Parameters.Add("@id", DbType.Int32).Value = id;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    // Id is set only when a row exists, so for an unknown id the caller gets an
                    // object with all default values rather than null.
                    if (reader.Read())
                    {
                        ilk.Id = id;
                        ilk.Nummer = reader.GetInt32(0);
                        ilk.Bezeichnung = reader.GetString(1);
                        ilk.KulturartId = reader.GetInt32(2);
                    }
                }
            });

            return ilk;
        }
    }
}
