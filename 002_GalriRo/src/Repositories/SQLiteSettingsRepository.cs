/*
 * Keeps the settings as one row of the Einstellungen table: Save deletes whatever is there and
 * inserts the current values, and Get reads them back. The password goes through Crypt.CryptString
 * on the way in and Crypt.DecryptString on the way out.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System.Data;
using System;

namespace GalriRo.Repositories
{
    internal class SQLiteSettingsRepository : SQLiteRepositoryBase, ISettingsRepository
    {
        public void Save(Settings settings)
        {
            // A null argument returns before the table is touched, so the stored settings stay in
            // place.
            if(settings == null)
                return;

            CreateConnection(command =>
            {
                command.CommandText = "Delete From Einstellungen";
                command.ExecuteNonQuery();

                command.CommandText = @"
                    INSERT INTO 
                        Einstellungen(GeraeteNr, Server, PW, Port) 
                    VALUES 
                        (@GeraeteNr, @Server, @PW, @Port)";

                command.Parameters.Add("@GeraeteNr", DbType.String).Value = settings.DeviceNumber;
                command.Parameters.Add("@Server", DbType.String).Value = settings.ServerName;
                command.Parameters.Add("@PW", DbType.String).Value = Crypt.CryptString(settings.Password);
                command.Parameters.Add("@Port", DbType.Int32).Value = settings.Port;

                command.ExecuteNonQuery();
            });
        }

        public Settings Get()
        {
            Settings settings = null;

            CreateConnection(command =>
            {
                command.CommandText = @"
                            SELECT 
                                GeraeteNr,
                                Server, 
                                PW, 
                                Port 
                            FROM 
                                Einstellungen";

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A new Settings is built for each row, so if several rows exist, the last
                        // one read is returned. With no rows, Get returns null.
                        settings = new Settings();
                        settings.DeviceNumber = reader.GetString(0);
                        settings.ServerName = reader.GetString(1);
                        settings.Password = Crypt.DecryptString(reader.GetString(2));
                        // A NULL Port falls back to 32080; the other three columns are read
                        // without a NULL check.
                        settings.Port = reader.IsDBNull(3) ? 32080 : reader.GetInt32(3);
                    }
                }
            });

            return settings;
        }
    }
}
