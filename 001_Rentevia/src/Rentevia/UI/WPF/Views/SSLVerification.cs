/*
 * Code-behind that only loads the markup of this BaseUserControl-derived view.
 */
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    public partial class SSLVerification : BaseUserControl
    {
        public SSLVerification()
        {
            InitializeComponent();
        }
    }
}
