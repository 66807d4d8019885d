/*
 * Collects a new passphrase and passes it to a completion callback supplied through the navigation
 * arguments. Navigation sets the minimum length and the master-key warning for the view and shows
 * any error in the arguments. The view sets PasswordValid, which alone decides whether the submit
 * command can run; the entered value itself is not checked here.
 */
using System;
using Rentevia.Core;
using Rentevia.UI.ViewModels;
using Rentevia.Core.Annotations;
using Strings = Rentevia.Assets.Strings.SecStrings;

namespace Rentevia.UI.ViewModels
{
    public class EnterNewPasswordViewModel : RenteviaBaseViewModel, IPasswordChangeViewModel
    {
        private bool _isRunningTask;
        private Action<string> _completionHandler;
        private bool _isMasterKeySet;
        private int _minPasswordLength;
        private GalaSoft.MvvmLight.CommandWpf.RelayCommand<string> _enterNewPasswordCommand;
        private bool _passwordValid;

        public EnterNewPasswordViewModel()
        {
            // The can-execute check ignores its argument and reads only PasswordValid.
            EnterNewPasswordCommand = CreateRelayCommand<string>(EnterNewPassword, p => PasswordValid);
        }

        public bool PasswordValid
        {
            get { return _passwordValid; }
            // Unlike the other properties, this setter raises no property-changed event; it only
            // makes the command re-check whether it can run.
            set
            {
                _passwordValid = value;
                EnterNewPasswordCommand.RaiseCanExecuteChanged();
            }
        }

        public int MinPasswordLength
        {
            get { return _minPasswordLength; }
            set { Set(() => MinPasswordLength, ref _minPasswordLength, value); }
        }


        public bool IsMasterKeySet
        {
            get { return _isMasterKeySet; }
            set { Set(() => IsMasterKeySet, ref _isMasterKeySet, value); }
        }

        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<string> EnterNewPasswordCommand
        {
            get { return _enterNewPasswordCommand; }
            private set { Set(() => EnterNewPasswordCommand, ref _enterNewPasswordCommand, value); }
        }

        public bool IsRunningTask
        {
            get { return _isRunningTask; }
            set { Set(() => IsRunningTask, ref _isRunningTask, value); }
        }

        public void OnNavigatedTo(NewPasswordNavigationArgs args)
        {
            IsRunningTask = false;
            MinPasswordLength = args.MinPassphraseLength;
            IsMasterKeySet = args.MasterKeyWarning;
            _completionHandler = args.CompletionHandler;

            // Any exception carried in the arguments is shown under the generic error label, with
            // no separate message per type.
            if (args.Exception != null)
            {
                OnOperationFailed(new ErrorEventArgs(Strings.LAB_RenteviaError, args.Exception));
            }
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            var newPasswordArgs = args as NewPasswordNavigationArgs;
            if (newPasswordArgs != null)
            {
                OnNavigatedTo(newPasswordArgs);
            }
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            IsRunningTask = false;
        }

        private void EnterNewPassword(string passphrase)
        {
            // Without a callback, nothing happens and the busy flag stays false.
            if (_completionHandler != null)
            {
                IsRunningTask = true;
                _completionHandler(passphrase);
            }
        }
    }
}
