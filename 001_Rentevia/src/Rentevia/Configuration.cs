using System.Collections.Generic;

namespace Rentevia
{
    /// <summary>
    /// The program's settings, read once from its .config file.
    /// </summary>
    public static class Configuration
    {
        private static readonly AbstractConfiguration Current = new Rentevia.UI.NetConfiguration();

        public static bool VerifyHeaderMac => Current.VerifyHeaderMac;

        public static bool DisableFilenameEncryptionIntegrity => Current.DisableFilenameEncryptionIntegrity;

        public static bool AlternateDataStreamSupport => Current.AlternateDataStreamSupport;

        public static int CallbackTimeout => Current.CallbackTimeout;

        public static IList<string> EncryptDialogIncludedProcesses => Current.EncryptDialogIncludedProcesses;

        public static IList<string> UnableToOpenOnlineOnlyFilesProcesses => Current.UnableToOpenOnlineOnlyFilesProcesses;

        public static IList<string> SupportedBackupProcesses => Current.SupportedBackupProcesses;

        public static bool EnableHighPerformanceMode => Current.EnableHighPerformanceMode;

        public static bool EnableTerminalEnvironmentMode => Current.EnableTerminalEnvironmentMode;

        public static bool TryReconnectRemoteLocationsOnStartup => Current.TryReconnectRemoteLocationsOnStartup;
    }
}
