using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.Core.Authentication;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.BCApp.Pages.Authentication;
using Rentevia.UI.WPF.BCApp.Pages.Error;
using Rentevia.UI.WPF.Views.Common;
using Rentevia.UI.WPF.Views.Interfaces;
using ErrorEventArgs = Rentevia.UI.ViewModels.ErrorEventArgs;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// The window of everything before the drive: welcome, account choice, sign-in, local account,
    /// account creation, passwords, certificate pinning, upgrade and the app lock. It shows the page
    /// a navigation names, and the page the core asks for through the authentication service.
    /// </summary>
    public partial class LoginWindow : BaseWindow
    {
        private readonly SignInViewModel _signInViewModel = new SignInViewModel();
        private readonly RegisterViewModel _registerViewModel = new RegisterViewModel();
        private readonly SelectKeyServerViewModel _selectKeyServerViewModel = new SelectKeyServerViewModel();
        private readonly LocalAccountPageViewModel _localAccountPageViewModel = new LocalAccountPageViewModel();
        private readonly SSLErrorViewModel _sslErrorViewModel = new SSLErrorViewModel();
        private readonly EnterNewPasswordViewModel _enterNewPasswordViewModel = new EnterNewPasswordViewModel();
        private readonly CurrentPasswordViewModel _currentPasswordViewModel = new CurrentPasswordViewModel();
        private readonly StartUpWindowViewModel _startUpWindowViewModel = new StartUpWindowViewModel();

        private readonly List<FrameworkElement> _signUpPages = new List<FrameworkElement>();
        private int _signUpPage;
        private Action _upgradeCompletionHandler;
        private bool _welcomed;

        public LoginWindow()
        {
            InitializeComponent();
            SetCustomTitleBar(MainGrid, XYZTitleBarBorder);
            // Closing the sign-in ends the app, which has nothing to show without an account.
            DefaultCloseBehavior = CloseBehavior.Quit;

            Login.DataContext = _signInViewModel;
            SelectKeyServer.DataContext = _selectKeyServerViewModel;
            LocalAccount.DataContext = _localAccountPageViewModel;
            SslVerification.DataContext = _sslErrorViewModel;
            EnterNewPassword.DataContext = _enterNewPasswordViewModel;
            EnterCurrentPassword.DataContext = _currentPasswordViewModel;
            AppProtection.DataContext = _startUpWindowViewModel.AppProtectionViewModel;
            SignUp.DataContext = _registerViewModel;

            ConfirmReset.OkCommand = new RelayCommand(() => App.LegacyRenteviaApp.SignOutAndExit());
            ConfirmReset.CancelCommand = _startUpWindowViewModel.AppProtectionViewModel.CloseAllDialogsCommand;
            ConfirmReset.ButtonBar = SecDialogButtonBar.OkCancel;
            ConfirmReset.Visibility = Visibility.Collapsed;
            _startUpWindowViewModel.AppProtectionViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(AppProtectionViewModel.SelectedDialog))
                {
                    ConfirmReset.Visibility = _startUpWindowViewModel.AppProtectionViewModel.SelectedDialog == AccountDialog.ConfirmSignOut ? Visibility.Visible : Visibility.Collapsed;
                }
            };

            foreach (var viewModel in new BaseViewModel[] { _signInViewModel, _registerViewModel, _selectKeyServerViewModel, _enterNewPasswordViewModel, _currentPasswordViewModel, _startUpWindowViewModel })
            {
                viewModel.OperationFailed += OnOperationFailed;
            }

            // The account is created on the page before the last; the last one congratulates.
            _registerViewModel.OperationSucceeded += (sender, args) => ShowSignUpPage(_signUpPages.IndexOf(Congratulations));
            foreach (var page in new IRegisterPage[] { UserDetails, LocalConfirmation, PasswordWarning, ChoosePlan, CustomKey, Congratulations })
            {
                page.NextButtonEnabled += (sender, args) => SignUpNextButton.IsEnabled = args.Enabled;
            }

            Login.BackVisibleChanged += (sender, args) => UpdateBackButton();
            SelectKeyServer.BackVisibleChanged += (sender, args) => UpdateBackButton();
            Upgrade.BackVisibleChanged += (sender, args) => UpdateBackButton();

            // The core asks for credentials through the authentication service: a local account
            // for its key file, any other for the account choice.
            ServicesHolder.AuthenticationService.Request
                .ObserveOnDispatcher()
                .Subscribe(ShowAuthenticationRequest);

            ShowPage(CreateOrSignin);
        }

        /// <summary>
        /// Shows the page for the navigation: sign-in, account creation, new or current password,
        /// certificate pinning, upgrade or the app lock; any other shows the account choice.
        /// </summary>
        public override void Show(SecNavigationEventArgs args)
        {
            switch (args)
            {
                case LoginNavigationArgs _:
                    ShowPage(Login, args);
                    break;
                case SignUpNavigationArgs signUpArgs when args.Sender is CreateOrSigninPage:
                    // Creating an account starts with the choice of the key server.
                    ShowPage(SelectKeyServer, args);
                    break;
                case SignUpNavigationArgs signUpArgs:
                    ShowSignUp(signUpArgs);
                    break;
                case NewPasswordNavigationArgs _:
                    ShowPage(EnterNewPassword, args, _enterNewPasswordViewModel);
                    break;
                case CurrentPassphraseNavigationArgs _:
                    ShowPage(EnterCurrentPassword, args, _currentPasswordViewModel);
                    break;
                case HandleInvalidSSLNavigationArgs _:
                    ShowPage(SslVerification, args);
                    break;
                case UpgradeNavigationArgs upgradeArgs:
                    _upgradeCompletionHandler = upgradeArgs.CompletionHandler;
                    ShowPage(Upgrade, args);
                    break;
                default:
                    if (args.Is(ApplicationPage.AppProtection))
                    {
                        ShowPage(AppProtection, args, _startUpWindowViewModel);
                    }
                    else
                    {
                        ShowPage(CreateOrSignin);
                    }

                    break;
            }

            base.Show(args);
        }

        public override void OnNavigatedFrom()
        {
            // Leaving the upgrade page completes the upgrade request, whatever the user chose.
            var upgradeCompletionHandler = _upgradeCompletionHandler;
            _upgradeCompletionHandler = null;
            upgradeCompletionHandler?.Invoke();

            base.OnNavigatedFrom();
        }

        private void ShowAuthenticationRequest(AuthenticationRequest request)
        {
            if (request is RenteviaLocalAuthenticationRequest localRequest)
            {
                ShowPage(LocalAccount);
                _localAccountPageViewModel.ExistingKeyFilePath.OnNext(localRequest.LocalKeyFilePath);
            }
            else
            {
                // The first time the welcome page, later the choice to sign in or create an account.
                ShowPage(_welcomed ? (FrameworkElement)CreateOrSignin : Welcome);
                _welcomed = true;
            }

            base.Show(SecNavigationEventArgs.CloseOtherWindowsArgs);
        }

        private void ShowPage(FrameworkElement page, SecNavigationEventArgs args = null, BaseViewModel viewModel = null)
        {
            foreach (var child in Pages.Children.OfType<FrameworkElement>())
            {
                if (child != page && child.Visibility == Visibility.Visible)
                {
                    (child as INavigationReciever)?.OnNavigatedFrom();
                }

                child.Visibility = child == page ? Visibility.Visible : Visibility.Collapsed;
            }

            if (args != null)
            {
                if (page is INavigationReciever reciever)
                {
                    reciever.Show(args);
                }
                else
                {
                    viewModel?.OnNavigatedTo(args);
                }
            }

            UpdateBackButton();
        }

        /// <summary>
        /// The steps of account creation: the user's details (or the key file of a local
        /// account), the password warning, the plan, the own key in custom key mode, and the
        /// congratulation once the account exists.
        /// </summary>
        private void ShowSignUp(SignUpNavigationArgs args)
        {
            ShowPage(SignUp, args, _registerViewModel);

            _signUpPages.Clear();
            _signUpPages.Add(string.IsNullOrWhiteSpace(args.LocalKeyFilePath) ? (FrameworkElement)UserDetails : LocalConfirmation);
            _signUpPages.Add(PasswordWarning);
            _signUpPages.Add(ChoosePlan);
            if (args.IsInCustomKeyMode)
            {
                _signUpPages.Add(CustomKey);
            }

            _signUpPages.Add(Congratulations);
            ShowSignUpPage(0);
        }

        private void ShowSignUpPage(int index)
        {
            _signUpPage = index;
            foreach (var child in SignUpPages.Children.OfType<FrameworkElement>())
            {
                child.Visibility = child == _signUpPages[index] ? Visibility.Visible : Visibility.Collapsed;
            }

            var page = (IRegisterPage)_signUpPages[index];
            SignUpBackButton.Visibility = page.IsBackButtonVisible() && index > 0 ? Visibility.Visible : Visibility.Collapsed;
            SignUpNextButton.Visibility = page.IsNextButtonVisible() ? Visibility.Visible : Visibility.Collapsed;
            SignUpFinishButton.Visibility = page.IsFinishButtonVisible() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SignUpBackClicked(object sender, RoutedEventArgs e)
        {
            if (_signUpPage > 0)
            {
                ShowSignUpPage(_signUpPage - 1);
            }
        }

        private void SignUpNextClicked(object sender, RoutedEventArgs e)
        {
            // The step before the congratulation creates the account; the congratulation follows
            // when the view model reports success.
            if (_signUpPages[_signUpPage + 1] == Congratulations)
            {
                _registerViewModel.SignUpCommand.Execute(null);
                return;
            }

            ShowSignUpPage(_signUpPage + 1);
        }

        private void SignUpFinishClicked(object sender, RoutedEventArgs e)
        {
            _registerViewModel.FinishCommand.Execute(null);
        }

        private void BackClicked(object sender, RoutedEventArgs e)
        {
            var page = Pages.Children.OfType<FrameworkElement>().FirstOrDefault(child => child.Visibility == Visibility.Visible) as ILoginWindowPage;
            page?.Back();
        }

        private void UpdateBackButton()
        {
            var page = Pages.Children.OfType<FrameworkElement>().FirstOrDefault(child => child.Visibility == Visibility.Visible) as ILoginWindowPage;
            BackButton.Visibility = page != null && page.IsBackVisible() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnOperationFailed(object sender, ErrorEventArgs args)
        {
            MessageWindow.Show(args.Description, args.Title, SecDialogIcon.Error);
        }
    }
}
