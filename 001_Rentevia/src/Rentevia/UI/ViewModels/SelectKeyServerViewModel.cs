/*
 * Lets the user choose where keys are kept: on the remote key server, or in a local key file that
 * is either created or opened. Choosing remote goes to sign-up without a key path. Creating a file
 * goes to sign-up with the chosen path, and opening one verifies the file and goes to login with
 * the email it contains. Failures in the local-file paths are shown with one shared error message.
 */
using System;
using Rentevia.Core;
using Rentevia.Core.KeyServer;
using GalaSoft.MvvmLight.CommandWpf;
using Strings = Rentevia.Assets.Strings.SecStrings;

namespace Rentevia.UI.ViewModels
{
    public class SelectKeyServerViewModel : RenteviaBaseViewModelWithDialogs<SelectKeyServerDialog>
    {
        public KeyFileVerification KeyFileVerification { get; set; }
        public string LocalKeyFilePath { get; set; }

        public SelectKeyServerViewModel()
        {
            SelectRemoteKeyServerCommand = CreateRelayCommand(SelectRemoteKeyServer);
            ShowLocalKeyServerBrowseDialogCommand = CreateRelayCommand<bool>(ShowLocalKeyServerBrowseDialog);
            CreateLocalKeyServerCommand = CreateRelayCommand<string>(CreateLocalKeyServer);
            OpenLocalKeyServerCommand = CreateRelayCommand<string>(OpenLocalKeyServer);
        }

        private void CreateLocalKeyServer(string path)
        {
            try
            {
                // The busy flag is set before navigating, and success is reported only if
                // navigation does not throw.
                IsRunningTask = true;
                LocalKeyFilePath = path;
                Navigate(SignUpNavigationArgs.Create(path));
                OnSuccess();
            }
            catch (Exception exception)
            {
                OnException(Strings.MSG_ErrorLoadingLocalKeyFile, exception);
            }
        }

        private void OpenLocalKeyServer(string path)
        {
            try
            {
                IsRunningTask = true;
                // Verification runs synchronously on the calling thread; if it throws, there is no
                // navigation and the error message is shown instead.
                KeyFileVerification = Core.KeyServerService.VerifyLocalKeyFile(path);
                // The login email comes from the verified file, and the passphrase is reported as
                // not stored.
                Navigate(LoginNavigationArgs.Create(KeyFileVerification.Email, false, path));
                OnSuccess();
            }
            catch (Exception exception)
            {
                OnException(Strings.MSG_ErrorLoadingLocalKeyFile, exception);
            }
        }

        private void ShowLocalKeyServerBrowseDialog(bool open)
        {
            // The command argument picks the dialog: true opens an existing key file, and false
            // creates a new one.
            ShowDialog(open ? SelectKeyServerDialog.OpenKeyFile : SelectKeyServerDialog.CreateKeyFile);
        }

        private void SelectRemoteKeyServer()
        {
            // The shared empty arguments carry no key file path, so registration runs in online
            // mode.
            Navigate(SignUpNavigationArgs.Empty);
        }

        public RelayCommand SelectRemoteKeyServerCommand { get; private set; }
        public RelayCommand<bool> ShowLocalKeyServerBrowseDialogCommand { get; private set; }
        public RelayCommand<string> CreateLocalKeyServerCommand { get; private set; }
        public RelayCommand<string> OpenLocalKeyServerCommand { get; private set; }
    }
}
