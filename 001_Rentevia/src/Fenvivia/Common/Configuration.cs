namespace Fenvivia.Common
{
    /// <summary>
    /// The settings of the program's .config file that the app, its browser and its loaders read.
    /// </summary>
    public static class Configuration
    {
        private static readonly Rentevia.UI.NetConfiguration Current = new Rentevia.UI.NetConfiguration();

        public static bool DisableAutomaticUpdates => Current.DisableAutomaticUpdates;

        public static bool DisableExplorerQuickAccess => Current.DisableExplorerQuickAccess;

        public static bool DisableInitialTutorialAndTour => Current.DisableInitialTutorialAndTour;

        public static bool OneDriveBusinessForceLegacyName => Current.OneDriveBusinessForceLegacyName;

        public static string WebView2CommandLineParameters => Current.WebView2CommandLineParameters;
    }
}
