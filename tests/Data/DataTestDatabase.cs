using System;
using System.IO;
using Mono.Data.Sqlite;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// A fresh database made from the app's asset, the way Database.Init creates it, in a folder of
    /// its own that GlobalSettings points to.
    /// </summary>
    static class DataTestDatabase
    {
        internal static string Create()
        {
            var folder = Path.Combine(Path.GetTempPath(), "galriro-data-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            GlobalSettings.Instance.DatabasePath = Path.Combine(folder, "galriro.db");
            GlobalSettings.Instance.ExternalStorage = Path.Combine(folder, "GalriRo");

            var builder = new SqliteConnectionStringBuilder { DataSource = GlobalSettings.Instance.DatabasePath, UseUTF16Encoding = true, PageSize = 4096, Version = 3 };
            builder.Add("New", true);
            using (var connection = new SqliteConnection(builder.ConnectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "ddl_galriro_2_4_0.sql"));
                command.ExecuteNonQuery();
            }
            return folder;
        }

        /// <summary>
        /// The single value of a query, e.g. a row count.
        /// </summary>
        internal static long Scalar(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + GlobalSettings.Instance.DatabasePath))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }
    }
}
