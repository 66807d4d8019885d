/*
 * Compile-time constants for application-wide defaults. As C# consts, their values are copied into
 * every assembly that uses them, so changing one means rebuilding those callers.
 */
namespace Rentevia.Core
{
	public class Defaults
	{
		public const string ApplicationName = "Rentevia";

		public const char DriveLetter = 'X';

		/// <summary>
		/// Three entries separated by '|'; splitting on '|' yields the choices in order.
		/// </summary>
		public const string AvailableEncryptionAlgorithms = "AES-128|AES-192|AES-256";

		public const bool AdvancedSettingsVisible = false;

		public const int BlockSize = 4096;

		public const bool CheckForUpdates = true;

		public const bool CollectUsageData = true;

		public const bool HideDotFilesAndFolders = true;

		public const bool HideFilesAndFoldersWithUndecryptableNames = false;

		public const bool MountAsFixedEnabled = false;

		public const bool MountForAllUsersEnabled = false;

		public const bool MountInMountManagerEnabled = false;

		public const bool EnableWindowsSearch = false;

		/// <summary>
		/// File dialog filter in pairs: a description, then its pattern, each part separated by
		/// '|'.
		/// </summary>
		public const string FileKeyFileTypes = "Rentevia Key Files (*.bckey)|*.bckey|All files (*.*)|*.*";

		public const string CBFSProductGuid = "{B0031874-3D4F-4F60-8171-49DE03D3E003}";

		public const string CBFSStorageGuid = "{D9F0C25D-6636-451E-9114-948C3532747B}";

    public const string CBFSRuntimeLicense = "CBFS_RUNTIME_LICENSE_PLACEHOLDER";

		public const int MinPasswordLength = 8;

		public const string Platform = "WINDOWS";

		public const string AutoStartKeyName = "Rentevia.exe";

		public const string VolumeLabel = "Rentevia";

		public const string MD5License = "c283ec21f906e4bbbf35057094d0cb04";

		public const string MD5PrivacyPolicy = "7aaf096a6cc9c38c8da168bafe0aeac1";

		public const int PtcPlattFormId = 32;

    public const bool ShowInAppNews = true;

		public const bool AutoDetectRemovableDrives = true;

		public const bool AutoDetectNetworkDrives = true;

    /// <summary>
    /// 1073741824 equals 1024 × 1024 × 1024.
    /// </summary>
    public const ulong WhisplyFileSizeLimit = 1073741824;

    public const int ParallelOnDemandDownloads = 8;
  }
}
