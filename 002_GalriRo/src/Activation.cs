/*
 * OnCreate wires the screen once: it fills in the letter code, OK hands the typed text to
 * Activate, and Cancel finishes with Result.Canceled, so the caller sees either Ok or Canceled.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using GalriRo.Repositories;
using GalriRo.Views;

namespace GalriRo
{
    /// <summary>
    /// Licence activation started from the info screen: shows this device's letter code and checks
    /// the typed licence key; only a valid key is stored and answered with Result.Ok.
    /// </summary>
    [Activity(Label = "@string/Activation_Header", ScreenOrientation = ScreenOrientation.Landscape,
        Theme = "@android:style/Theme.Holo.Light")]
    public class Activation : Activity
    {
        private readonly ILicenceActivator _licenceActivator = new LicenceActivator();
        private EditText _textLicense;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Freischaltung);

            FindViewById<TextView>(Resource.Id.labelLetterCode).Text =
                LicenceManagerEx.FormatLetterCode(_licenceActivator.GetLetterCode());
            _textLicense = FindViewById<EditText>(Resource.Id.textLicense);
            // The text is read when OK is pressed, not when the screen is built.
            FindViewById<Button>(Resource.Id.btnOK).Click += delegate { Activate(_textLicense.Text); };
            FindViewById<Button>(Resource.Id.btnCancel).Click += delegate
            {
                SetResult(Result.Canceled);
                Finish();
            };
        }

        private void Activate(string licence)
        {
            // An invalid key only shows a toast and leaves the activity open, so the user can
            // correct it and press OK again.
            if (!_licenceActivator.IsLicenceValid(licence))
            {
                Toast.MakeText(this, Resource.String.Activation_InvalidLicence, ToastLength.Long).Show();
                return;
            }
            // Saving comes before the result is set, so a Save that throws leaves the activity
            // open without reporting Ok.
            new SQLiteLicenceRepository().Save(licence);
            SetResult(Result.Ok);
            Finish();
        }
    }
}
