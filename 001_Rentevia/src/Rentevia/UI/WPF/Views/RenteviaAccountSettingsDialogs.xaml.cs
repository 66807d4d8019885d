using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for RenteviaAccountSettingsDialogs.xaml
    /// </summary>
    public partial class RenteviaAccountSettingsDialogs : UserControl
    {
        /// <summary>
        /// Constructs a new <see cref="RenteviaAccountSettingsDialogs"/>
        /// </summary>
        public RenteviaAccountSettingsDialogs()
        {
            this.InitializeComponent();
        }
    }
}
