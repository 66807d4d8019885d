/*
 * Code-behind for a message dialog built on SecMessageDialog, whose constructor only loads the
 * layout defined in its XAML through InitializeComponent.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for CleanupWarningForDisableRecycleBinDialog.xaml
    /// </summary>
    public partial class CleanupWarningForDisableRecycleBinDialog : SecMessageDialog
    {
		public CleanupWarningForDisableRecycleBinDialog()
        {
            InitializeComponent();
        }
    }
}
