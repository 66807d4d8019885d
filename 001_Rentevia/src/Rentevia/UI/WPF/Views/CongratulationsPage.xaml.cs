/*
 * Final page of the registration sequence: through IRegisterPage it shows only the Finish button,
 * and it opens clicked hyperlinks in an external browser.
 */
using System.Windows.Controls;
using System.Windows.Navigation;
using Fenvivia.Common;

namespace Rentevia.UI.WPF.Views
{
    public partial class CongratulationsPage : UserControl, IRegisterPage
    {
        public CongratulationsPage()
        {
            InitializeComponent();
        }

        public event System.EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;
        public bool IsNextButtonVisible() { return false; }
        public bool IsFinishButtonVisible() { return true; }
        public bool IsBackButtonVisible() { return false; }

        private void RequestNavigated(object sender, RequestNavigateEventArgs e)
        {
            Launcher.LaunchWebsite(e.Uri.ToString());
            // Marking the event handled stops the routed navigation request from travelling
            // further up the element tree after the site has been launched.
            e.Handled = true;
        }
    }
}
