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
        private SQLiteConnection _verbindung;

        /// <summary>
        /// A new connection is opened for each call and is not disposed here. A call made inside
        /// another call of the same repository shares its connection, and so its transaction.
        /// </summary>
        protected void VerbindungHerstellen(Action<SQLiteConnection> execute)
        {
            SQLiteConnection aeussereVerbindung = _verbindung;
            SQLiteConnection verbindung = _verbindung = aeussereVerbindung ?? new SQLiteConnection(platform, GlobalSettings.Instance.DatabasePath);
            try
            {
                execute(verbindung);
            }
            finally
            {
                _verbindung = aeussereVerbindung;
            }
        }
    }
}
