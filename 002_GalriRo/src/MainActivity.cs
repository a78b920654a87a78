/*
 * Sets the database path, storage folder, number format and large text size first, then starts the
 * logger and the data provider while the splash layout is shown. The provider's callbacks are
 * wrapped in RunOnUiThread, so dialogs and layout changes happen on the UI thread. An error dialog
 * finishes the activity on OK. Success replaces the splash with the hub, whose image buttons each
 * start one screen and whose options menu starts synchronisation, settings or info.
 */
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalriRo.DASServer;
using GalriRo.DataStructures;
using GalriRo.Views;
using Peltator.Android;

namespace GalriRo
{
    /// <summary>
    /// Start screen: fills the global settings, shows the splash while the data provider creates or
    /// upgrades the database, then shows the hub with its buttons and options menu.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Landscape, Theme = "@style/MyTheme.Splash")]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.StartSplash);

            GlobalSettings.Instance.DatabasePath = Path.Combine(FilesDir.AbsolutePath, "galriro.db");
            GlobalSettings.Instance.ExternalStorage = Path.Combine(Environment.ExternalStorageDirectory.AbsolutePath, "GalriRo");
            // InvariantCulture writes '.' as the decimal separator, which is what the hour and
            // amount input checks expect.
            GlobalSettings.Instance.NumberFormat = System.Globalization.CultureInfo.InvariantCulture;
            // This value is read once from the theme, and the hours tables use it as their text
            // size.
            GlobalSettings.Instance.TextAppearanceLarge = new ResourceValues(this).GetTextAppearanceLarge();
            // The planting presenter logs through log4net into the app's storage.
            Logging.Logger.InitializeLogger(log4net.Core.Level.Info, Path.Combine(FilesDir.AbsolutePath, "galriro.log"));

            // The second callback chooses between the hub and the error, so the activity stays on
            // the splash until that callback runs.
            DataProvider.InitializeDataprovider(
                (success, error) => RunOnUiThread(() => ShowError(error)),
                (success, error) => RunOnUiThread(() => { if (success) ShowHub(); else ShowError(error); }));
        }

        private void ShowHub()
        {
            SetContentView(Resource.Layout.Main);
            FindViewById(Resource.Id.imageButton1).Click += (s, e) => StartActivity(typeof(MibelioIsWorkingView));
            FindViewById(Resource.Id.imageButton2).Click += (s, e) => StartActivity(typeof(MibelioIsPlantingActivity));
            FindViewById(Resource.Id.imageButton3).Click += (s, e) => StartActivity(typeof(MibelioHatGearbeitetView));
            FindViewById(Resource.Id.imageButton4).Click += (s, e) => StartActivity(typeof(MibelioIsReportingReportListView));
            // Without a valid stored licence the title marks the test version.
            Title = GetString(new LicenceActivator().IsLicenceValid()
                ? Resource.String.HauptansichtUeberschrift
                : Resource.String.HauptansichtUeberschriftTestversion);
        }

        private void ShowError(string error)
        {
            // OK finishes this activity, so a failed start closes the screen instead of going on
            // to the hub.
            ShowMessage(Resource.String.SimpleError, error, (s, e) => Finish());
        }

        /// <summary>
        /// When ok is left null, the OK button only closes the dialog.
        /// </summary>
        private void ShowMessage(int title, string message, System.EventHandler<Android.Content.DialogClickEventArgs> ok = null)
        {
            new AlertDialog.Builder(this)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(Android.Resource.String.Ok, ok ?? ((s, e) => { }))
                .Show();
        }

        /// <summary>
        /// Runs the DAS synchronisation in the background; its events arrive off the UI thread.
        /// </summary>
        private void Synchronize()
        {
            var progressDialog = new ProgressDialog(this);
            progressDialog.SetTitle(GetString(Resource.String.Syncing));
            progressDialog.SetMessage(GetString(Resource.String.Wait));
            // The dialog cannot be cancelled, so it stays until the error or finished event
            // dismisses it.
            progressDialog.SetCancelable(false);
            progressDialog.Show();

            var synchronizer = new Synchronizer();
            // Max is set on every event, so the bar follows whatever total is reported. For
            // example, Max 10 with Progress 3 shows 3 of 10.
            synchronizer.Progress += (s, e) => RunOnUiThread(() =>
            {
                progressDialog.Max = e.MaxProcessesAmount;
                progressDialog.Progress = e.CurrentProcess;
            });
            synchronizer.ErrorOccurred += (s, e) => RunOnUiThread(() =>
            {
                progressDialog.Dismiss();
                // When no error message is given, the inner exception's message is shown instead.
                ShowMessage(Resource.String.SimpleError, e.ErrorMessage ?? e.InnerException?.Message);
            });
            synchronizer.Finished += (s, e) => RunOnUiThread(() =>
            {
                progressDialog.Dismiss();
                ShowMessage(Resource.String.SynchronisationSucceded, e.Message);
            });
            // The handlers are attached before Start, so events raised early are not missed.
            synchronizer.Start();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.Sync)
            {
                Synchronize();
                return true;
            }
            if (item.ItemId == Resource.Id.AppEinstellungen)
            {
                StartActivity(typeof(SettingsActivity));
                return true;
            }
            if (item.ItemId == Resource.Id.Info)
            {
                StartActivity(typeof(InfoActivity));
                return true;
            }
            // Items not handled above go to the base class, which returns false for them.
            return base.OnOptionsItemSelected(item);
        }
    }
}
