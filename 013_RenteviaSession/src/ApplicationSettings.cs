using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Security.Cryptography;
using Rentevia.Common;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Session.Properties;
using Rentevia.Session.Settings;
using Newtonsoft.Json;
using Convert = System.Convert;

namespace Rentevia.Session
{
    /// <summary>
    /// User preferences stored as JSON. StartWithWindows is not serialized; it lives in the
    /// registry.
    /// </summary>
    public class ApplicationSettings : ObservablePersitanceObject<ApplicationSettings>, IApplicationSettings
    {
        #region Private Members

        bool _advancedSettingsVisible;
        CultureInfo _culture;
        bool _checkForUpdates;
        bool _startWithWindows;
        bool _storePassword;
        bool _collectUsageData;

        string _userId;
        string _userEmail;
        string _passphraseKeyString;

        #endregion

        #region Constructor

        public ApplicationSettings()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Holds the Base64 form of the key protected for the current Windows user, never the raw
        /// key bytes.
        /// </summary>
        [JsonProperty("passphrase")]
        public string PassphraseKeyString
        {
            get { return _passphraseKeyString; }

            set
            {
                Set(() => PassphraseKeyString, ref _passphraseKeyString, value);
            }
        }

        [JsonProperty("user")]
        public string UserId
        {
            get { return _userId; }
            set
            {
                Set(() => UserId, ref _userId, value);
            }
        }

        [JsonProperty("email")]
        public string UserEmail
        {
            get { return _userEmail; }
            set
            {
                Set(() => UserEmail, ref _userEmail, value);
            }
        }

        [JsonProperty("advancedSettings")]
        public bool AdvancedSettingsVisible
        {
            get { return _advancedSettingsVisible; }
            set
            {
                Set(() => AdvancedSettingsVisible, ref _advancedSettingsVisible, value);
            }
        }

        [JsonProperty("culture")]
        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                Set(() => Culture, ref _culture, value);
            }
        }

        [JsonProperty("updateCheck")]
        public bool CheckForUpdates
        {
            get { return _checkForUpdates; }
            set
            {
                Set(() => CheckForUpdates, ref _checkForUpdates, value);
            }
        }

        [JsonIgnore]
        public bool StartWithWindows
        {
            get
            {
                // The registry is read on every get, so the value reflects changes made outside
                // this object.
                return RegistryUtils.IsAutoStartEnabled();
            }
            set
            {
                // ToggleAutoStart flips the current state, so it is called only when the requested
                // value differs.
                if (value != RegistryUtils.IsAutoStartEnabled())
                    RegistryUtils.ToggleAutoStart();
                // Raised even when nothing changed, so bindings re-read the registry state.
                RaisePropertyChanged(() => StartWithWindows);
            }
        }

        [JsonProperty("storePassword")]
        public bool StorePassword
        {
            get { return _storePassword; }
            // Private so that StorePassword only changes together with the stored key, through
            // SetPassphraseKey or UnsetPassphraseKey.
            private set
            {
                Set(() => StorePassword, ref _storePassword, value);
            }
        }

        [JsonProperty("collectUsageData")]
        public bool CollectUsageData
        {
            get { return _collectUsageData; }
            set
            {
                Set(() => CollectUsageData, ref _collectUsageData, value);
            }
        }

        #endregion

        #region IApplicationSettings Members

        public void UnsetPassphraseKey()
        {
            PassphraseKeyString = null;
            StorePassword = false;
        }

        public void SetPassphraseKey(IAesKey passphraseKey)
        {
            // The CurrentUser scope means only the same Windows account can read the blob back.
            // Copying the settings to another user or machine makes it unreadable.
            var bytes = ProtectedData.Protect(passphraseKey.Bytes, null, DataProtectionScope.CurrentUser);
            PassphraseKeyString = Convert.ToBase64String(bytes);
            StorePassword = true;
        }

        /// <summary>
        /// Convert.FromBase64String throws on a null or malformed string. Unprotect throws
        /// CryptographicException for another user's blob. Check StorePassword before calling.
        /// </summary>
        public IAesKey GetPassphraseKey(IEncryptionService encryptionService)
        {
            var bytes = Convert.FromBase64String(PassphraseKeyString);
            var unprotectedBytes = ProtectedData.Unprotect(bytes, null, DataProtectionScope.CurrentUser);
            return encryptionService.GetAesKey(unprotectedBytes);
        }

        #endregion     
    }
}
