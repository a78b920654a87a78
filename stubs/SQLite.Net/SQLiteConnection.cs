// Stand-in for SQLiteConnection and TableQuery<T> of the SQLite.Net-PCL package, written over
// Mono.Data.Sqlite so that the SQLite.Net repositories and the Mono.Data.Sqlite repositories share
// one database file and store values alike: DateTime through Mono's own DateTime binding (text),
// bool as 0/1, float as the REAL of its shortest text. Each call opens and closes its own
// Mono connection, except inside RunInTransaction. Table<T>() reads the table and filters in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using SQLite.Net.Attributes;
using SQLite.Net.Interop;

namespace SQLite.Net
{
    public class SQLiteConnection
    {
        readonly string _databasePath;
        SqliteTransaction _transaction;

        public SQLiteConnection(ISQLitePlatform platform, string databasePath)
        {
            _databasePath = databasePath;
        }

        public TableQuery<T> Table<T>() where T : new()
        {
            return new TableQuery<T>(this, null);
        }

        /// <summary>
        /// The row with this primary key, or null.
        /// </summary>
        public T Find<T>(object primaryKey) where T : new()
        {
            var map = TableMapping.For(typeof(T));
            return Query<T>(string.Format("SELECT * FROM [{0}] WHERE [{1}] = ?", map.TableName, map.PrimaryKey.Name), primaryKey).FirstOrDefault();
        }

        /// <summary>
        /// The first row matching the predicate; throws InvalidOperationException when there is none.
        /// </summary>
        public T Get<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            return Table<T>().Where(predicate).First();
        }

        public int Insert(object obj)
        {
            return Run(command => InsertRow(command, obj, "INSERT"));
        }

        public int InsertAll(IEnumerable objects, bool runInTransaction = true)
        {
            return Run(command => objects.Cast<object>().Sum(obj => InsertRow(command, obj, "INSERT")));
        }

        public int InsertOrReplaceAll(IEnumerable objects)
        {
            return Run(command => objects.Cast<object>().Sum(obj => InsertRow(command, obj, "INSERT OR REPLACE")));
        }

        /// <summary>
        /// Deletes the row with the object's primary key.
        /// </summary>
        public int Delete(object objectToDelete)
        {
            var map = TableMapping.For(objectToDelete.GetType());
            return Run(command => Execute(command, string.Format("DELETE FROM [{0}] WHERE [{1}] = ?", map.TableName, map.PrimaryKey.Name),
                map.PrimaryKey.Property.GetValue(objectToDelete)));
        }

        public int DeleteAll<T>()
        {
            return Run(command => Execute(command, string.Format("DELETE FROM [{0}]", TableMapping.For(typeof(T)).TableName)));
        }

