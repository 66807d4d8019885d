using System;
using System.Threading;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.Assets.Strings;
using Rentevia.Core.Authentication;
using Rentevia.Core.Domain;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The sign-in page: the e-mail, the key file of a local account and the password. The
    /// credentials go to the completion handler the navigation brings; without one, a local
    /// account's are reported to the authentication service the core waits on.
    /// </summary>
    public class SignInViewModel : RenteviaBaseViewModelWithDialogs<LoginWindowDialog>
    {
        private string _email;
        private string _localKeyFilePath;
        private bool _isPassphraseStored;
        private Action<UserCredentials, CancellationToken> _completionHandler;

        public SignInViewModel()
        {
            SignInCommand = CreateRelayCommand<string>(SignIn, password => !string.IsNullOrEmpty(password));
            ChangeKeyFilePathCommand = CreateRelayCommand<string>(path => LocalKeyFilePath = path);
            SignUpCommand = CreateRelayCommand(() => Navigate(SignUpNavigationArgs.Create(LocalKeyFilePath)));
        }

        public string Email
        {
            get { return _email; }
            set { Set(() => Email, ref _email, value); }
        }

        public string LocalKeyFilePath
        {
            get { return _localKeyFilePath; }
            set { Set(() => LocalKeyFilePath, ref _localKeyFilePath, value); }
        }

        public bool IsPassphraseStored
        {
            get { return _isPassphraseStored; }
            set { Set(() => IsPassphraseStored, ref _isPassphraseStored, value); }
        }

        public RelayCommand<string> SignInCommand { get; private set; }

        public RelayCommand<string> ChangeKeyFilePathCommand { get; private set; }

        public RelayCommand SignUpCommand { get; private set; }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            var loginArgs = args as LoginNavigationArgs;
            if (loginArgs == null)
            {
                return;
            }

            IsRunningTask = false;
            Email = loginArgs.Email;
            LocalKeyFilePath = loginArgs.LocalKeyFilePath;
            IsPassphraseStored = loginArgs.IsPassphraseStored;
            loginArgs.TryGetCompletionHandler(out _completionHandler);

            // The error of the previous attempt is shown on the page that asks again.
            if (loginArgs.Exception != null)
            {
                OnOperationFailed(new ErrorEventArgs(SecStrings.MSG_WrongPassword, loginArgs.Exception));
            }
        }

        private void SignIn(string password)
        {
            IsRunningTask = true;
            SharedCancellationTokenSource = new CancellationTokenSource();

            if (_completionHandler != null)
            {
                _completionHandler(new UserCredentials(password, LocalKeyFilePath), SharedCancellationTokenSource.Token);
                return;
            }

            BCApp.ServicesHolder.AuthenticationService.Report(new RenteviaLocalAuthenticationResult(password, LocalKeyFilePath));
        }
    }
}
