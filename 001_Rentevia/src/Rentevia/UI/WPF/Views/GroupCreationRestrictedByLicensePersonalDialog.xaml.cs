/*
 * Message dialog with no code-behind logic; everything it shows comes from the XAML that the
 * constructor loads.
 */
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class GroupCreationRestrictedByLicensePersonalDialog : SecMessageDialog
    {
        #region Constructors

        public GroupCreationRestrictedByLicensePersonalDialog()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
