/*
 * Message dialog with no code-behind logic; everything it shows comes from the XAML that the
 * constructor loads.
 */
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class GroupCreationRestrictedByLicenseFreeDialog : SecMessageDialog
    {
        #region Constructors

        public GroupCreationRestrictedByLicenseFreeDialog()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
