/*
 * Edits the connection settings: server, port, device number and password. Each edit goes to the
 * SettingsPresenter as a change event, and the presenter enables or disables the fields and the
 * Save and Test buttons, fills in the values and decides when the screen closes. A connection test
 * shows a progress dialog, which the success or failure dialog later closes. The hardware back key
 * and the Back button raise different events, so the presenter can treat them in different ways.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content.PM;
using Android.Text;
using Peltator.Android;
using Log = Android.Util.Log;

namespace GalriRo
{
    [Activity(
        Label = "@string/MibelioEinstellungen",
        Theme = "@android:style/Theme.Holo.Light",
        ScreenOrientation = ScreenOrientation.Landscape,
        LaunchMode = LaunchMode.SingleTop
    )]
    public class SettingsActivity : Activity, ISettingsView {

        private Button _buttonBack;
        private Button _buttonSave;
        private Button _buttonTest;
        private EditText _editTextDeviceNumber;
        private EditText _editTextPassword;
        private EditText _editTextPort;
        private EditText _editTextServer;
        /// <summary>
        /// Created only in ShowTestDialog; the success and failure dialogs dismiss it, so they have
        /// to come after a ShowTestDialog call.
        /// </summary>
        private ProgressDialog _progressDialog;

        public event System.Action BackRequested;

        public event System.Action CancelRequested;

        public event System.Action<string> DeviceNumberChanged;

        public event System.Action<string> PasswordChanged;

        public event System.Action<string> PortChanged;

        public event System.Action SaveSettingsRequested;

        public event System.Action<string> ServerChanged;

        public event System.Action TestSettingsRequested;

        public void DisableEditTextDeviceNumber()
        {
            _editTextDeviceNumber.Enabled = false;
        }

        public void DisableEditTextPassword()
        {
            _editTextPassword.Enabled = false;
        }

        public void DisableEditTextPort()
        {
            _editTextPort.Enabled = false;
        }

        public void DisableEditTextServer()
        {
            _editTextServer.Enabled = false;
        }

        public void DisableSaveButton()
        {
            _buttonSave.Enabled = false;
        }

        public void DisableTestButton()
        {
            _buttonTest.Enabled = false;
        }

        public void EnableEditTextDeviceNumber()
        {
            _editTextDeviceNumber.Enabled = true;
        }

        public void EnableEditTextPassword()
        {
            _editTextPassword.Enabled = true;
        }

        public void EnableEditTextPort()
        {
            _editTextPort.Enabled = true;
        }

        public void EnableEditTextServer()
        {
            _editTextServer.Enabled = true;
        }

        public void EnableSaveButton()
        {
            _buttonSave.Enabled = true;
        }

        public void EnableTestButton()
        {
            _buttonTest.Enabled = true;
        }

        public void FinishSettingsActivity()
        {
            Finish();
        }

        /// <summary>
        /// The base call is left out, so back does not close the activity; it closes only when the
        /// presenter calls FinishSettingsActivity.
        /// </summary>
        public override void OnBackPressed()
        {
            BackRequested();
        }

        /// <summary>
        /// Writing Text raises TextChanged, so each of these setters also raises the matching
        /// change event to the presenter with the value it just set.
        /// </summary>
        public void SetDeviceNumber(string deviceNumber)
        {
            _editTextDeviceNumber.Text = deviceNumber;
        }

        public void SetPassword(string password)
        {
            _editTextPassword.Text = password;
        }

        public void SetPort(string port)
        {
            _editTextPort.Text = port;
        }

        public void SetServer(string server)
        {
            _editTextServer.Text = server;
        }

        public void ShowCantSaveSettingsMessage()
        {
            Toast.MakeText(this, Resource.String.Fehler_Einstellungen_nicht_gueltig, ToastLength.Long).Show();
        }

        /// <summary>
        /// Closes the progress spinner first, so the test result is not hidden behind it.
        /// </summary>
        public void ShowFailedTestDialog()
        {
            _progressDialog.Dismiss();
            var dialog = new AlertDialog.Builder(this).Create();
            dialog.SetButton((int)DialogButtonType.Positive, GetString(Android.Resource.String.Ok), (s, a) => {
                //close this message box
            });
            dialog.SetTitle(Resource.String.TestNegativ_Titel);
            dialog.SetMessage(GetString(Resource.String.TestNegativ_Text));
            dialog.Show();
        }

        /// <summary>
        /// Any answer other than Yes, including No, raises CancelRequested, the same event as the
        /// Back button.
        /// </summary>
        public void ShowSaveDialog()
        {
            var messageBox = new CustomMessageBox(this, GetString(Resource.String.BusinessIsBeingSaved), MessageBoxButton.YesNo);
            messageBox.OnButtonClick += (sender, result) =>
            {
                if (result == MessageBoxResult.Yes)
                {
                    SaveSettingsRequested();
                }
                else
                {
                    CancelRequested();
                }
            };
        }

        public void ShowSucceededTestDialog()
        {
            _progressDialog.Dismiss();
            var dialog = new AlertDialog.Builder(this).Create();
            dialog.SetButton((int)DialogButtonType.Positive, GetString(Android.Resource.String.Ok), (s, a) => {
                //close this message box
            });
            dialog.SetTitle(Resource.String.Core_Title_Test);
            dialog.SetMessage(GetString(Resource.String.Core_Message_Test));
            dialog.Show();
        }

        public void ShowTestDialog()
        {
           // Not cancelable, so the spinner stays until the presenter shows a test result.
           _progressDialog = new ProgressDialog(this);
            _progressDialog.SetTitle(Resource.String.CnnTest_MessageBox_Title);
            _progressDialog.SetMessage(GetString(Resource.String.CnnTest_MessageBox_Message));
            _progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            _progressDialog.SetCancelable(false);
            _progressDialog.Show();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Einstellungen);

            _buttonBack = FindViewById<Button>(Resource.Id.buttonBack);
            _buttonTest = FindViewById<Button>(Resource.Id.buttonTest);
            _buttonSave = FindViewById<Button>(Resource.Id.buttonSave);
            _editTextDeviceNumber = FindViewById<EditText>(Resource.Id.editTextDeviceNumber);
            _editTextServer = FindViewById<EditText>(Resource.Id.editTextServer);
            _editTextPassword = FindViewById<EditText>(Resource.Id.editTextPassword);
            _editTextPort = FindViewById<EditText>(Resource.Id.editTextPort);

            _buttonBack.Click += OnButtonBackClick;
            _buttonTest.Click += OnButtonTestClick;
            _buttonSave.Click += OnButtonSaveClick;

            _editTextServer.TextChanged += OnEditTextServerTextChanged;
            _editTextPort.TextChanged += OnEditTextPortTextChanged;
            _editTextDeviceNumber.TextChanged += OnEditTextDeviceNumberTextChanged;
            _editTextPassword.TextChanged += OnEditTextPasswordTextChanged;

            // The presenter is kept only in a local variable; it stays in use through the events
            // it is wired to.
            var presenter = new SettingsPresenter(this);
            presenter.Initialize();
        }

        /// <summary>
        /// The Back button raises CancelRequested, while the hardware back key raises BackRequested
        /// in OnBackPressed.
        /// </summary>
        private void OnButtonBackClick(object sender, System.EventArgs e)
        {
            CancelRequested();
        }

        private void OnButtonSaveClick(object sender, System.EventArgs e)
        {
            SaveSettingsRequested();
        }

        private void OnButtonTestClick(object sender, System.EventArgs e)
        {
            TestSettingsRequested();
        }

        /// <summary>
        /// Sends the whole current text on each change, not just the edited characters.
        /// </summary>
        private void OnEditTextDeviceNumberTextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceNumberChanged(_editTextDeviceNumber.Text);
        }

        private void OnEditTextPasswordTextChanged(object sender, TextChangedEventArgs e)
        {
            PasswordChanged(_editTextPassword.Text);
        }

        private void OnEditTextPortTextChanged(object sender, TextChangedEventArgs e)
        {
            PortChanged(_editTextPort.Text);
        }

        private void OnEditTextServerTextChanged(object sender, TextChangedEventArgs e)
        {
            ServerChanged(_editTextServer.Text);
        }
    }
}
