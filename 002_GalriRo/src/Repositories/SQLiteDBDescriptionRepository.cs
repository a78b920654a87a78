/*
 * Keeps a version string in the table DBDescription. GetVersion reads the Version column,
 * InsertVersion adds a row and UpdateVersion overwrites Version, each through a callback passed to
 * CreateConnection from SQLiteRepositoryBase. UpdateVersion only changes rows that already exist,
 * so a version is readable only after InsertVersion has added a row.
 */
namespace GalriRo.Repositories
{
    using System;
    using Mono.Data.Sqlite;

    /// <summary>
    /// Klasse zum Zugriff auf die Versionsnummer der Datenbank innerhalb einer SQLite-Datenbankablage
    /// </summary>
    internal class SQLiteDBDescriptionRepository : SQLiteRepositoryBase, IDBDescriptionRepository
    {
        /// <summary>
        /// Version die im Repository gespeichert ist
        /// </summary>
        /// <returns>Versionsnummer</returns>
        public string GetVersion()
        {
            // Returned unchanged when the table has no row.
            string version = String.Empty;

            this.CreateConnection(
                (command) =>
                {
                    command.CommandText = @"
                    SELECT 
                        [DBDescription].[Version]
                    FROM
                        [DBDescription]
                    ";

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        // Each row read overwrites version, so with several rows the last one
                        // returned by SQLite is the result.
                        while (reader.Read())
                        {
                            version = reader.GetString(0);
                        }
                    }
                });

            return version;
        }

        /// <summary>
        /// Einfügen einer Versionsnummer, wenn noch keine vorhanden ist
        /// </summary>
        /// <param name="version">Zuerst einzufügende Versionsnummer</param>
        public void InsertVersion(string version)
        {
            this.CreateConnection(
                (command) =>
                {
                    // The statement adds a row every time it runs and does not look for an
                    // existing row itself.
                    command.CommandText = @"
                    INSERT INTO
                        [DBDescription] ([Version]) 
                    VALUES
                        (@version)
                    ";

                    command.Parameters.Add("@version", System.Data.DbType.String);
                    command.Parameters["@version"].Value = version;

                    command.ExecuteNonQuery();
                });
        }

        /// <summary>
        /// Updaten der innerhalb einer Datenbank enthaltenen Versionsnummer
        /// </summary>
        /// <param name="version">Neue Versionsnummer</param>
        public void UpdateVersion(string version)
        {
            this.CreateConnection(
                (command) =>
                {
                    // Without a WHERE clause every row receives the new version. On an empty table
                    // nothing is changed and the call still completes.
                    command.CommandText = @"
                    UPDATE
                        [DBDescription]
                    SET
                        [Version] = @version
                    ";

                    command.Parameters.Add("@version", System.Data.DbType.String);
                    command.Parameters["@version"].Value = version;

                    command.ExecuteNonQuery();
                });
        }
    }
}
