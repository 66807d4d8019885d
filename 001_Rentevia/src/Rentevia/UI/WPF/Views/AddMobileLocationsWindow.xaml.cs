using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Links the locations whose storage provider supports it to their cloud accounts (the
    /// mobile locations).
    /// </summary>
    public partial class AddMobileLocationsWindow : BaseWindow
    {
        public AddMobileLocationsWindow()
        {
            InitializeComponent();
            SetCustomTitleBar(MainGrid, XYZTitleBarBorder);
            DataContext = new DesktopLocationSettingsViewModel();
        }
    }
}
