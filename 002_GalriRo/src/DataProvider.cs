/*
 * Runs the database setup on a background thread and reports the outcome through callbacks. Each
 * InitializeDataprovider call replaces both static callbacks. The first call creates the single
 * instance and starts a thread that runs Database.Init. Later calls report success immediately.
 * The callbacks are invoked on that background thread.
 */
using System;
using System.Threading;
using GalriRo.Repositories;
using GalriRo.DataStructures;
using GalriRo.MibelioIsReporting;

namespace GalriRo
{
	public class DataProvider
	{
        #region Declares

        private static CompleteCallback _errorCallback;
		private static CompleteCallback _finishedCallback;

		private static DataProvider _instance;

		#endregion

		#region *ctors

		private DataProvider()
		{
		}

		#endregion

		#region Public interface

		public static void InitializeDataprovider(CompleteCallback errorCallback, CompleteCallback finishedCallback)
		{
			_errorCallback = errorCallback;
			_finishedCallback = finishedCallback;

			if(_instance != null)
			{
				_finishedCallback (true, string.Empty);
				return;
			}

			_instance = new DataProvider();
			_instance.Initialize();
		}

		private void Initialize()
		{
			new Thread (InitializeDatabase).Start ();
		}

		private void InitializeDatabase()
		{
			try
			{
				var database = new Database();
				var error = "";
				var success = database.Init(out error);

				_finishedCallback(success, error);
			}
			catch (Exception e)
            {
                // An exception goes only to the error callback, with message and stack trace; the
                // finished callback is then not called.
                _errorCallback(false, e.Message + "\r\n" + e.StackTrace);
			}
		}

		#endregion
    }
}
