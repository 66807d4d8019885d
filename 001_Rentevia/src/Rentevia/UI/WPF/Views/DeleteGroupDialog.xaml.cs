/*
 * Message dialog whose content comes entirely from its XAML; the constructor only loads it.
 */
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class DeleteGroupDialog : SecMessageDialog
    {
        #region Constructors

        public DeleteGroupDialog()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
