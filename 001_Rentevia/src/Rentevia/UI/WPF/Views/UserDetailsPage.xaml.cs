/*
 * Registration page that collects first name, last name, email, password and two terms check boxes
 * and decides whether Next is enabled. Each validation or check handler updates its own flag and
 * then calls OnNextButtonEnabledChanged, which combines the six flags and raises
 * NextButtonEnabled. When the RegisterViewModel has a non-blank LocalKeyFilePath, only the
 * password and both terms are required and the name and email flags are ignored. Loading and
 * becoming visible re-raise the event with the current flags.
 */
namespace Rentevia.UI.WPF.Views
{
    using Rentevia.Assets.Strings;
    using Rentevia.UI.SecToolkit;
    using Rentevia.UI.ViewModels;
    using Fenvivia.Common.Helpers;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UserDetailsPage.xaml
    /// </summary>
    public partial class UserDetailsPage : IRegisterPage
    {
        /// <summary>
        /// All six flags start false and are set only by their handlers, so a field never validated
        /// counts as invalid.
        /// </summary>
        bool _isEmailValid;
        bool _isFirstnameValid;
        bool _isLastnameValid;
        bool _isPasswordValid;
        bool _isTermsOfPrivacyChecked;
        bool _isTermsOfUseChecked;

        public event EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;

        public UserDetailsPage()
        {
            InitializeComponent();
            IsVisibleChanged += OnIsVisibleChanged;
            Loaded += OnLoaded;
        }

        public bool IsNextButtonVisible()
        {
            return true;
        }

        public bool IsFinishButtonVisible()
        {
            return false;
        }

        public bool IsBackButtonVisible()
        {
            return true;
        }

        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            OnNextButtonEnabledChanged();
        }

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var isVisible = args.NewValue as bool?;
            if (isVisible == null)
            {
                return;
            }

            if (isVisible.Value)
            {
                OnNextButtonEnabledChanged();
            }
        }

        void ValidateFirstname(object sender, SecTextBoxValidationEventArgs args)
        {
            // Whitespace-only input fails, e.g. "  " gives false.
            _isFirstnameValid = !string.IsNullOrWhiteSpace(args.Text);
            args.ValidationErrorText = SecStrings.MSG_ProvideFirstName;
            args.Valid = _isFirstnameValid;
            OnNextButtonEnabledChanged();
        }

        void ValidateLastname(object sender, SecTextBoxValidationEventArgs args)
        {
            _isLastnameValid = !string.IsNullOrWhiteSpace(args.Text);
            args.ValidationErrorText = SecStrings.MSG_ProvideLastName;
            args.Valid = _isLastnameValid;
            OnNextButtonEnabledChanged();
        }

        void ValidateEmail(object sender, SecTextBoxValidationEventArgs args)
        {
            // Email validity rests entirely on StringUtils.IsValidEmail.
            _isEmailValid = StringUtils.IsValidEmail(args.Text);
            args.ValidationErrorText = SecStrings.MSG_ProvideValidEmail;
            args.Valid = _isEmailValid;
            OnNextButtonEnabledChanged();
        }

        void TermsOfUseChecked(object sender, RoutedEventArgs args)
        {
            TermsChecked(sender as CheckBox, ref _isTermsOfUseChecked);
        }

        /// <summary>
        /// Shared by both terms handlers; ref lets one method write whichever field the caller
        /// passes. A sender that is not a CheckBox, or a null IsChecked, stores false.
        /// </summary>
        void TermsChecked(CheckBox checkBox, ref bool targetBool)
        {
            targetBool = checkBox?.IsChecked ?? false;
            OnNextButtonEnabledChanged();
        }

        private void TermsOfPrivacyChecked(object sender, RoutedEventArgs e)
        {
            TermsChecked(sender as CheckBox, ref _isTermsOfPrivacyChecked);
        }

        void OnNextButtonEnabledChanged()
        {
            // Without a RegisterViewModel data context nothing is raised, so the listener keeps
            // whatever value it last received.
            var registerViewModel = DataContext as RegisterViewModel;
            if (registerViewModel == null)
            {
                return;
            }

            var nextButtonEnabled = NextButtonEnabled;
            // With no subscriber the method returns before computing anything.
            if (nextButtonEnabled == null)
            {
                return;
            }

            var allValid = _isEmailValid && _isFirstnameValid && _isLastnameValid && _isPasswordValid && _isTermsOfPrivacyChecked && _isTermsOfUseChecked;
            // With a key file, the name and email flags are skipped; e.g. path set, password
            // valid, both terms checked, first name empty gives keyFileValid true and allValid
            // false, so Next is enabled.
            var keyFileValid = _isPasswordValid && _isTermsOfPrivacyChecked && _isTermsOfUseChecked;

            // A null, empty or whitespace path falls through to the full check.
            if (!string.IsNullOrWhiteSpace(registerViewModel.LocalKeyFilePath))
            {
                nextButtonEnabled(this, new EnableNextButtonEventArgs(keyFileValid));
                return;
            }

            nextButtonEnabled(this, new EnableNextButtonEventArgs(allValid));
        }

        void PasswordValid(object sender, SecPropertyChangedEventArgs<bool> args)
        {
            // The password control reports its validity through this property change; NewValue is
            // the new validity.
            _isPasswordValid = args.NewValue;
            OnNextButtonEnabledChanged();
        }
    }
}
