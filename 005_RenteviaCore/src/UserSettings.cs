/*
 * Holds the current user's settings as an observable, JSON-serialized settings object: user id,
 * email, a passphrase key string and a filename-encryption switch. Each setter goes through Set so
 * observers hear of changes. The three resets nest: ResetSession drops only the passphrase key,
 * ResetUser also clears the identity, and Reset also turns filename encryption off. Id is the
 * constant "User", and Encrypted always reports true for these settings.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public class UserSettings : SecObservableObject, IUserSettings
    {
        #region Private fields

        private string _UserId;
        private string _UserEmail;
        private bool _FilenameEncryptionEnabled;
        private string _PassphraseKeyString;

        #endregion Private fields

        #region IUserSettings Members

        /// <summary>
        /// These JsonProperty names are the serialized keys; renaming them changes the stored
        /// format, so data saved earlier would no longer map onto the properties.
        /// </summary>
        [JsonProperty("user")]
        public string UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                Set(() => UserId, ref _UserId, value);
            }
        }

        [JsonProperty("email")]
        public string UserEmail
        {
            get
            {
                return _UserEmail;
            }
            set
            {
                Set(() => UserEmail, ref _UserEmail, value);
            }
        }

        [JsonProperty("passphrase")]
        public string PassphraseKeyString
        {
            get
            {
                return _PassphraseKeyString;
            }
            set
            {
                Set(() => PassphraseKeyString, ref _PassphraseKeyString, value);
            }
        }

        [JsonProperty("filenameEncryptionEnabled")]
        public bool FilenameEncryptionEnabled
        {
            get
            {
                return _FilenameEncryptionEnabled;
            }
            set
            {
                Set(() => FilenameEncryptionEnabled, ref _FilenameEncryptionEnabled, value);
            }
        }

        #endregion IUserSettings Members

        #region IResettable Members

        public void ResetSession()
        {
            // Only the passphrase key is dropped; the identity and the filename setting outlast a
            // session reset.
            PassphraseKeyString = null;
        }

        public void ResetUser()
        {
            this.ResetSession();
            UserEmail = null;
            UserId = null;
        }

        /// <summary>
        /// Resets user settings to default values
        /// </summary>
        public void Reset()
        {
            this.ResetUser();
            // Reset is the only one of the three that touches the filename setting.
            this.FilenameEncryptionEnabled = false;
        }

        #endregion IResettable Members

        #region ISettings Members

        /// <summary>
        /// Constant name, the same for every instance.
        /// </summary>
        public string Id
        {
            get
            {
                return "User";
            }
        }

        public bool Encrypted
        {
            get
            {
                return true;
            }
        }

        #endregion ISettings Members
    }
}
