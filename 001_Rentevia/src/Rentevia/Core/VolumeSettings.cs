/*
 * Holds the options for the mounted volume, with defaults applied in Init and stored under a fixed
 * settings id. A handler on the object's own PropertyChanged keeps the mount options consistent.
 * Turning on the recycle bin or Windows search turns on all three mount flags. The mount flags are
 * pushed back on while either of those stays enabled. In terminal environment mode, four getters
 * report false whatever value is stored.
 */
using System.ComponentModel;
using System.Linq;
using Rentevia.FileSystem;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;
using Fenvivia.Common;

namespace Rentevia.Core
{
	public class VolumeSettings : SecObservableObject, ISettings, IVolumeSettings
	{
		private int _blockSize;

		private bool _dontConfirmPlaintextOperation;

		private string _driveLetter;

		private bool _enableRecycleBin;

		private EncryptionAlgorithm _encryptionAlgorithm;

		private bool _hideDotFilesAndFolders;

		private bool _hideFilesAndFoldersWithUndecryptableNames;

		private bool _mountAsFixedEnabled;

		private bool _mountForAllUsersEnabled;

		private bool _mountInMountManagerEnabled;

		private bool _enableWindowsSearch;

		private string _label;

		private bool _introductionWasCopied;

		private bool _revertModificationDateOnPermissionChange;

		private bool _didVerifyFileFormatForHighPerformanceMode;

		public VolumeSettings()
			: this(determineDriveLetter: true)
		{
		}

		/// <summary>
		/// Init runs before the handler is attached, so the defaults are written without the
		/// coupling rules firing.
		/// </summary>
		public VolumeSettings(bool determineDriveLetter)
		{
			Init(determineDriveLetter);
			PropertyChanged += OnPropertyChanged;
		}

		private void Init(bool determineDriveLetter)
		{
			BlockSize = Defaults.BlockSize;
			// The two names are converted to EncryptionAlgorithm and Last picks the second, so the
			// default is "AES256".
			EncryptionAlgorithm = "AES128|AES256".Split('|').Select((string a) => (EncryptionAlgorithm)a).ToList().Last();
			HideDotFilesAndFolders = true;
			HideFilesAndFoldersWithUndecryptableNames = false;
			Label = "RENTEVIA";
			EnableRecycleBin = false;
			MountAsFixedEnabled = false;
			MountForAllUsersEnabled = false;
			MountInMountManagerEnabled = false;
			EnableWindowsSearch = false;
			DontConfirmPlaintextOperation = false;
			RevertModificationDateOnPermissionChange = false;
			// Not serialized, so this value always comes from configuration when Init runs.
			IsHighPerformanceModeEnabled = Configuration.EnableHighPerformanceMode;
			DidVerifyFileFormatForHighPerformanceMode = false;
			if (determineDriveLetter)
			{
				// Appends a colon to what GetDefaultDriveLetter returns. With determineDriveLetter
				// false, DriveLetter stays unset.
				DriveLetter = FileSystemUtils.GetDefaultDriveLetter() + ":";
			}
		}

