/*
 * Code-behind for a page whose one button asks the application object to navigate from this page
 * to login, passing an empty argument object.
 */
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views
{
    public partial class WelcomePage : UserControl
    {
        public WelcomePage()
        {
            InitializeComponent();
        }

        private void SignIn_OnClick(object sender, RoutedEventArgs e)
        {
            App.LegacyRenteviaApp.Navigate(this, LoginNavigationArgs.Empty);
        }
    }
}
