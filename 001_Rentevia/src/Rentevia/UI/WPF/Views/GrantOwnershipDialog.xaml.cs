/*
 * Message dialog whose content comes entirely from its XAML; the constructor only loads it.
 */
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class GrantOwnershipDialog : SecMessageDialog
    {
        #region Constructors

        public GrantOwnershipDialog()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
