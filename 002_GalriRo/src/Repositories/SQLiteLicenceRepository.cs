/*
 * Keeps one encrypted licence string in the Activation table, passing it through Crypt.CryptString
 * on save and Crypt.DecryptString on read.
 */
using Mono.Data.Sqlite;
using System.Data;

namespace GalriRo.Repositories
{
    class SQLiteLicenceRepository : SQLiteRepositoryBase, ILicenceRepository
    {
        public string Get()
        {
            // Returned unchanged when the table has no row. With several rows, the loop leaves the
            // last one decrypted.
            string licence = "";

            CreateConnection(command =>
            {
                command.CommandText = "Select License From Activation;";

                using (SqliteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        licence = Crypt.DecryptString(dataReader.GetString(0));
                    }
                }
            });

            return licence;
        }    

        public void Save(string licence)
        {
            CreateConnection(command =>
            {
                // Deleting first keeps the table at one row, the one inserted next.
                command.CommandText = "Delete From Activation";
                command.ExecuteNonQuery();

                command.CommandText = "Insert Into Activation (License) values (@License)";
                command.Parameters.Add("@License", DbType.String).Value = Crypt.CryptString(licence);
                command.ExecuteNonQuery();
            });
        }
    }
}
