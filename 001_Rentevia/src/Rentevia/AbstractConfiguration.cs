using System.Collections.Generic;

namespace Rentevia
{
    /// <summary>
    /// The settings of the program's .config file; NetConfiguration reads them.
    /// </summary>
    public abstract class AbstractConfiguration
    {
        public abstract bool EncryptByDefault { get; }

        public abstract bool UseCache { get; }

        public abstract bool VerifyHeaderMac { get; }

        public abstract bool DisableFilenameEncryptionIntegrity { get; }

        public abstract int CallbackTimeout { get; }

        public abstract bool AlternateDataStreamSupport { get; }

        public abstract IList<string> EncryptDialogIncludedProcesses { get; }

        public abstract Dictionary<string, IList<string>> IconHandlersSync { get; }

        public abstract Dictionary<string, IList<string>> IconHandlersFail { get; }

        public abstract Dictionary<string, IList<string>> ContextMenuHandlers { get; }

        public abstract bool CreateLogOnCrash { get; }

        public abstract bool OneDriveBusinessForceLegacyName { get; }

        public abstract IList<string> ProcessNamesPreventingShutdownOnSessionEnd { get; }

        public abstract bool EnableHighPerformanceMode { get; }

        /// <summary>
        /// Set where many users share one machine (terminal server); options of the drive that
        /// need a mount for all users are then off.
        /// </summary>
        public abstract bool EnableTerminalEnvironmentMode { get; }

        /// <summary>
        /// Set to enable, at start, the network locations whose folder is not reachable yet, so
        /// that Windows reconnects their mapped drive.
        /// </summary>
        public abstract bool TryReconnectRemoteLocationsOnStartup { get; }

        public abstract bool DisableAutomaticUpdates { get; }

        public abstract IList<string> AdditionalDriveInterceptors { get; }

        public abstract bool DisableExplorerQuickAccess { get; }

        public abstract bool DisableInitialTutorialAndTour { get; }

        public abstract string WebView2CommandLineParameters { get; }

        public abstract string CustomSettingsPath { get; }

        public abstract bool ForceSoftwareRendering { get; }

        public abstract IDictionary<string, string> CefCommandLineParameters { get; }

        public abstract Dictionary<string, string> All { get; }

        /// <summary>Processes that cannot open a file kept online only; the program names none.</summary>
        public virtual IList<string> UnableToOpenOnlineOnlyFilesProcesses { get; } = new List<string>();

        /// <summary>Backup programs the drive knows of; the program names none.</summary>
        public virtual IList<string> SupportedBackupProcesses { get; } = new List<string>();
    }
}
