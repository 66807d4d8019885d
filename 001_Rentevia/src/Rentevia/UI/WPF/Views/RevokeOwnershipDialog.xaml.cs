/*
 * Message dialog whose content comes entirely from its XAML; the constructor only loads it.
 */
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class RevokeOwnershipDialog : SecMessageDialog
    {
        #region Constructors

        public RevokeOwnershipDialog()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
