/*
 * Gives each repository object one Mono.Data.Sqlite connection and transaction, opened lazily by
 * CreateConnection. By default each CreateConnection call is its own transaction, committed and
 * closed when the callback returns. With IsPermanentConnection set, calls pile up in one
 * transaction until Commit, and PassConnectionTo lets another repository join it. Any exception in
 * a call rolls the transaction back and closes the connection.
 */
namespace GalriRo.Repositories
{
    using Mono.Data.Sqlite;
    using System;

    public class SQLiteRepositoryBase
    {
        protected SqliteConnection _connection;
        protected SqliteTransaction _transaction;
        bool _isPermanentConnection;

        public bool IsPermanentConnection
        {
            get { return _isPermanentConnection; }
            set { _isPermanentConnection = value; }
        }

        /// <summary>
        /// Does nothing unless the connection is permanent. Afterwards each call commits on its own
        /// again.
        /// </summary>
        public void Commit()
        {
            if (_isPermanentConnection == false)
                return;

            CommitTransactionAndCloseConnection();

            _isPermanentConnection = false;
        }

        /// <summary>
        /// Copies the references only. Whether the receiver commits after its calls still depends
        /// on its own IsPermanentConnection.
        /// </summary>
        public void PassConnectionTo(SQLiteRepositoryBase repository)
        {
            repository._connection = _connection;
            repository._transaction = _transaction;
        }

        protected void CreateConnection(Action<SqliteCommand> execute)
        {
            if (_connection == null)
            {
                // synchronous=off in the connection string turns off SQLite's waits for data to
                // reach disk.
                _connection = new SqliteConnection(@"Data Source=" + GlobalSettings.Instance.DatabasePath + ";synchronous=off;");
            }

            try
            {
                // A permanent or passed-in connection is still open from the call before.
                if (_connection.State != System.Data.ConnectionState.Open)
                    _connection.Open();

                if (this._transaction == null)
                {
                    this._transaction = _connection.BeginTransaction();
                }

                using (SqliteCommand command = _connection.CreateCommand())
                {
                    command.Transaction = _transaction;
                    execute(command);
                }

                if (this._isPermanentConnection == false)
                {
                    CommitTransactionAndCloseConnection();
                }
            }
            catch (Exception)
            {
                // The exception is not rethrown, so callers get no error. In permanent mode the
                // flag stays set, and the next call opens a new connection and transaction.
                RollbackTransactionAndCloseConnection();
            }
        }

        private void CommitTransactionAndCloseConnection()
        {
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction = null;
            }

            if (_connection != null)
            {
                _connection.Close();
                _connection = null;
            }
        }

        private void RollbackTransactionAndCloseConnection()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction = null;
            }

            if (_connection != null)
            {
                _connection.Close();
                _connection = null;
            }
        }
    }
}
