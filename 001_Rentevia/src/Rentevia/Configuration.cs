using System.Collections.Generic;

namespace Fenvivia.Common
{
    /// <summary>
    /// The program's settings, read once from its .config file.
    /// </summary>
    public static class Configuration
    {
        private static readonly Rentevia.AbstractConfiguration Current = new Rentevia.UI.NetConfiguration();

        public static bool VerifyHeaderMac => Current.VerifyHeaderMac;

        public static bool DisableFilenameEncryptionIntegrity => Current.DisableFilenameEncryptionIntegrity;

        public static bool AlternateDataStreamSupport => Current.AlternateDataStreamSupport;

        public static int CallbackTimeout => Current.CallbackTimeout;

        public static Dictionary<string, IList<string>> IconHandlersSync => Current.IconHandlersSync;

        public static Dictionary<string, IList<string>> IconHandlersFail => Current.IconHandlersFail;

        public static Dictionary<string, IList<string>> ContextMenuHandlers => Current.ContextMenuHandlers;

        public static IList<string> EncryptDialogIncludedProcesses => Current.EncryptDialogIncludedProcesses;

        public static IList<string> UnableToOpenOnlineOnlyFilesProcesses => Current.UnableToOpenOnlineOnlyFilesProcesses;

        public static IList<string> SupportedBackupProcesses => Current.SupportedBackupProcesses;

        public static bool EnableHighPerformanceMode => Current.EnableHighPerformanceMode;

        public static bool EnableTerminalEnvironmentMode => Current.EnableTerminalEnvironmentMode;

        public static bool OneDriveBusinessForceLegacyName => Current.OneDriveBusinessForceLegacyName;

        public static bool DisableAutomaticUpdates => Current.DisableAutomaticUpdates;

        public static bool DisableExplorerQuickAccess => Current.DisableExplorerQuickAccess;

        public static bool DisableInitialTutorialAndTour => Current.DisableInitialTutorialAndTour;

        public static bool TryReconnectRemoteLocationsOnStartup => Current.TryReconnectRemoteLocationsOnStartup;

        public static string WebView2CommandLineParameters => Current.WebView2CommandLineParameters;
    }
}
