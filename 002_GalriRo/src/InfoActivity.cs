/*
 * Shows the installed version name and version code read from the package manager, plus fixed
 * texts, and reports whether a licence is active. The activation button opens Activation for a
 * result. CheckActivation runs once in OnCreate and again after that screen returns Ok, so a
 * licence that becomes valid there shows up without reopening this screen.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using GalriRo.Views;

namespace GalriRo
{
    [Activity(Label = "@string/MibelioInfo", LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Landscape, Theme = "@android:style/Theme.Holo.Light")]
    public class InfoActivity : Activity
    {
        /// <summary>
        /// Only IsLicenceValid is used; it decides whether the activation label and button are
        /// changed.
        /// </summary>
        private readonly ILicenceActivator _licenceActivator = new LicenceActivator();
        private TextView _textViewVersionName;
        private TextView _textViewVersionCode;
        private TextView _textViewElse;
        private TextView _textViewBuild;
        private TextView _textViewName;
        private TextView _textViewActivation;
        private Button _buttonActivation;
        /// <summary>
        /// Request code for the Activation screen, matched in OnActivityResult to pick out its
        /// reply.
        /// </summary>
        private const int REQUEST_CODE_ACTIVATION = 1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LayoutInfo);

            _textViewVersionName = FindViewById<TextView>(Resource.Id.TextViewVersionName);
            _textViewVersionCode = FindViewById<TextView>(Resource.Id.TextViewVersionCode);
            _textViewElse = FindViewById<TextView>(Resource.Id.TextViewElse);
            _textViewBuild = FindViewById<TextView>(Resource.Id.TextViewBuild);
            _textViewName = FindViewById<TextView>(Resource.Id.TextViewName);

            // VersionName and VersionCode come from the package info with no flags (0).
            _textViewVersionName.Text = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            _textViewVersionCode.Text = PackageManager.GetPackageInfo(PackageName, 0).VersionCode.ToString();
            _textViewElse.Text = Resources.GetString(Resource.String.Activation);
            _textViewName.Text = "Programm für Agrarwirtschaft und Liegenschaftsverwaltung";

            _textViewActivation = FindViewById<TextView>(Resource.Id.TextViewActivation);
            _buttonActivation = FindViewById<Button>(Resource.Id.ButtonActivation);
            // The screen is started for a result so that OnActivityResult can re-check the licence
            // when it closes.
            _buttonActivation.Click += delegate { StartActivityForResult(typeof (Activation), REQUEST_CODE_ACTIVATION); };
            _textViewBuild.Text = "DEBUG API 14";

            CheckActivation();
        }
        /// <summary>
        /// When the licence is not valid it returns early and leaves the label and button as the
        /// layout defined them. When it is valid it marks the label green and hides the button.
        /// Invisible still keeps the button's space in the layout.
        /// </summary>
        private void CheckActivation()
        {
            if (!_licenceActivator.IsLicenceValid()) return;
            _textViewActivation.Text = "Freigeschalten";
            _textViewActivation.SetTextColor(Color.ForestGreen);
            _buttonActivation.Visibility = Android.Views.ViewStates.Invisible;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            // Other request codes and non-Ok results skip the re-check; the base call still runs
            // for every result.
            if (requestCode == REQUEST_CODE_ACTIVATION && resultCode == Result.Ok)
            {
                CheckActivation();
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
