/*
 * Records which steps of the introductory tutorial a user has completed, plus an opt-out flag, as
 * a persisted observable object. Each step is a bool serialized under the JsonProperty name shown.
 * Each step also has a matching Mark...AsDone method that only ever sets it to true. Disabled
 * combines the flags: the tutorial counts as off once the user opts out or all five steps are
 * done. From then on every Mark call returns without writing.
 */
using Rentevia.Core.ISessions.ISettings;
using Newtonsoft.Json;

namespace Rentevia.Session.Settings
{
    /// <summary>
    /// Tutorial-Settings
    /// </summary>
    public class TutorialSettings : ObservablePersitanceObject<TutorialSettings>, ITutorialSettings
    {
        #region private properties

        /// <summary>
        /// Backing fields are written only through the base class's Set in the setters below. All
        /// default to false, so a new instance has no steps done.
        /// </summary>
        private bool doNotShowTutorialAgain;
        private bool driveOpened;
        private bool fileEncrypted;
        private bool fileDecrypted;
        private bool encryptedFileAdded;
        private bool fileShared;

        #endregion

        #region public methods

        /// <summary>
        /// Sets <see cref="DoNotShowTutorialAgain"/>
        /// </summary>
        [JsonProperty("doNotShowAgain")]
        public bool DoNotShowTutorialAgain
        {
            // Stored under the key doNotShowAgain, not the property name. Changing that string
            // stops existing files from restoring this flag.
            get
            {
                return doNotShowTutorialAgain;
            }
            set
            {
                Set(() => DoNotShowTutorialAgain, ref this.doNotShowTutorialAgain, value);
            }
        }

        /// <summary>
        /// Sets <see cref="DriveOpened"/>
        /// </summary>
        [JsonProperty("driveOpened")]
        public bool DriveOpened
        {
            get
            {
                return driveOpened;
            }
            set
            {
                Set(() => DriveOpened, ref this.driveOpened, value);
            }
        }

        /// <summary>
        /// Sets <see cref="FileEncrypted"/>
        /// </summary>
        [JsonProperty("fileEncrypted")]
        public bool FileEncrypted
        {
            get
            {
                return fileEncrypted;
            }
            set
            {
                Set(() => FileEncrypted, ref this.fileEncrypted, value);
            }
        }

        /// <summary>
        /// Sets <see cref="FileDecrypted"/>
        /// </summary>
        [JsonProperty("fileDecrypted")]
        public bool FileDecrypted
        {
            get
            {
                return fileDecrypted;
            }
            set
            {
                Set(() => FileDecrypted, ref this.fileDecrypted, value);
            }
        }

        /// <summary>
        /// Sets <see cref="EncryptedFileAdded"/>
        /// </summary>
        [JsonProperty("encryptedFileAdded")]
        public bool EncryptedFileAdded
        {
            get
            {
                return encryptedFileAdded;
            }
            set
            {
                Set(() => EncryptedFileAdded, ref this.encryptedFileAdded, value);
            }
        }

        /// <summary>
        /// Sets <see cref="FileShared"/>
        /// </summary>
        [JsonProperty("fileShared")]
        public bool FileShared
        {
            get
            {
                return fileShared;
            }
            set
            {
                Set(() => FileShared, ref this.fileShared, value);
            }
        }

        public void MarkDriveOpenedAsDone()
        {
            // Two guards apply: once Disabled is true no further step is recorded, and a flag that
            // is already true is not assigned again through Set.
            if (Disabled || DriveOpened)
            {
                return;
            }

            DriveOpened = true;
        }

        public void MarkFileEncryptedAsDone()
        {
            if (Disabled || FileEncrypted)
            {
                return;
            }

            FileEncrypted = true;
        }

        public void MarkFileDecryptedAsDone()
        {
            if (Disabled || FileDecrypted)
            {
                return;
            }

            FileDecrypted = true;
        }

        public void MarkEncryptedFileAddedAsDone()
        {
            if (Disabled || EncryptedFileAdded)
            {
                return;
            }

            EncryptedFileAdded = true;
        }

        public void MarkFileSharedAsDone()
        {
            if (Disabled || FileShared)
            {
                return;
            }

            // With the other four steps done, this call sets FileShared and Disabled becomes true.
            // Every later Mark call then returns early.
            FileShared = true;
        }

        /// <summary>
        /// Computed on each read, with no backing field. True when the user opted out regardless of
        /// the steps, or when all five steps are true. Four of five done without opt-out gives
        /// false.
        /// </summary>
        public bool Disabled { get { return DoNotShowTutorialAgain || (DriveOpened && FileEncrypted && FileDecrypted && EncryptedFileAdded && FileShared); } }

        #endregion
    }
}
