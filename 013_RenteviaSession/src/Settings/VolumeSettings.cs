/*
 * Holds the per-volume options as a persisted observable object: label, cipher, block size, drive
 * letter and mount flags. Its JSON keys are fixed by JsonProperty attributes. The constructor
 * saves once and then attaches a PropertyChanged handler that ties the two mount options to
 * EnableRecycleBin. Changing the recycle-bin option copies its value into both, and while it is on
 * neither can be switched off. Json.NET also builds instances through this constructor, so the
 * handler applies to loaded settings as well as new ones.
 */
using Rentevia.Common.Types;
using Rentevia.Core.ISessions.ISettings;
using Newtonsoft.Json;

namespace Rentevia.Session.Settings
{
    /// <summary>
    /// Volume settings
    /// </summary>
    public class VolumeSettings : ObservablePersitanceObject<VolumeSettings>, IVolumeSettings
    {
        #region private properties

        /// <summary>
        /// JSON keys live on the properties, so renaming a field or property leaves stored files
        /// readable. Changing a JsonProperty string means values stored under the old key are no
        /// longer read.
        /// </summary>
        private string _label;
        private EncryptionAlgorithm _encryptionAlgorithm;
        private int _blockSize;
        private bool _fileNameEncryptionEnabled;
        private bool _mountAsFixedEnabled;
        private bool _mountForAllUsersEnabled;
        private bool _longPathsEnabled;
        private bool _mountInMountManagerEnabeld;
        private bool _hideDotFilesAndFolders;
        private string _driveLetter;
        private bool _enableRecycleBin;
        private bool _introductionCopied;
        private bool _dontConfirmPlaintextOperation;

        #endregion

        #region contructor
        public VolumeSettings()
        {
            // Runs before the handler is attached and before any initializer or deserializer
            // assigns properties, so it sees every field at its default.
            this.Save();

            // The handler matches on the names produced by GetPropertyName, so it reacts only when
            // a setter raises PropertyChanged for that property.
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == GetPropertyName(() => this.EnableRecycleBin))
                {
                    // This is a chained assignment. MountInMountManagerEnabeld gets
                    // EnableRecycleBin, then MountForAllUsersEnabled gets the same value, so
                    // turning the recycle bin off also turns both mount options off.
                    this.MountForAllUsersEnabled =
                        MountInMountManagerEnabeld = EnableRecycleBin;
                }

                // Reverts an attempt to switch MountForAllUsersEnabled off while the recycle bin
                // is on. For example, with the recycle bin on, a user sets it false and it is set
                // back to true. If that nested assignment raises PropertyChanged again, the check
                // sees true and stops.
                if (args.PropertyName == GetPropertyName(() => this.MountForAllUsersEnabled) && !this.MountForAllUsersEnabled && EnableRecycleBin)
                {
                    this.MountForAllUsersEnabled = true;
                }

