/*
 * Code-behind for a message dialog whose constructor only loads the layout defined in its XAML.
 */
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for RemountWarningForEnableRecycleBinDialog.xaml
    /// </summary>
    public partial class RemountWarningForEnableRecycleBinDialog : SecMessageDialog
    {
        public RemountWarningForEnableRecycleBinDialog()
        {
            InitializeComponent();
        }
    }
}
