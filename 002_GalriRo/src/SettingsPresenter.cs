/*
 * Backs the settings screen by loading stored connection settings into the view and tracking the
 * four text inputs as the user edits them. Test and Save are enabled only while all four inputs
 * are non-empty. Settings are saved through the SQLite repository, and the server is tested with
 * an authenticated HTTP request. Initialize must be called once after construction to subscribe to
 * the view's events and fill the fields.
 */
using System;
using System.Net;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo
{
    public class SettingsPresenter
    {
        private ISettingsView _view;
        /// <summary>
        /// These fields stay empty until loaded or typed, which keeps both buttons disabled through
        /// SetButtonsState.
        /// </summary>
        private string _deviceNumber = string.Empty;
        private string _password = string.Empty;
        private string _port = string.Empty;
        private string _server = string.Empty;
        private ISettingsRepository _settingsRepository = new SQLiteSettingsRepository();

        public SettingsPresenter(ISettingsView view)
        {
            _view = view;
        }

        public void Initialize()
        {
            _view.SaveSettingsRequested += OnSaveSettingsRequested;
            _view.TestSettingsRequested += OnTestSettingsRequested;
            _view.CancelRequested += OnCancelRequested;
            _view.BackRequested += OnBackRequested;

            _view.ServerChanged += OnServerChanged;
            _view.PortChanged += OnPortChanged;
            _view.DeviceNumberChanged += OnDeviceNumberChanged;
            _view.PasswordChanged += OnPasswordChanged;

            GetPreferences();
        }

        private void GetPreferences()
        {
            var settings = _settingsRepository.Get();
            // With no stored settings the fields stay empty and the view is not updated.
            if (settings == null)
                return;

            _deviceNumber = settings.DeviceNumber ?? "";
            _server = settings.ServerName ?? "";
            _password = settings.Password ?? "";
            // The port is stored as an int but kept here as text, like the other inputs.
            _port = settings.Port.ToString();

            _view.SetDeviceNumber(_deviceNumber);
            _view.SetServer(_server);
            _view.SetPort(_port);
            _view.SetPassword(_password);
        }

        private void OnBackRequested()
        {
            _view.ShowSaveDialog();
        }

        private void OnCancelRequested()
        {
            _view.FinishSettingsActivity();
        }

        private void OnDeviceNumberChanged(string deviceNumber)
        {
            _deviceNumber = deviceNumber;
            SetButtonsState();
        }

        private void OnPasswordChanged(string password)
        {
            _password = password;
            SetButtonsState();
        }

        private void OnPortChanged(string port)
        {
            _port = port;
            SetButtonsState();
        }

        private void OnSaveSettingsRequested()
        {
            SaveSettings();
        }

        private void OnServerChanged(string server)
        {
            _server = server;
            SetButtonsState();
        }

        private void OnTestSettingsRequested()
        {
            _view.ShowTestDialog();
            // A port or server the address cannot be built from fails the test too, instead of
            // ending the app behind the progress dialog that only a test result closes.
            try { TestSettings(); }
            catch (Exception) { _view.ShowFailedTestDialog(); }
        }

        private void SaveSettings()
        {
            // The port must parse as an int. A non-numeric or too large port, or a failing
            // repository save, lands in the catch, and the screen stays open with a message.
            try
            {
                var settings = new Settings
                {
                    DeviceNumber = _deviceNumber,
                    Password = _password,
                    ServerName = _server,
                    Port = int.Parse(_port)
                };
                _settingsRepository.Save(settings);
                _view.FinishSettingsActivity();
            }
            catch (Exception)
            {
                _view.ShowCantSaveSettingsMessage();
            }
        }

        /// <summary>
        /// Called after every input change, so any one empty field disables both Test and Save.
        /// </summary>
        private void SetButtonsState()
        {
            if (string.IsNullOrEmpty(_deviceNumber) ||
                string.IsNullOrEmpty(_password) ||
                string.IsNullOrEmpty(_server) ||
                string.IsNullOrEmpty(_port))
            {
                _view.DisableTestButton();
                _view.DisableSaveButton();
                return;
            }
            _view.EnableTestButton();
            _view.EnableSaveButton();
        }

        private void TestSettings()
        {
            // UriBuilder defaults to the http scheme and its Uri ends with a slash, so the path is
            // appended right after host and port. For example, server srv and port 8080 give an
            // http address for host srv, port 8080 and path mibelio/mitarbeiter.
            var url = new UriBuilder {Host = _server,
                Port = int.Parse(_port)}.Uri + "mibelio/mitarbeiter";
             
            WebRequest request = WebRequest.Create(url);
            // The timeout is 5000 ms, and the device number and password are sent as the request's
            // user name and password.
            request.Timeout = 5000;
            request.Credentials = new NetworkCredential(_deviceNumber, _password);
            WebResponse response = null;
            try
            {
                response = request.GetResponse();
                _view.ShowSucceededTestDialog();
            }
            catch (WebException)
            {
                _view.ShowFailedTestDialog();
            }
            finally
            {
                response?.Close();
            }
        }
    }
}
