/*
 * Dialog for choosing a new password. OK is enabled only while the EnterNewPassword control
 * reports a valid state, and running OK passes the entered password to the externally bound
 * EqualPasswordsCommand. When the dialog has loaded, it watches the control's visibility and moves
 * keyboard focus to the control each time it becomes visible.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Rentevia.UI.SecToolkit;
using Rentevia.Assets.Strings;
using System;
using GalaSoft.MvvmLight.CommandWpf;

namespace Rentevia.UI.WPF.Views
{
	public partial class EnterNewPasswordDialog : SecDialogBase
    {
        #region EqualPasswordsCommand-Property

        /// <summary>
        /// Bound by the dialog's user; it gets the password string as its parameter when OK runs.
        /// </summary>
        public static readonly DependencyProperty EqualPasswordsCommandProperty =
            DependencyProperty.Register(
                "EqualPasswordsCommand",
                typeof(ICommand),
                typeof(EnterNewPasswordDialog),
                new PropertyMetadata(null));

	    public ICommand EqualPasswordsCommand
        {
            get { return (ICommand)GetValue(EqualPasswordsCommandProperty); }
            set { SetValue(EqualPasswordsCommandProperty, value); }
        }
        #endregion

        #region Constructors

        public EnterNewPasswordDialog()
        {
            // Must run before anything else, because the command lambdas and the Loaded handler
            // use EnterNewPassword, which InitializeComponent creates from the XAML.
            this.InitializeComponent();

            //RelayCommand is enough, no need of RelayCommand<T>
            this.GenericCommand = this.OkCommand = new RelayCommand(
                () => this.OnEnterNewPasswordNextStage(),
                () => this.EnterNewPassword.IsValidState(),
                false);

			// The visibility hook is attached on Loaded, once the named controls exist in the
			// visual tree.
			this.Loaded += EnterNewPasswordDialog_Loaded;
        }

		private void EnterNewPasswordDialog_Loaded( object d, RoutedEventArgs e )
		{
			if ( EnterNewPassword != null )
				EnterNewPassword.IsVisibleChanged += OnEnterNewPassword_Loaded;
		}

		private void OnEnterNewPasswordNextStage()
		{
			// Nothing is sent when no command is bound or the password is null.
			if ( ( EqualPasswordsCommand != null ) && ( EnterNewPassword.Password != null ) )
				EqualPasswordsCommand.Execute( EnterNewPassword.Password );
		}

		void OnEnterNewPassword_Loaded( object d, DependencyPropertyChangedEventArgs e )
		{
			// Only a change to visible matters. Focus is queued at ContextIdle so it is applied
			// after layout and rendering, when the control can take focus.
			if ( EnterNewPassword != null && (bool)e.NewValue )
				this.Dispatcher.BeginInvoke( DispatcherPriority.ContextIdle, new Action( OnEnterNewPassword_Load ) );
		}

		private void OnEnterNewPassword_Load()
		{
			EnterNewPassword.Focus();
		}

        #endregion
        private void PasswordChanged(object d, SecPropertyChangedEventArgs<string> e)
        {
            // Blank or whitespace-only values leave the command parameters and CanExecute state as
            // they were.
            if (string.IsNullOrWhiteSpace(e.NewValue))
                return;

            var commandOk = this.OkCommand as GalaSoft.MvvmLight.CommandWpf.RelayCommand<string>;
            if (commandOk != null)
            {
                this.OkCommandParameter = e.NewValue;
                commandOk.RaiseCanExecuteChanged();
            }

            var generic = GenericCommand as RelayCommand<string>;
            if (generic != null)
            {
                generic.RaiseCanExecuteChanged();
                this.GenericCommandParameter = e.NewValue;
            }
        }
    }
}
