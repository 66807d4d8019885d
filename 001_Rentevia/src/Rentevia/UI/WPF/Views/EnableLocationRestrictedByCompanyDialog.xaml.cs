/*
 * Code-behind for a SecMessageDialog about enabling location being restricted by company; the
 * constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class EnableLocationRestrictedByCompanyDialog : SecMessageDialog
    {
        public EnableLocationRestrictedByCompanyDialog()
        {
            InitializeComponent();
        }
    }
}
