using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Rentevia.Core.Authentication;
using Rentevia.UI.WPF.BCApp.Navigation;
using Rentevia.UI.WPF.BCApp.Pages.Authentication.Dialogs;

namespace Rentevia.UI.WPF.BCApp.Pages.Authentication
{
    /// <summary>
    /// The page of a local account: an existing key file is opened with its password, a new one is
    /// created with a new password; either is reported to the authentication service the core
    /// waits on, and a failure asks for the password again with the error shown.
    /// </summary>
    public class LocalAccountPageViewModel : AbstractPageViewModel
    {
        private readonly AuthenticationService _authenticationService = ServicesHolder.AuthenticationService;

        public LocalAccountPageViewModel()
        {
            ExistingKeyFilePath = new Subject<string>();
            EnterPasswordDialog = new ReactiveProperty<EnterPasswordDialogViewModel>().AddTo(Disposable);
            CreatePasswordDialog = new ReactiveProperty<CreatePasswordDialogViewModel>().AddTo(Disposable);

            // A dropped or chosen key file opens the password dialog for it; null clears it.
            ExistingKeyFilePath
                .Subscribe(path => EnterPasswordDialog.Value = path == null ? null : new EnterPasswordDialogViewModel(path))
                .AddTo(Disposable);

            ConfirmPasswordCommand = new ReactiveCommand().AddTo(Disposable);
            ConfirmPasswordCommand
                .Where(_ => EnterPasswordDialog.Value?.CanConfirmPassword.Value == true)
                .Subscribe(_ => _authenticationService.Report(new RenteviaLocalAuthenticationResult(EnterPasswordDialog.Value.Password.Value, EnterPasswordDialog.Value.KeyfilePath.Value)))
                .AddTo(Disposable);

            CreateKeyFileCommand = new ReactiveCommand<string>().AddTo(Disposable);
            CreateKeyFileCommand
                .Subscribe(path => CreatePasswordDialog.Value = new CreatePasswordDialogViewModel(path))
                .AddTo(Disposable);

            ConfirmCreatedPasswordCommand = new ReactiveCommand().AddTo(Disposable);
            ConfirmCreatedPasswordCommand
                .Where(_ => CreatePasswordDialog.Value?.CanConfirmCreatedPassword.Value == true)
                .Subscribe(_ => _authenticationService.Report(new RenteviaCreateLocalAuthenticationResult(CreatePasswordDialog.Value.Password.Value, CreatePasswordDialog.Value.KeyfilePath.Value)))
                .AddTo(Disposable);

            CancelCommand = new ReactiveCommand().AddTo(Disposable);
            CancelCommand
                .Subscribe(_ =>
                {
                    EnterPasswordDialog.Value = null;
                    CreatePasswordDialog.Value = null;
                })
                .AddTo(Disposable);

            _authenticationService.Error
                .OfType<RenteviaLocalAuthenticationError>()
                .ObserveOnDispatcher()
                .Subscribe(error => EnterPasswordDialog.Value = new EnterPasswordDialogViewModel(error.LocalKeyFilePath, error.Exception?.Message))
                .AddTo(Disposable);
        }

        public ISubject<string> ExistingKeyFilePath { get; }

        public ReactiveProperty<EnterPasswordDialogViewModel> EnterPasswordDialog { get; }

        public ReactiveProperty<CreatePasswordDialogViewModel> CreatePasswordDialog { get; }

        public ReactiveCommand ConfirmPasswordCommand { get; }

        public ReactiveCommand<string> CreateKeyFileCommand { get; }

        public ReactiveCommand ConfirmCreatedPasswordCommand { get; }

        public ReactiveCommand CancelCommand { get; }
    }
}
