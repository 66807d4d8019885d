/*
 * Holds application-wide default values as public static fields, plus two integer constants. The
 * static fields are not readonly, so any code in the process can assign them, and every later
 * reader sees the new value. The constants are compiled into the calling code, so changing them
 * requires the callers to be rebuilt.
 */
namespace Rentevia.Core
{
    public class Defaults
    {
        public static string AppDataFolder = "";
        public static string ApplicationName = "";
        public static string AvailableEncryptionAlgorithms = "AES";
        public static bool AdvancedSettingsVisible = false;
        public static int BlockSize = 4096;
        public static bool CheckForUpdates = true;
        public static bool CollectUsageData = true;
        public static bool HideDotFilesAndFolders = true;
        public static bool HideFilesAndFoldersWithUndecryptableNames = false;
        public static int KdfIterations = 10000;
        public static bool LongPathsEnabled = false;
        public static bool MountAsFixedEnabled = false;
        public static bool MountForAllUsersEnabled = false;
        public static bool MountInDefaultBlockSizeMountManagerEnabeld = false;
        public static bool MountInMountManagerEnabeld = false;
        public static bool OneDriveOnlineFilesWarningDisabled = false;
        public static string AnalyticsUriDev = "";
        public static string AnalyticsSecretDev = "";
        public static string FileKeyFileTypes = "";
        public static string CBFSGuid = "";
        /// <summary>
        /// The production platt form identifier.
        /// </summary>
        public const int PtcPlattFormId = 32;
        /// <summary>
        /// The beta platt form identifier. Loads the link ptc from the prod branch with os_beta=true
        /// </summary>
        public const int PtcPlattFormIdBeta = 322;
        /// <summary>
        /// These stay static fields like the rest, unlike the two platform identifiers above, which
        /// are constants.
        /// </summary>
        public static string AnalyticsUriProd = "";
        public static string AnalyticsSecretProd = "";
        /// <summary>
        /// A plain static int, so the minimum can be changed at runtime like the other defaults.
        /// </summary>
        public static int MinPasswordLength = 8;
        public static string AutoStartKeyName = "";
        public static string VolumeLabel = "";
        public static string MD5License = "";
        public static string MD5PrivacyPolicy = "";
        public static bool ShowInAppNews = true;
        public static bool AutoDetectRemovableDrives = true;
        public static bool AutoDetectNetworkDrives = true;
    }
}
