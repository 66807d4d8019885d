/*
 * Code-behind for a sign-out confirmation dialog built on SecMessageDialog; the constructor only
 * loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class ConfirmSignOutDialog : SecMessageDialog
    {
        public ConfirmSignOutDialog()
        {
            InitializeComponent();
        }
    }
}
