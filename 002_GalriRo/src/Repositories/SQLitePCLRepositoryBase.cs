using Mono.Data.Sqlite;
using SQLite.Net;
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;
using System;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Base for repositories that use SQLite.Net-PCL on the same database file as the
    /// Mono.Data.Sqlite repositories.
    /// </summary>
    public class SQLitePCLRepositoryBase
    {
        private ISQLitePlatform platform = new SQLitePlatformAndroid();

        /// <summary>
        /// A new connection is opened for each call and is not disposed here.
        /// </summary>
        protected void VerbindungHerstellen(Action<SQLiteConnection> execute)
        {
            SQLiteConnection verbindung = new SQLiteConnection(platform, GlobalSettings.Instance.DatabasePath);
            execute(verbindung);
        }
    }
}
