/*
 * Hosts a bulk operation view inside a dialog. When the view asks to close, the dialog raises its
 * own Closed event, and the view is reset each time the dialog becomes visible.
 */
using System;
using System.Windows;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    ///     Interaction logic for BulkOperationDialog.xaml
    /// </summary>
    public partial class BulkOperationDialog : SecDialogBase
    {
        public event EventHandler Closed;

        public BulkOperationDialog()
        {
            this.InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.BulkOperationView.RequestClose += this.OnBulkOperationViewRequestClose;
        }

        private void OnBulkOperationViewRequestClose(object sender, EventArgs e)
        {
            // Raised with a null sender instead of this dialog.
            this.Closed?.Invoke(null, EventArgs.Empty);
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The view is reset only when the dialog turns visible, so each showing starts fresh;
            // hiding the dialog leaves the view as it is.
            if ((bool) e.NewValue)
            {
                this.BulkOperationView.Reset();
            }
        }
    }
}
