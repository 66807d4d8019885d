/*
 * Code-behind for a SecMessageDialog about enabling location being restricted by license; the
 * constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class EnableLocationRestrictedByLicenseDialog : SecMessageDialog
    {
        public EnableLocationRestrictedByLicenseDialog()
        {
            InitializeComponent();
        }
    }
}
