/*
 * Registration page whose code only reports button visibility through IRegisterPage: Back and Next
 * are shown, and Finish is hidden.
 */
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    public partial class LocalConfirmationPage : UserControl, IRegisterPage
    {
        public LocalConfirmationPage()
        {
            InitializeComponent();
        }

        public event System.EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;
        public bool IsNextButtonVisible() { return true; }
        public bool IsFinishButtonVisible() { return false; }
        public bool IsBackButtonVisible() { return true; }
    }
}
