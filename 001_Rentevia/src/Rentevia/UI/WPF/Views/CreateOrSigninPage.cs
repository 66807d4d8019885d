/*
 * Code-behind for a page with two buttons. Each button asks the shared application object to
 * navigate away from this page, and the empty argument type it passes selects login or sign-up.
 */
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views
{
    public partial class CreateOrSigninPage : UserControl
    {
        public CreateOrSigninPage()
        {
            InitializeComponent();
        }

        private void SignIn_OnClick(object sender, RoutedEventArgs e)
        {
            App.LegacyRenteviaApp.Navigate(this, LoginNavigationArgs.Empty);
        }

        private void CreateAccount_OnClick(object sender, RoutedEventArgs e)
        {
            App.LegacyRenteviaApp.Navigate(this, SignUpNavigationArgs.Empty);
        }
    }
}