        /// <summary>
        /// Runs any statement; the result columns are matched to T's columns by name. The arguments
        /// bind by position to the statement's placeholders (?, @name, :name or $name).
        /// </summary>
        public List<T> Query<T>(string query, params object[] args) where T : new()
        {
            var map = TableMapping.For(typeof(T));
            var result = new List<T>();
            Run(command =>
            {
                Prepare(command, query, args);
                using (var reader = command.ExecuteReader())
                {
                    var columns = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => new { Ordinal = i, Column = map.Find(reader.GetName(i)) })
                        .Where(c => c.Column != null).ToList();
                    while (reader.Read())
                    {
                        var item = new T();
                        foreach (var c in columns)
                            c.Column.Property.SetValue(item, ReadValue(reader, c.Ordinal, c.Column.Property.PropertyType));
                        result.Add(item);
                    }
                }
                return 0;
            });
            return result;
        }

        /// <summary>
        /// Runs the action's calls on this connection in one transaction: all of them are
        /// committed, or, when the action throws, none, and the exception goes on to the caller.
        /// A call inside an action already in a transaction joins it.
        /// </summary>
        public void RunInTransaction(Action action)
        {
            if (_transaction != null)
            {
                action();
                return;
            }
            using (var connection = new SqliteConnection("Data Source=" + _databasePath))
            {
                connection.Open();
                _transaction = connection.BeginTransaction();
                try
                {
                    action();
                    _transaction.Commit();
                }
                catch
                {
                    _transaction.Rollback();
                    throw;
                }
                finally
                {
                    _transaction = null;
                }
            }
        }

        int Run(Func<SqliteCommand, int> action)
        {
            if (_transaction != null)
                using (var command = _transaction.Connection.CreateCommand())
                {
                    command.Transaction = _transaction;
                    return action(command);
                }
            using (var connection = new SqliteConnection("Data Source=" + _databasePath))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    var count = action(command);
                    transaction.Commit();
                    return count;
                }
            }
        }

        static int InsertRow(SqliteCommand command, object obj, string verb)
        {
            var map = TableMapping.For(obj.GetType());
            var columns = map.Columns.Where(c => !c.IsAutoIncrement).ToList();
            var count = Execute(command, string.Format("{0} INTO [{1}] ({2}) VALUES ({3})", verb, map.TableName,
                string.Join(", ", columns.Select(c => "[" + c.Name + "]")), string.Join(", ", columns.Select(c => "?"))),
                columns.Select(c => c.Property.GetValue(obj)).ToArray());
            var autoIncrement = map.Columns.FirstOrDefault(c => c.IsAutoIncrement);
            if (autoIncrement != null)
            {
                command.CommandText = "SELECT last_insert_rowid()";
                command.Parameters.Clear();
                autoIncrement.Property.SetValue(obj, Convert.ChangeType(command.ExecuteScalar(), autoIncrement.Property.PropertyType));
            }
            return count;
        }

        static int Execute(SqliteCommand command, string sql, params object[] args)
        {
            Prepare(command, sql, args);
            return command.ExecuteNonQuery();
        }

        static void Prepare(SqliteCommand command, string sql, object[] args)
        {
            // Each "?" gets a name of its own; named placeholders keep theirs. The arguments bind to
            // the distinct names in the order they first appear, as SQLite numbers them.
            var number = 0;
            command.CommandText = Regex.Replace(sql, @"\?", m => "@p" + number++);
            command.Parameters.Clear();
            var names = Regex.Matches(command.CommandText, @"[@:$][A-Za-z_][A-Za-z0-9_]*").Cast<Match>()
                .Select(m => m.Value).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            for (var i = 0; i < names.Count && i < args.Length; i++)
                command.Parameters.Add(ToParameter(names[i], args[i]));
        }

        static SqliteParameter ToParameter(string name, object value)
        {
            if (value is DateTime)
                return new SqliteParameter(name, System.Data.DbType.DateTime) { Value = value };
            if (value is float)
                value = double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return new SqliteParameter(name, value ?? DBNull.Value);
        }

        static object ReadValue(SqliteDataReader reader, int ordinal, Type type)
        {
            if (reader.IsDBNull(ordinal))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(DateTime))
                return reader.GetDateTime(ordinal);
            return Convert.ChangeType(reader.GetValue(ordinal), type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The rows of one table, filtered in memory by the predicates given to Where.
    /// </summary>
    public class TableQuery<T> : IEnumerable<T> where T : new()
    {
        readonly SQLiteConnection _connection;
        readonly Func<T, bool> _predicate;

        internal TableQuery(SQLiteConnection connection, Func<T, bool> predicate)
        {
            _connection = connection;
            _predicate = predicate;
        }

        public TableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            var added = predicate.Compile();
            var previous = _predicate;
            return new TableQuery<T>(_connection, previous == null ? added : item => previous(item) && added(item));
        }

        public T FirstOrDefault()
        {
            return Enumerable.FirstOrDefault(this);
        }

        public IEnumerator<T> GetEnumerator()
        {
            var rows = _connection.Query<T>(string.Format("SELECT * FROM [{0}]", TableMapping.For(typeof(T)).TableName));
            return (_predicate == null ? rows : rows.Where(_predicate)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Table name and columns of a class: [Table] or the class name; every public read-write
    /// property without [Ignore], named by [Column] or the property name.
    /// </summary>
    class TableMapping
    {
        internal class Column
        {
            internal PropertyInfo Property;
            internal string Name;
            internal bool IsPrimaryKey;
            internal bool IsAutoIncrement;
        }

        static readonly Dictionary<Type, TableMapping> Mappings = new Dictionary<Type, TableMapping>();

        internal string TableName;
        internal List<Column> Columns;

        internal Column PrimaryKey
        {
            get
            {
                var primaryKey = Columns.FirstOrDefault(c => c.IsPrimaryKey);
                if (primaryKey == null)
                    throw new NotSupportedException("Cannot find or delete " + TableName + ": it has no PK");
                return primaryKey;
            }
        }

        internal Column Find(string columnName)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase));
        }

        internal static TableMapping For(Type type)
        {
            lock (Mappings)
            {
                TableMapping mapping;
                if (!Mappings.TryGetValue(type, out mapping))
                {
                    var table = type.GetCustomAttribute<TableAttribute>(true);
                    mapping = new TableMapping
                    {
                        TableName = table != null ? table.Name : type.Name,
                        Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<IgnoreAttribute>(true) == null)
                            .Select(p => new Column
                            {
                                Property = p,
                                Name = p.GetCustomAttribute<ColumnAttribute>(true)?.Name ?? p.Name,
                                IsPrimaryKey = p.GetCustomAttribute<PrimaryKeyAttribute>(true) != null,
                                IsAutoIncrement = p.GetCustomAttribute<AutoIncrementAttribute>(true) != null
                            }).ToList()
                    };
                    Mappings[type] = mapping;
                }
                return mapping;
            }
        }
    }
}
