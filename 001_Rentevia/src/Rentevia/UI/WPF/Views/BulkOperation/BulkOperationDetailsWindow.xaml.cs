/*
 * Shows a bulk operation's details in a resizable window with a custom title bar. It binds to a
 * data context supplied by the caller and closes when cancel is clicked.
 */
using System.Windows;

namespace Rentevia.UI.WPF.Views.BulkOperation
{
    /// <summary>
    /// Interaction logic for BulkOperationDetailsWindow.xaml
    /// </summary>
    public partial class BulkOperationDetailsWindow : BaseWindow
    {
        public BulkOperationDetailsWindow()
        {
            InitializeComponent();
            this.SetCustomTitleBar(this._titleBar, this._border, ResizeMode.CanResizeWithGrip);
        }
        
        public void Show(object dataContext)
        {
            // Set before the window is shown so that its bindings pick up this object on first
            // display.
            this.DataContext = dataContext;
            this.Show();
        }

        private void _cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