                // Applies the same revert rule to MountInMountManagerEnabeld.
                if (args.PropertyName == GetPropertyName(() => this.MountInMountManagerEnabeld) && !this.MountInMountManagerEnabeld && EnableRecycleBin)
                {
                    this.MountInMountManagerEnabeld = true;
                }
            };
        }
        #endregion

        /// <summary>
        /// Determines if RecycleBin is enabled
        /// </summary>
        public bool EnableRecycleBin
        {
            // Unlike the other options, this property carries no JsonProperty attribute.
            get
            {
                return this._enableRecycleBin;
            }
            set
            {
                Set(() => this.EnableRecycleBin, ref _enableRecycleBin, value);
            }
        }

        /// <summary>
        /// Volume label
        /// </summary>
        [JsonProperty("label")]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                Set(() => this.Label, ref _label, value);
            }
        }

        /// <summary>
        /// Determines if introduction has been copied
        /// </summary>
        [JsonProperty("introductionCopied")]
        public bool IntroductionCopied
        {
            get
            {
                return this._introductionCopied;
            }
            set
            {
                Set(() => this.IntroductionCopied, ref _introductionCopied, value);
            }
        }

        /// <summary>
        /// Determines if Rentevia should ask about confirmation on plain text operation
        /// </summary>
        [JsonProperty("dontConfirmPlaintextOperation")]
        public bool DontConfirmPlaintextOperation
        {
            get
            {
                return this._dontConfirmPlaintextOperation;
            }
            set
            {
                Set(() => this.DontConfirmPlaintextOperation, ref _dontConfirmPlaintextOperation, value);
            }
        }

        /// <summary>
        /// Preferred drive letter
        /// </summary>
        [JsonProperty("driveLetter")]
        public string DriveLetter
        {
            // CreateVolumeSettings sets this to an upper-case letter, colon and backslash, such as
            // "Y:\".
            get
            {
                return this._driveLetter;
            }
            set
            {
                Set(() => this.DriveLetter, ref _driveLetter, value);
            }
        }

        /// <summary>
        /// The stngs context's EncryptionAlgorithm
        /// </summary>
        [JsonProperty("defaultEncryptionAlgorithm")]
        public EncryptionAlgorithm EncryptionAlgorithm
        {
            // Stored under the key defaultEncryptionAlgorithm. New settings take the last entry of
            // Internals.AvailableEncryptionAlgorithms.
            get
            {
                return _encryptionAlgorithm;
            }

            set
            {
                Set(() => this.EncryptionAlgorithm, ref _encryptionAlgorithm, value);
            }
        }

        /// <summary>
        /// hide dot files and folders
        /// </summary>
        [JsonProperty("hideDots")]
        public bool HideDotFilesAndFolders
        {
            get
            {
                return this._hideDotFilesAndFolders;
            }
            set
            {
                Set(() => this.HideDotFilesAndFolders, ref _hideDotFilesAndFolders, value);
            }
        }

        /// <summary>
        /// The blocksize
        /// </summary>
        [JsonProperty("blockSize")]
        public int BlockSize
        {
            get
            {
                return _blockSize;
            }
            set
            {
                Set(() => this.BlockSize, ref _blockSize, value);
            }
        }

        /// <summary>
        /// dis-/enable filenameEncryption
        /// </summary>
        [JsonProperty("filenameEncryption")]
        public bool FileNameEncryptionEnabled
        {
            get
            {
                return _fileNameEncryptionEnabled;
            }

            // Assigns the field and calls RaisePropertyChanged directly instead of going through
            // Set. Every assignment therefore raises the notification, even with an unchanged
            // value.
            set
            {
                _fileNameEncryptionEnabled = value;
                RaisePropertyChanged(() => FileNameEncryptionEnabled);
            }
        }

        /// <summary>
        /// dis-/enable mountAsFixed
        /// </summary>
        [JsonProperty("mountAsFixed")]
        public bool MountAsFixedEnabled
        {
            get
            {
                return this._mountAsFixedEnabled;
            }
            set
            {
                Set(() => this.MountAsFixedEnabled, ref _mountAsFixedEnabled, value);
            }
        }

        /// <summary>
        /// dis-/enable mountForAzllUsers
        /// </summary>
        [JsonProperty("mountForAll")]
        public bool MountForAllUsersEnabled
        {
            get
            {
                return this._mountForAllUsersEnabled;
            }
            // Through the constructor's handler, assigning false here while EnableRecycleBin is
            // true is reverted to true.
            set
            {
                Set(() => this.MountForAllUsersEnabled, ref _mountForAllUsersEnabled, value);
            }
        }

        /// <summary>
        /// dis-/enable longPaths
        /// </summary>
        [JsonProperty("longPaths")]
        public bool LongPathsEnabled
        {
            get
            {
                return this._longPathsEnabled;
            }
            set
            {
                Set(() => this.LongPathsEnabled, ref _longPathsEnabled, value);
            }
        }

        /// <summary>
        /// dis-/enable mountInMountmanager
        /// </summary>
        [JsonProperty("mountInMountmanager")]
        public bool MountInMountManagerEnabeld
        {
            get
            {
                return this._mountInMountManagerEnabeld;
            }
            set
            {
                Set(() => this.MountInMountManagerEnabeld, ref _mountInMountManagerEnabeld, value);
            }
        }

    }
}
