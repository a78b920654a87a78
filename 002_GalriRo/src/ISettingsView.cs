/*
 * Contract for the settings screen. Server, port, password and device number are edited as text
 * through change events and written back with setters; the screen also asks to test, save, go back
 * or cancel. The driving code answers with test and save dialogs, enables or disables each field
 * and the test and save buttons, and closes the screen.
 */
using System;

namespace GalriRo
{
    public interface ISettingsView
    {
        event Action<string> ServerChanged;

        event Action<string> PortChanged;

        event Action<string> PasswordChanged;

        event Action<string> DeviceNumberChanged;
        
        event Action TestSettingsRequested;

        event Action SaveSettingsRequested;

        event Action BackRequested;

        event Action CancelRequested;

        void SetServer(string server);

        void SetPort(string port);

        void SetPassword(string password);

        void SetDeviceNumber(string deviceNumber);

        void ShowFailedTestDialog();

        void ShowSucceededTestDialog();

        void ShowSaveDialog();

        void FinishSettingsActivity();

        void ShowCantSaveSettingsMessage();

        void EnableEditTextServer();

        void DisableEditTextServer();

        void EnableEditTextPort();

        void DisableEditTextPort();

        void EnableEditTextPassword();

        void DisableEditTextPassword();

        void DisableEditTextDeviceNumber();

        void EnableEditTextDeviceNumber();

        void EnableTestButton();

        void DisableTestButton();

        void ShowTestDialog();

        void EnableSaveButton();

        void DisableSaveButton();
    }
}
