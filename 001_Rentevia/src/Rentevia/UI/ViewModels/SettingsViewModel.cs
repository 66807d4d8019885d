namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The settings window's view model, which also knows whether its form to add a location is
    /// open.
    /// </summary>
    public class SettingsViewModel : SettingsWindowViewModel
    {
        private bool _isLocationFormVisible;

        public bool IsLocationFormVisible
        {
            get => _isLocationFormVisible;
            set => Set(() => IsLocationFormVisible, ref _isLocationFormVisible, value);
        }

        /// <summary>
        /// The navigation that opens the settings.
        /// </summary>
        public static SecNavigationEventArgs Open()
        {
            return SecNavigationEventArgs.SettingsArgs;
        }
    }
}