		/// <summary>
		/// The setters below raise PropertyChanged again, so this handler re-enters. In the chained
		/// assignment, MountInMountManagerEnabled is set first; its branch sets
		/// MountAsFixedEnabled, and then the remaining flags are assigned.
		/// </summary>
		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == this.GetPropertyName((() => EnableRecycleBin)) && EnableRecycleBin)
			{
				MountAsFixedEnabled = MountForAllUsersEnabled = MountInMountManagerEnabled = EnableRecycleBin;
			}
			if (e.PropertyName == this.GetPropertyName((() => EnableWindowsSearch)) && EnableWindowsSearch)
			{
				MountAsFixedEnabled = MountForAllUsersEnabled = MountInMountManagerEnabled = EnableWindowsSearch;
			}
			if (e.PropertyName == this.GetPropertyName((() => MountAsFixedEnabled)) && !MountAsFixedEnabled && (EnableRecycleBin || EnableWindowsSearch))
			{
				MountAsFixedEnabled = true;
			}
			if (e.PropertyName == this.GetPropertyName((() => MountForAllUsersEnabled)) && !MountForAllUsersEnabled && (EnableRecycleBin || EnableWindowsSearch))
			{
				MountForAllUsersEnabled = true;
			}
			// MountInMountManagerEnabled drives MountAsFixedEnabled both ways. Example with the
			// recycle bin on: setting it to false clears MountAsFixedEnabled, the branch above
			// forces that back to true, and then this flag is forced true. The re-entered call
			// sets MountAsFixedEnabled true again.
			if (e.PropertyName == this.GetPropertyName((() => MountInMountManagerEnabled)))
			{
				MountAsFixedEnabled = MountInMountManagerEnabled;
				if (!MountInMountManagerEnabled && (EnableRecycleBin || EnableWindowsSearch))
				{
					MountInMountManagerEnabled = true;
				}
			}
		}

		[JsonIgnore]
		public bool CanEnableRecycleBin
		{
			get
			{
				return !Configuration.EnableTerminalEnvironmentMode;
			}
		}

		public bool EnableRecycleBin
		{
			get
			{
				// In terminal environment mode this returns false while the stored value is kept.
				// As a result, the handler's forcing rules do not apply there.
				return CanEnableRecycleBin && _enableRecycleBin;
			}
			set
			{
				Set(() => EnableRecycleBin, ref _enableRecycleBin, value);
			}
		}

		[JsonProperty("label")]
		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				Set(() => Label, ref _label, value);
			}
		}

		[JsonProperty("introductionCopied")]
		public bool IntroductionCopied
		{
			get
			{
				return _introductionWasCopied;
			}
			set
			{
				Set(() => IntroductionCopied, ref _introductionWasCopied, value);
			}
		}

		[JsonProperty("dontConfirmPlaintextOperation")]
		public bool DontConfirmPlaintextOperation
		{
			get
			{
				return _dontConfirmPlaintextOperation;
			}
			set
			{
				Set(() => DontConfirmPlaintextOperation, ref _dontConfirmPlaintextOperation, value);
			}
		}

		[JsonProperty("revertModificationDateOnPermissionChange")]
		public bool RevertModificationDateOnPermissionChange
		{
			get
			{
				return _revertModificationDateOnPermissionChange;
			}
			set
			{
				Set(() => RevertModificationDateOnPermissionChange, ref _revertModificationDateOnPermissionChange, value);
			}
		}

		[JsonProperty("didVerifyFileFormatForHighPerformanceMode")]
		public bool DidVerifyFileFormatForHighPerformanceMode
		{
			get
			{
				return _didVerifyFileFormatForHighPerformanceMode;
			}
			set
			{
				Set(() => DidVerifyFileFormatForHighPerformanceMode, ref _didVerifyFileFormatForHighPerformanceMode, value);
			}
		}

		/// <summary>
		/// Kept out of JSON; Init resets it from configuration on construction and on Reset.
		/// </summary>
		[JsonIgnore]
		public bool IsHighPerformanceModeEnabled { get; set; }

		[JsonProperty("driveLetter")]
		public string DriveLetter
		{
			get
			{
				return _driveLetter;
			}
			set
			{
				Set(() => DriveLetter, ref _driveLetter, value);
			}
		}

		[JsonProperty("defaultEncryptionAlgorithm")]
		public EncryptionAlgorithm EncryptionAlgorithm
		{
			get
			{
				return _encryptionAlgorithm;
			}
			set
			{
				Set(() => EncryptionAlgorithm, ref _encryptionAlgorithm, value);
			}
		}

		[JsonProperty("hideDots")]
		public bool HideDotFilesAndFolders
		{
			get
			{
				return _hideDotFilesAndFolders;
			}
			set
			{
				Set(() => HideDotFilesAndFolders, ref _hideDotFilesAndFolders, value);
			}
		}

		[JsonProperty("hideUndecryptableFilenames")]
		public bool HideFilesAndFoldersWithUndecryptableNames
		{
			get
			{
				return _hideFilesAndFoldersWithUndecryptableNames;
			}
			set
			{
				Set(() => HideFilesAndFoldersWithUndecryptableNames, ref _hideFilesAndFoldersWithUndecryptableNames, value);
			}
		}

		[JsonProperty("blockSize")]
		public int BlockSize
		{
			get
			{
				return _blockSize;
			}
			set
			{
				Set(() => BlockSize, ref _blockSize, value);
			}
		}

		[JsonProperty("mountAsFixed")]
		public bool MountAsFixedEnabled
		{
			get
			{
				return _mountAsFixedEnabled;
			}
			set
			{
				Set(() => MountAsFixedEnabled, ref _mountAsFixedEnabled, value);
			}
		}

		[JsonIgnore]
		public bool CanMountForAllUsers
		{
			get
			{
				return !Configuration.EnableTerminalEnvironmentMode;
			}
		}

		[JsonProperty("mountForAll")]
		public bool MountForAllUsersEnabled
		{
			get
			{
				return CanMountForAllUsers && _mountForAllUsersEnabled;
			}
			set
			{
				Set(() => MountForAllUsersEnabled, ref _mountForAllUsersEnabled, value);
			}
		}

		[JsonIgnore]
		public bool CanMountInMountManager
		{
			get
			{
				return !Configuration.EnableTerminalEnvironmentMode;
			}
		}

		[JsonProperty("mountInMountmanager")]
		public bool MountInMountManagerEnabled
		{
			get
			{
				return CanMountInMountManager && _mountInMountManagerEnabled;
			}
			set
			{
				Set(() => MountInMountManagerEnabled, ref _mountInMountManagerEnabled, value);
			}
		}

		[JsonIgnore]
		public bool CanEnableWindowsSearch
		{
			get
			{
				return !Configuration.EnableTerminalEnvironmentMode;
			}
		}

		[JsonProperty("enableWindowsSearch")]
		public bool EnableWindowsSearch
		{
			get
			{
				return CanEnableWindowsSearch && _enableWindowsSearch;
			}
			set
			{
				Set(() => EnableWindowsSearch, ref _enableWindowsSearch, value);
			}
		}

		/// <summary>
		/// The handler is detached while defaults are reapplied, so the coupling rules cannot
		/// override the default false flags. Reset always recomputes the drive letter.
		/// </summary>
		public void Reset()
		{
			PropertyChanged -= OnPropertyChanged;
			Init(determineDriveLetter: true);
			PropertyChanged += OnPropertyChanged;
		}

		public string Id
		{
			get
			{
				return "Settings_Volume";
			}
		}

		/// <summary>
		/// Reports false, whereas UserSettings reports true.
		/// </summary>
		public bool Encrypted
		{
			get
			{
				return false;
			}
		}
	}
}
