/*
 * Drives account registration: it gathers the user's details, creates the account on a background
 * task, opens a purchase page for a chosen plan, and finally navigates to login. With a local key
 * file path, registration uses fixed placeholder names and email, and the purchase links use the
 * offline templates. The path and the custom-key mode come in through sign-up navigation
 * arguments. Leaving the page clears the entered data.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Strings = Rentevia.Assets.Strings.SecStrings;
using SurveyStrings = Rentevia.Resources.Internals;

namespace Rentevia.UI.ViewModels
{
    public class RegisterViewModel : RenteviaBaseViewModelWithDialogs<RegisterDialog>
    {
        private string _email;
        private string _firstName;
        private string _lastName;
        private string _password;
        private bool _passwordConfirmed;
        private bool _receiveNewsLetter;
        private bool _isInCustomKeyMode;
        private string _localKeyFilePath;
        /// <summary>
        /// Null until SignUp succeeds; Purchase reads its Id to build an online purchase link.
        /// </summary>
        public NewAccountDetails NewAccountDetails { get; set; }
        
        public RegisterViewModel()
        {
            SignUpCommand = CreateRelayCommand(SignUp);
            PurchaseCommand = CreateRelayCommand(Purchase);
            FinishCommand = CreateRelayCommand(Finish);
        }

        public RelayCommand FinishCommand { get; set; }

        private void Finish()
        {
            // The passphrase is reported as not stored, so the login page starts without one.
            Navigate(LoginNavigationArgs.Create(Email, false, LocalKeyFilePath));
        }

        public string FirstName
        {
            get { return _firstName; }
            set { Set(() => FirstName, ref _firstName, value); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { Set(() => LastName, ref _lastName, value); }
        }

        public string Email
        {
            get { return _email; }
            set { Set(() => Email, ref _email, value); }
        }

        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }

        public bool ReceiveNewsLetter
        {
            get { return _receiveNewsLetter; }
            set { Set(() => ReceiveNewsLetter, ref _receiveNewsLetter, value); }
        }
        
        public bool PasswordConfirmed
        {
            get { return _passwordConfirmed; }
            set { Set(() => PasswordConfirmed, ref _passwordConfirmed, value); }
        }
        
        public string LocalKeyFilePath
        {
            get { return _localKeyFilePath; }
            set { Set(() => LocalKeyFilePath, ref _localKeyFilePath, value); }
        }

        public bool IsInCustomKeyMode
        {
            get { return _isInCustomKeyMode; }
            set { Set(() => IsInCustomKeyMode, ref _isInCustomKeyMode, value); }
        }

        public string CustomPrivateKey { get; set; }
        public bool IsFreePlanChosen { get; set; }
        public bool IsPersonalPlanChosen { get; set; }
        public bool IsBusinessPlanChosen { get; set; }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            // The base runs first, then the key file path and the custom-key mode are copied from
            // sign-up arguments; other argument types leave them as they were.
            base.OnNavigatedTo(args);
            var signUpArgs = args as SignUpNavigationArgs;
            if (signUpArgs != null)
            {
                IsInCustomKeyMode = signUpArgs.IsInCustomKeyMode;
                LocalKeyFilePath = signUpArgs.LocalKeyFilePath;
            }
        }

        private void Purchase()
        {
            var purchaseUrl = string.Empty;

            // The completion dialog is shown before the browser opens, whichever URL is chosen.
            ShowDialog(RegisterDialog.CompletePurchase);
            // A blank or missing key file path means online registration, and the template then
            // gets the trimmed account Id as its first argument.
            if (string.IsNullOrWhiteSpace(LocalKeyFilePath))
            {
                if (IsPersonalPlanChosen)
                {
                    purchaseUrl = SurveyStrings.Url_SignUpPurchasePersonal;
                }
                else if (IsBusinessPlanChosen)
                {
                    purchaseUrl = SurveyStrings.Url_SignUpPurchaseBusiness;
                }

                // If neither personal nor business is chosen, the template stays empty and formats
                // to an empty string.
                purchaseUrl = string.Format(purchaseUrl, NewAccountDetails.Id.TrimIfNotNull(), "WINDOWS", "signup", string.Empty);
            }
            else
            {
                if (IsPersonalPlanChosen)
                {
                    purchaseUrl = SurveyStrings.Url_SignUpPurchasePersonalOffline;
                }
                else if (IsBusinessPlanChosen)
                {
                    purchaseUrl = SurveyStrings.Url_SignUpPurchaseBusinessOffline;
                }

                // The offline templates take no account Id, so the platform and source markers
                // fill the first two arguments.
                purchaseUrl = string.Format(purchaseUrl, "WINDOWS", "signup", string.Empty);
            }

            Launcher.LaunchWebsite(purchaseUrl);
        }

        private async void SignUp()
        {
            // Marks the view as busy; the success and exception handlers in the base class are
            // what follow.
            IsRunningTask = true;

            try
            {
                // Cleared first so that a failed attempt leaves no details from an earlier
                // account.
                NewAccountDetails = null;
                // The country is the two-letter region code of the current system region, for
                // example "DE" for Germany.
                var country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
                // A new source is made for each attempt and stored in the shared field, and its
                // token goes both into CreateAccount and into the task start.
                SharedCancellationTokenSource = new CancellationTokenSource();

                if (!string.IsNullOrWhiteSpace(LocalKeyFilePath))
                {
                    // In local key mode the account needs no personal details, so fixed
                    // placeholder values replace whatever the user typed.
                    FirstName = "Rentevia";
                    LastName = "Rentevia";
                    Email = "local@localkeyfile.example";
                }

                // Each text field is trimmed, with TrimIfNotNull applied to each one, and
                // CreateAccount runs off the UI thread.
                var result = await Task.Factory.StartNew(
                    () => Core.CreateAccount(
                        FirstName.TrimIfNotNull(),
                        LastName.TrimIfNotNull(),
                        Email.TrimIfNotNull(),
                        Password.TrimIfNotNull(),
                        country,
                        ReceiveNewsLetter,
                        LocalKeyFilePath.TrimIfNotNull(),
                        SharedCancellationTokenSource.Token, 
                        CustomPrivateKey.TrimIfNotNull()), SharedCancellationTokenSource.Token);

                NewAccountDetails = result;
                
                OnSuccess();
            }
            catch (OperationCanceledException)
            {
                // canceled -> do nothing
            }
            catch (System.Exception ex)
            {
                OnException(Strings.MSG_CreateAccountFailed, ex);
            }
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            Reset();
        }

        /// <summary>
        /// IsInCustomKeyMode and the plan choices are not reset. The key file path is set to null,
        /// so the next registration is treated as online unless a new path arrives.
        /// </summary>
        private void Reset()
        {
            FirstName = string.Empty;
            LastName = string.Empty;
            Email = string.Empty;
            Password = string.Empty;
            ReceiveNewsLetter = false;
            PasswordConfirmed = false;
            LocalKeyFilePath = null;
            CustomPrivateKey = string.Empty;
        }

        public RelayCommand SignUpCommand { get; set; }
        public RelayCommand PurchaseCommand { get; private set; }
    }
}
