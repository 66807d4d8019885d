using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for LoginDialogs.xaml
    /// </summary>
    public partial class LoginDialogs : UserControl
    {
        public LoginDialogs()
        {
            // Builds the child dialogs declared in LoginDialogs.xaml; must run before any named
            // element is used.
            InitializeComponent();
        }
    }
}
