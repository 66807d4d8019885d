namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The names of the app's pages and windows that navigation arguments carry.
    /// </summary>
    public static class ApplicationPage
    {
        public const string About = "About";
        public const string Settings = "Settings";
        public const string Help = "Help";
        public const string Main = "Main";
        public const string Tour = "Tour";
        public const string Tutorial = "Tutorial";
        public const string AddMobileLocationsWindow = "AddMobileLocationsWindow";
        public const string AppProtection = "AppProtection";
        public const string CloseOtherWindows = "CloseOtherWindows";
    }
}
