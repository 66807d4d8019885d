/*
 * Turns the typed password into a master key on a background task and shows it in a text box for
 * copying. The Generate button follows the validity reported by the password control, and a click
 * runs EncryptionService.Instance.GenerateMasterKey with a cancellation token that the spinner's
 * cancel command can trigger. Each visibility change clears the key box, and becoming visible
 * moves focus to the password control.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Rentevia.Encryption;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;
using Rentevia.Assets.Strings;
using GalaSoft.MvvmLight.CommandWpf;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for GenerateMasterKeyDialog.xaml
    /// </summary>
    public partial class GenerateMasterKeyDialog : SecDialogBase
    {
        #region members

        /// <summary>
        /// Replaced on every Generate click; the cancel command cancels the latest one and is a
        /// no-op before the first click.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private SecToastViewModel _toastViewModel;

        #endregion

        #region constructors

        public GenerateMasterKeyDialog()
        {
            this.InitializeComponent();
            this.IsVisibleChanged += this.OnIsVisibleChanged;

            CancelSpinnerCommand = new RelayCommand(() =>
            {
                _cancellationTokenSource?.Cancel();
            });

            GenericCommand = new RelayCommand(() =>
            {
                // Clears the password before navigating back so it is not kept for the next time
                // the dialog is shown.
                EnterPasswordControl.Password = string.Empty;
                ((this.DataContext as BaseViewModel))?.BackCommand.Execute(null);
            });
        }

        #endregion

        #region events

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (MasterKeyTextBox != null)
            {
                this.MasterKeyTextBox.Text = string.Empty;
            }

            if (this.EnterPasswordControl != null && (bool)args.NewValue)
            {
                // Focus is deferred to ContextIdle priority so it runs after pending layout work
                // rather than during the visibility change.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)(() =>
                {
                    this.EnterPasswordControl.Focus();
                }));
            }
        }

        private async void GenerateClick(object sender, RoutedEventArgs args)
        {
            try
            {
                this.IsIndeterminateProgress = true;
                _cancellationTokenSource = new CancellationTokenSource();
                // The password is read on the UI thread, before the task starts, because the
                // control cannot be touched from the background thread.
                var pw = this.EnterPasswordControl.Password;
                this.MasterKeyTextBox.Text =
                    await Task.Factory.StartNew(() =>
                    {
                        return EncryptionService.Instance.GenerateMasterKey(pw, this._cancellationTokenSource.Token);
                    });
                this.IsIndeterminateProgress = false;
            }
            catch (Exception)
            {
                // Any exception from generation, including cancellation if the service throws on
                // it, leaves the key box empty and stops the spinner.
                MasterKeyTextBox.Text = string.Empty;
                this.IsIndeterminateProgress = false;
            }
        }

        private void ClipboardButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(this.MasterKeyTextBox.Text))
            {
                Clipboard.SetText(this.MasterKeyTextBox.Text);

                // Success is reported only if reading the clipboard back returns the same text.
                if (Clipboard.ContainsText() && Equals(Clipboard.GetText(), this.MasterKeyTextBox.Text))
                {
                    (this.DataContext as RenteviaAccountSettingsViewModel)?.OnOperationSucceeded(new SuccessEventArgs(
                        SecStrings.DESC_CopiedToClipboard));
                }
            }
        }

        private void MasterKeyTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text counts as empty and keeps copying disabled.
            this.ClipboardButton.IsEnabled = !string.IsNullOrWhiteSpace(this.MasterKeyTextBox.Text);
        }

        private void PasswordValid(object sender, SecPropertyChangedEventArgs<bool> args)
        {
            GenerateButton.IsEnabled = args.NewValue;
        }

        private void MasterKeyTextBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }
        #endregion
    }
}
