using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Progress of an operation on a folder's item names (encrypt or decrypt the names).
    /// </summary>
    public partial class DirectoryOperationPage : UserControl, IDirectoryOperationPage
    {
        public DirectoryOperationPage()
        {
            InitializeComponent();
        }

        public bool IsOkVisible()
        {
            return false;
        }

        public bool IsCancelVisible()
        {
            return true;
        }
    }
}
