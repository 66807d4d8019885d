/*
 * Registration page for a custom key that shows Back and Next and hides Finish; on load it fixes
 * the key box's height.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    public partial class CustomKeyPage : UserControl, IRegisterPage
    {
        public CustomKeyPage()
        {
            InitializeComponent();
        }

        public event System.EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;
        public bool IsNextButtonVisible() { return true; }
        public bool IsFinishButtonVisible() { return false; }
        public bool IsBackButtonVisible() { return true; }

        private void CustomKeyPage_OnLoaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight is set by the time Loaded fires, so capping MaxHeight there keeps the
            // box at its first laid-out height as text is entered.
            CustomKeyBox.MaxHeight = CustomKeyBox.ActualHeight;
        }
    }
}
