/*
 * Holds persisted progress through a four-step tutorial, plus a context object describing how the
 * current user changed. TutorialSettings keeps one flag per step and an opt-out flag. Each flag is
 * serialized under the JSON key given by its attribute. The Mark methods set a step only while the
 * tutorial is still active, and Disabled turns true once the user opts out or all four steps are
 * done. UserChangedContext carries five flags set at construction, two of which callers may change
 * later.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public class TutorialSettings : SecObservableObject, ITutorialSettings, ISettings, IResettable
    {
        private const string SettingsId = "tutorial-settings-id";

        private bool _doNotShowTutorialAgain;
        private bool _driveOpened;
        private bool _encryptedFileAdded;
        private bool _fileEncrypted;
        private bool _fileShared;

        /// <summary>
        /// The JSON key is this attribute string, not the property name, so changing the string
        /// changes which key is read and written.
        /// </summary>
        [JsonProperty("doNotShowAgain")]
        public bool DoNotShowTutorialAgain
        {
            get { return _doNotShowTutorialAgain; }
            set { Set(() => DoNotShowTutorialAgain, ref _doNotShowTutorialAgain, value); }
        }

        [JsonProperty("driveOpened")]
        public bool DriveOpened
        {
            get { return _driveOpened; }
            set { Set(() => DriveOpened, ref _driveOpened, value); }
        }

        [JsonProperty("fileEncrypted")]
        public bool FileEncrypted
        {
            get { return _fileEncrypted; }
            set { Set(() => FileEncrypted, ref _fileEncrypted, value); }
        }

        [JsonProperty("encryptedFileAdded")]
        public bool EncryptedFileAdded
        {
            get { return _encryptedFileAdded; }
            set { Set(() => EncryptedFileAdded, ref _encryptedFileAdded, value); }
        }

        [JsonProperty("fileShared")]
        public bool FileShared
        {
            get { return _fileShared; }
            set { Set(() => FileShared, ref _fileShared, value); }
        }

        /// <summary>
        /// Example: with DoNotShowTutorialAgain false and only FileShared still false, this is
        /// false; setting FileShared then makes it true.
        /// </summary>
        public bool Disabled => DoNotShowTutorialAgain || (DriveOpened && FileEncrypted && EncryptedFileAdded && FileShared);

        public void MarkDriveOpenedAsDone()
        {
            // Returns early once the tutorial is disabled, so after an opt-out DriveOpened stays
            // as it was instead of turning true.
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
            FileShared = true;
        }

        public void Reset()
        {
        }

        public string Id => SettingsId;

        public bool Encrypted => false;
    }

    public class UnknownKeyFileFormatException : KeyServerException
    {
        /// <summary>
        /// The message comes from the localized string resources, not from a value passed in when
        /// the exception is created.
        /// </summary>
        public override string Message => Rentevia.Assets.Strings.SecStrings.MSG_UnknownKeyFileFormat;
    }

    public class UserChangedContext
    {
        public UserChangedContext(bool invalidated, bool unlinked, bool passwordExpiredHandled = false, bool switched = false, bool deviceCodeChanged = false)
        {
            Invalidated = invalidated;
            Unlinked = unlinked;
            PasswordExpiredHandled = passwordExpiredHandled;
            Switched = switched;
            DeviceCodeChanged = deviceCodeChanged;
        }

        public bool Invalidated { get; }

        public bool Unlinked { get; }

        /// <summary>
        /// Unlike the three get-only flags, this one and Switched can still be changed after
        /// construction.
        /// </summary>
        public bool PasswordExpiredHandled { get; set; }

        public bool Switched { get; set; }

        public bool DeviceCodeChanged { get; }
    }
}
