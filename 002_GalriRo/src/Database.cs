/*
 * Brings the SQLite file in line with version 2.4.0. Init reads the stored version. If none is
 * stored, it deletes the file, runs the DDL script from the app assets and records the version. If
 * the stored version is older, it first reads the licence and settings, rebuilds the database,
 * then writes them and the version back. An equal or newer stored version leaves the file as it
 * is.
 */
using System;
using System.Data.Common;
using System.IO;
using Android.App;
using Android.OS;
using Mono.Data.Sqlite;
using GalriRo.Repositories;
using GalriRo.DataStructures;

namespace GalriRo
{
    public class Database
    {
		#region Declares

		int _majorVersion = 2;
		int _minorVersion = 4;
		int _revision = 0;

		string _version => string.Format("{0}.{1}.{2}", _majorVersion, _minorVersion, _revision);
		/// <summary>
		/// Derived from the same numbers as _version: "2.4.0" pairs with "ddl_galriro_2_4_0.sql".
		/// </summary>
		string _assetPath => string.Format("ddl_galriro_{0}_{1}_{2}.sql", _majorVersion, _minorVersion, _revision);
		string _path = GlobalSettings.Instance.DatabasePath;

		#endregion

		#region Repositories

		ISettingsRepository _settingsRepository = new Repositories.SQLiteSettingsRepository ();
		ILicenceRepository _licenceRepository = new Repositories.SQLiteLicenceRepository ();
		IDBDescriptionRepository _dbDescriptionRepository = new Repositories.SQLiteDBDescriptionRepository ();

		#endregion

		#region Public interface

		internal bool Init (out string error)
		{
			var success = true; 
			error = "";

			var databaseVersion = _dbDescriptionRepository.GetVersion ();

			if(string.IsNullOrEmpty (databaseVersion))
			{
				DeleteDatabase ();
				CreateDatabase (out error, out success);
				_dbDescriptionRepository.InsertVersion (_version);
			}
			else if(IsObsoleteDatabaseVersion (databaseVersion))
			{
				// Read before the file is deleted, so the licence and settings survive the
				// rebuild.
				var licenceHashValue = _licenceRepository.Get ();
				var settings = _settingsRepository.Get ();

				DeleteDatabase ();
				CreateDatabase (out error, out success);

				_licenceRepository.Save (licenceHashValue);
				_settingsRepository.Save (settings);
				_dbDescriptionRepository.InsertVersion (_version);
			}

			return success;
		}

		#endregion

		#region Helper

		/// <summary>
		/// Each part is compared on its own, so the stored text must have three numeric
		/// dot-separated parts, otherwise parsing throws. Example: stored "2.3.5" has minor 3 &lt;
		/// 4, so it is obsolete.
		/// </summary>
		private bool IsObsoleteDatabaseVersion (string databaseVersion)
		{
			var splittedVersion = databaseVersion.Split ('.');
			var databaseMajorVersion = int.Parse (splittedVersion [0]);
			var databaseMinorVersion = int.Parse (splittedVersion [1]);
			var databaseRevision = int.Parse (splittedVersion [2]);

			if (_majorVersion > databaseMajorVersion)
				return true;
			if (_minorVersion > databaseMinorVersion)
				return true;
			if (_revision > databaseRevision)
				return true;

			return false;
		}

		private void DeleteDatabase ()
		{
			try
			{
				// Failures such as a missing file are ignored; creation then opens whatever
				// exists.
				File.Delete (_path);
			}
			catch (Exception) {}
		}

		void CreateDatabase (out string error, out bool success)
		{
			using (var connection = CreateConnection(out success, out error))
			{
				// Without a connection, CreateConnection's error is reported as it is.
				if (connection == null)
					return;

				using (var streamReader = new StreamReader (Application.Context.Assets.Open (_assetPath)))
				{
					using (var sqliteCommand = connection.CreateCommand())
					{
						sqliteCommand.CommandText = streamReader.ReadToEnd();
						sqliteCommand.ExecuteNonQuery();
					}
				}
			}

			// Reached only when a connection was opened and the script ran without throwing.
			success = true;
		}

		SqliteConnection CreateConnection (out bool success, out string error)
		{
			var sqliteBuilder = new SqliteConnectionStringBuilder ();
			sqliteBuilder.DataSource = _path;
			sqliteBuilder.UseUTF16Encoding = true;
			sqliteBuilder.PageSize = 4096;
			sqliteBuilder.Version = 3;
			// The "New" flag is set only when no file exists, so an existing file is opened rather
			// than replaced.
			if (!File.Exists (_path))
				sqliteBuilder.Add ("New", true);
			var connection = new SqliteConnection (sqliteBuilder.ConnectionString);

			try
			{
				connection.Open ();
				success = true;
				error = string.Empty;
				return connection;
			}
			catch (Exception)
			{
				success = false;
				error = "Es konnte keine Verbindung zur Datenbank erstellt werden";
				return null;
			}
		}

		#endregion
    }
}
