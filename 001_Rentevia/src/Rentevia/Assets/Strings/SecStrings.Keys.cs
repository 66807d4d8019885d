namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        /// <summary>
        ///   The names the sync-client loaders read from the clients' databases, registry and files.
        ///   The code hides them; no copy holds their text, so they are empty. Only the two column
        ///   names that Root maps in plain text are given.
        /// </summary>
        public static class Key {
            public static readonly string AccountNameSuffix = string.Empty;
            public static readonly string AccountTable = string.Empty;
            public static readonly string ErrorAcknowledgementOutdated = string.Empty;
            public static readonly string ErrorRootDirectoryMissing = string.Empty;
            public static readonly string FileStreamDrivePathFromVirtaulDesktopIniProblem = string.Empty;
            public static readonly string Item = string.Empty;
            public static readonly string MountPoint = "last_seen_absolute_path";
            public static readonly string MountPointsTable = string.Empty;
            public static readonly string OnDemandStateOfFileReadFailed = string.Empty;
            public static readonly string OnDemandStateReadFailed = string.Empty;
            public static readonly string ProGoogle = string.Empty;
            public static readonly string ProGoogleDrive = string.Empty;
            public static readonly string ProGoogleDriveCloudRootSuffix = string.Empty;
            public static readonly string ProGoogleDriveFiles = string.Empty;
            public static readonly string ProGoogleDriveMyDrive = string.Empty;
            public static readonly string ProGoogleDriveNameNomatch = string.Empty;
            public static readonly string ProGoogleDriveOldProgramName = string.Empty;
            public static readonly string ProGoogleDriveParentFolderPath = string.Empty;
            public static readonly string ProGoogleDriveProgramName = string.Empty;
            public static readonly string ProGoogleDriveShortcut = string.Empty;
            public static readonly string ProGoogleRegistry = string.Empty;
            public static readonly string ProGoogleRegistryDataKey = string.Empty;
            public static readonly string ProGoogleRegistryJsonAccountId = string.Empty;
            public static readonly string ProGoogleRegistryJsonDeviceRoots = string.Empty;
            public static readonly string ProGoogleRegistryJsonUserMountpoint = string.Empty;
            public static readonly string ProGoogleRegistryJsonValue = string.Empty;
            public static readonly string UserId = "account_token";
            public static readonly string Value = string.Empty;
        }
        
        /// <summary>
        ///   The file names of the client's configuration databases; hidden, so empty.
        /// </summary>
        public static class Value {
            public static readonly string ProGoogleDriveSyncConfig = string.Empty;
            public static readonly string ProGoogleDriveSyncConfigOld = string.Empty;
        }
    }
}
