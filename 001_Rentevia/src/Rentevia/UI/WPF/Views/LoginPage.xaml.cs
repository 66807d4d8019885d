/*
 * Sign-in page that follows its SignInViewModel: when the view model selects the key-file dialog,
 * the page shows a Windows Forms file picker and passes the chosen path back through a command. It
 * also validates the email, logs the length of the typed email, and sets the initial focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.Analytics;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views.Interfaces;
using Rentevia.Core;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.WPF.Views
{
    public partial class LoginPage : BaseUserControl, ILoginWindowPage, INavigationReciever
    {
        public LoginPage()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
            // DataContextChanged only fires on later changes, so calling the handler once here
            // subscribes to a context that is already present; a null context is ignored.
            OnDataContextChanged(this, new DependencyPropertyChangedEventArgs(
                FrameworkElement.DataContextProperty, null, DataContext));

            EmailTextBox.LostFocus += (obj, sender) => {
                // Logs only the length of the email box's first line, not the address itself, each
                // time the box loses focus.
                Activity.TrackAlways(new InputActivity("Email", EmailTextBox.GetLineLength(0)));
            };
        }

        public event EventHandler<System.EventArgs> BackVisibleChanged;
        public void Back() { }
        public bool IsBackVisible() { return false; }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Unsubscribing from the old view model first stops a replaced context from still
            // opening dialogs on this page.
            var oldDataContext = args.OldValue as SignInViewModel;
            if (oldDataContext != null)
                oldDataContext.PropertyChanged -= OnViewModelPropertyChanged;
            var newDataContext = args.NewValue as SignInViewModel;
            if (newDataContext != null) newDataContext.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            var viewModel = sender as SignInViewModel;
            if (viewModel == null) return;

            if (args.PropertyName == "SelectedDialog" &&
                viewModel.SelectedDialog == LoginWindowDialog.OpenKeyFile)
            {
                var openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = Defaults.FileKeyFileTypes;

                // CloseDialogs runs before the modal picker opens, so it happens whether the user
                // picks a file or cancels; a cancel executes no path command.
                viewModel.CloseDialogs();

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    viewModel.ChangeKeyFilePathCommand.Execute(openFileDialog.FileName);
            }
        }

        private void ValidateEmail(object sender, SecTextBoxValidationEventArgs args)
        {
            if (!StringUtils.IsValidEmail(args.Text))
            {
                args.ValidationErrorText = Rentevia.Assets.Strings.SecStrings.MSG_ProvideValidEmail;
                args.Valid = false;
            }
            else args.Valid = true;
        }

        private void LoginPage_OnLoaded(object sender, RoutedEventArgs e)
        {
            // A prefilled email sends focus straight to the password box; otherwise the email box
            // gets focus first.
            if (string.IsNullOrWhiteSpace(EmailTextBox.Text)) EmailTextBox.Focus();
            else PasswordBox.Focus();
        }
    }
}
