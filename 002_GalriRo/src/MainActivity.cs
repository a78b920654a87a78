using System.Globalization;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalriRo.DataStructures;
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
            GlobalSettings.Instance.NumberFormat = CultureInfo.InvariantCulture;
            GlobalSettings.Instance.TextAppearanceLarge = new ResourceValues(this).GetTextAppearanceLarge();

            DataProvider.InitializeDataprovider(
                (success, error) => RunOnUiThread(() => ShowError(error)),
                (success, error) => RunOnUiThread(() => { if (success) ShowHub(); else ShowError(error); }));
        }

        private void ShowHub()
        {
            SetContentView(Resource.Layout.Main);
            Title = GetString(Resource.String.HauptansichtUeberschrift);
        }

        private void ShowError(string error)
        {
            new AlertDialog.Builder(this)
                .SetTitle(Resource.String.SimpleError)
                .SetMessage(error)
                .SetPositiveButton(Android.Resource.String.Ok, (s, e) => Finish())
                .Show();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return true;
        }
    }
}
