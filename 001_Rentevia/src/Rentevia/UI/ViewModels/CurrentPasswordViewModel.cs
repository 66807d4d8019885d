/*
 * Asks the user for the current passphrase and hands the entered value to a completion callback
 * that comes with the navigation arguments. Each navigation resets the busy flag, sets a warning
 * text when a master key is set, prefills the old passphrase and reports any error carried in the
 * arguments. The submit command is enabled only for a passphrase that is not blank.
 */
using System;
using Rentevia.Core;
using Rentevia.UI.ViewModels;
using Rentevia.Core.Annotations;
using Strings = Rentevia.Assets.Strings.SecStrings;

namespace Rentevia.UI.ViewModels
{
    public class CurrentPasswordViewModel : RenteviaBaseViewModel, IPasswordValidator
    {
        /// <summary>
        /// Set from the navigation arguments; until the first navigation it is null and submitting
        /// only marks the task as running.
        /// </summary>
        private Action<string> _completionHandler;
        private string _description;
        private string _oldPassword;
        private bool _isRunningTask;

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        public bool IsRunningTask
        {
            get { return _isRunningTask; }
            set { Set(() => IsRunningTask, ref _isRunningTask, value); }
        }

        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<string> CurrentPasswordCommand { get; private set; }

        public string OldPassword
        {
            get { return _oldPassword; }
            set { Set(() => OldPassword, ref _oldPassword, value); }
        }

        public CurrentPasswordViewModel()
        {
            CurrentPasswordCommand = CreateRelayCommand<string>(CurrentPassword, IsPasswordValid);
        }

        /// <summary>
        /// Marks the view as busy before the callback runs, so the view can show progress while the
        /// callback checks the passphrase.
        /// </summary>
        private void CurrentPassword(string passphrase)
        {
            IsRunningTask = true;
            _completionHandler?.Invoke(passphrase);
        }

        public void OnNavigatedTo(CurrentPassphraseNavigationArgs args)
        {
            IsRunningTask = false;
            // The warning text is shown only when the arguments flag a master key; otherwise the
            // description is empty.
            Description = args.MasterKeyWarning ? Strings.DESC_MasterKeyIsSetCompanyCanAccessAllFiles : "";
            OldPassword = args.OldPassphrase;
            _completionHandler = args.CompletionHandler;

            // The command is re-evaluated here because the prefilled passphrase and the new
            // callback may change whether submitting is possible.
            RaiseCanExecuteChanged();

            if (args.Exception != null)
            {
                // A wrong passphrase gets its own message, and every other exception is shown
                // under the generic error label.
                if (args.Exception is WrongPassphraseException)
                {
                    OnOperationFailed(new ErrorEventArgs(Strings.MSG_WrongPassword, args.Exception));
                }
                else
                {
                    OnOperationFailed(new ErrorEventArgs(Strings.LAB_RenteviaError, args.Exception));
                }
            }
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            var currentPassphraseArgs = args as CurrentPassphraseNavigationArgs;
            if (currentPassphraseArgs != null)
            {
                // Arguments of any other type are ignored, and this override does not call the
                // base implementation.
                OnNavigatedTo(currentPassphraseArgs);
            }
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            IsRunningTask = false;
        }

        /// <summary>
        /// Used as the command's can-execute check; null, empty and whitespace-only input all
        /// disable submitting.
        /// </summary>
        public bool IsPasswordValid(string password)
        {
            return !string.IsNullOrWhiteSpace(password);
        }
    }
}
