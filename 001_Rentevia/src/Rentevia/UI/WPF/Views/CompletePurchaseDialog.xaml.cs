using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for CompletePurchaseDialog.xaml
    /// </summary>
    public partial class CompletePurchaseDialog : SecDialogBase
    {
        public CompletePurchaseDialog()
        {
            // Loads and builds the layout from CompletePurchaseDialog.xaml; named elements from
            // that markup are null until this call returns.
            InitializeComponent();
        }
    }
}
