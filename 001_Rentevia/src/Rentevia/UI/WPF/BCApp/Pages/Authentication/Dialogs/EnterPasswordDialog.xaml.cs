/*
 * Code-behind for a password input that has a masked PasswordBox and a plain TextBox. Whichever
 * control changes writes its text into the view model's Password property. When the DataContext
 * becomes an EnterPasswordDialogViewModel, the change-event subscriptions for both controls are
 * rebuilt. Toggling visibility copies the text between the two controls so that they hold the same
 * value.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Reactive.Bindings.Extensions;

namespace Rentevia.UI.WPF.BCApp.Pages.Authentication.Dialogs
{
	public partial class EnterPasswordDialog : UserControl
	{
        /// <summary>
        /// Holds the two change subscriptions for the current view model; it is cleared and
        /// refilled on each matching data context change.
        /// </summary>
        private readonly CompositeDisposable passwordSubscriptions;

		public EnterPasswordDialog()
		{
			InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            passwordSubscriptions = new CompositeDisposable();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A data context of any other type leaves the existing subscriptions in place.
            if (!(e.NewValue is EnterPasswordDialogViewModel viewModel)) { return; }

            // Clearing disposes the old subscriptions, so the previous view model stops receiving
            // typed text.
            passwordSubscriptions?.Clear();
            // On each PasswordChanged the box's current Password is read and written to the view
            // model; disposing detaches the handler.
            passwordSubscriptions.Add(Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(m => Password.PasswordChanged += m, m => Password.PasswordChanged -= m).Select(p => Password.Password).Subscribe(q => viewModel.Password.Value = q));
            // The visible text box feeds the same property, so either control can be the source of
            // the value.
            passwordSubscriptions.Add(Observable.FromEventPattern<TextChangedEventHandler, TextChangedEventArgs>(m => PasswordTextBox.TextChanged += m, m => PasswordTextBox.TextChanged -= m).Select(p => PasswordTextBox.Text).Subscribe(q => viewModel.Password.Value = q));
        }

        private void OnPasswordVisibiliyToggled(object sender, RoutedEventArgs e)
        {
            var toggleButton = sender as System.Windows.Controls.Primitives.ToggleButton;
            // The handler does nothing unless it was raised by a ToggleButton.
            if (toggleButton == null) { return; }

            // can be null needs to be checked explicitly
            if (toggleButton.IsChecked == true)
            {
                Password.Visibility = Visibility.Hidden;
                PasswordTextBox.Visibility = Visibility.Visible;
                // Setting the text raises TextChanged, which writes the same value to the view
                // model again.
                PasswordTextBox.Text = Password.Password;
                return;
            }

            // Hiding copies the visible text back so the PasswordBox matches what was typed;
            // this also fires PasswordChanged and writes the same value back.
            PasswordTextBox.Visibility = Visibility.Hidden;
            Password.Visibility = Visibility.Visible;
            Password.Password = PasswordTextBox.Text;
        }
	}
}
