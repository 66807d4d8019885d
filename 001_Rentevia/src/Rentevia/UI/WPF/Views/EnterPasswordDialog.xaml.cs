/*
 * Dialog that asks for an existing password and checks it against the DataContext, which must
 * implement IPasswordValidator. Submitting validates the box contents, shows the result on the
 * box, and only on success runs the bound ValidPasswordCommand with the password. A failed check
 * sets _tooManyTriedGuesses, which keeps OK disabled until the user edits the password. Editing
 * clears the flag and refreshes the commands. The Description property shows or collapses an
 * explanatory text block, the Password property pushes text into the box, and focus moves to the
 * box whenever it becomes visible.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Rentevia.UI.SecToolkit;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.UI.ViewModels;
using Rentevia.Assets.Strings;

namespace Rentevia.UI.WPF.Views
{
    public partial class EnterPasswordDialog : SecDialogBase
    {
        #region Description

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register(
                "Description",
                typeof(string),
                typeof(EnterPasswordDialog),
                new FrameworkPropertyMetadata(null, OnDescriptionChanged));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// The text is copied either way, and only visibility differs: null or "" collapses
        /// txtDescription so no empty gap remains, while any non-empty string shows it.
        /// </summary>
        private static void OnDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dialog = d as EnterPasswordDialog;
            if (dialog == null)
                return;

            var descr = e.NewValue as string;
            if (!string.IsNullOrEmpty(descr))
            {
                dialog.txtDescription.Text = descr;
                dialog.txtDescription.Visibility = Visibility.Visible;
            }
            else
            {
                dialog.txtDescription.Text = descr;
                dialog.txtDescription.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// True after a rejected submission and false again after any edit. While it is true, the
        /// OK command's CanExecute returns false, so a wrong password cannot be resubmitted without
        /// retyping.
        /// </summary>
        private bool _tooManyTriedGuesses;

        /// <summary>
        /// Writes its verdict into the event args instead of returning it, so SubmitPassword can
        /// hand the same args to passwordBox.SetValidation to display the message.
        /// </summary>
        private void ValidatePassword(object d, SecPasswordBoxValidationEventArgs e)
        {
            if ( !GetPasswordValidator().IsPasswordValid( e.Password ) )
            {
                e.ValidationErrorText = SecStrings.MSG_WrongPassword;
                e.Valid = false;

                _tooManyTriedGuesses = true; //user already tried password, disable it to prevent brute force

            }
            else
            {
                e.Valid = true;
            }
        }

        /// <summary>
        /// Precondition: DataContext must implement IPasswordValidator. Any other object makes this
        /// cast throw, and a null DataContext yields null, which makes the call in ValidatePassword
        /// throw.
        /// </summary>
        private IPasswordValidator GetPasswordValidator()
        {
            return (IPasswordValidator)DataContext;
        }

        #endregion

        #region ValidPasswordCommand-Property

        /// <summary>
        /// Set by the dialog's user; it runs only after a successful check, with the password
        /// string as its parameter.
        /// </summary>
        public static readonly DependencyProperty ValidPasswordCommandProperty =
            DependencyProperty.Register(
                "ValidPasswordCommand",
                typeof(ICommand),
                typeof(EnterPasswordDialog),
                new PropertyMetadata(null));

        public ICommand ValidPasswordCommand
        {
            get { return (ICommand)GetValue(ValidPasswordCommandProperty); }
            set { SetValue(ValidPasswordCommandProperty, value); }
        }
        #endregion

        #region Constructors

        public EnterPasswordDialog()
        {
            // Must come first because the CanExecute lambda and dialog_Loaded use passwordBox,
            // which is created here from the XAML.
            this.InitializeComponent();

            // CanExecute example: an empty box gives false; "abc" right after a failed submit
            // gives false until edited; "abc" otherwise gives true.
            this.GenericCommand = OkCommand = new RelayCommand(
               () => this.SubmitPassword(),
               () => (passwordBox.Password.Length > 0 && !_tooManyTriedGuesses),
               false);

			// The visibility hook waits for Loaded so that the named controls are present.
			this.Loaded += dialog_Loaded;
		}
		
		private void dialog_Loaded( object d, RoutedEventArgs e )
		{
			if ( passwordBox != null )
				passwordBox.IsVisibleChanged += OnPasswordBox_IsVisibleChanged;
		}

        void OnPasswordBox_IsVisibleChanged( object d, DependencyPropertyChangedEventArgs e )
        {
			// Only a change to visible matters. Focus is queued at ContextIdle so it lands after
			// layout and rendering are done.
			if ( passwordBox != null && (bool)e.NewValue )
				this.Dispatcher.BeginInvoke( DispatcherPriority.ContextIdle, new Action( SetFocusOnPasswordBox ) );
        }

        private void SetFocusOnPasswordBox()
        {
            passwordBox.Focus();
        }

        #endregion

        #region Password-Property

        /// <summary>
        /// Setting this property replaces the box contents; typing in the box does not write back
        /// to it in this class.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(
                "Password",
                typeof(string),
                typeof(EnterPasswordDialog),
                new FrameworkPropertyMetadata(default(string), OnPasswordChanged));

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dialog = d as EnterPasswordDialog;
            if (dialog == null)
                return;

            // A null value becomes an empty string, so ReplacePassword always receives a string
            // and the box is cleared.
            var password = e.NewValue as string ?? string.Empty;

            dialog.passwordBox.ReplacePassword(password);
        }

        #endregion

        #region Methods

        private void SubmitPassword()
        {
            // Validation runs at submit time, then the result is shown on the box, and the bound
            // command executes only when both checks allow it.
            var validation = new SecPasswordBoxValidationEventArgs(passwordBox.Password);
            ValidatePassword(this, validation);
            passwordBox.SetValidation(validation);

            // On failure nothing is executed; ValidatePassword has already set the flag that makes
            // CanExecute false.
            if (validation.Valid && ValidPasswordCommand != null)
            {
                ValidPasswordCommand.Execute(passwordBox.Password);
            }
        }

        private void PasswordBox_OnPasswordChanged(object d, SecPropertyChangedEventArgs<string> e)
        {
            // Any edit counts as a new attempt, so the flag is reset before CanExecute is
            // re-queried.
            _tooManyTriedGuesses = false;

            // The constructor assigns the same RelayCommand to OkCommand and GenericCommand, so
            // both refreshes reach one instance unless either is reassigned.
            var command = this.OkCommand as RelayCommand;
            if (command != null)
            {
                command.RaiseCanExecuteChanged();
            }

            command = this.GenericCommand as RelayCommand;
            if (command != null)
            {
                command.RaiseCanExecuteChanged();
            }
        }

        #endregion
    }
}
