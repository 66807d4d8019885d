/*
 * Code-behind for the encrypt page user control; the constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    public partial class EncryptPage : UserControl
    {
        public EncryptPage()
        {
            InitializeComponent();
        }
    }
}
