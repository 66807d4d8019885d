/*
 * Holds the user's preferences as an observable object that Newtonsoft.Json reads and writes under
 * the JsonProperty names, and one instance serves both IApplicationSettings interfaces. The
 * constructor and Reset share Init, which assigns the defaults. Fields that Init does not touch
 * keep their values across Reset: email, counters, versions, custom data and the StorePassword
 * flag. The passphrase key is never kept in plain form. SetPassphraseKey protects its bytes with
 * Windows DPAPI and stores them as Base64, GetPassphraseKey reverses both steps and hands the
 * bytes to the encryption service, and UnsetPassphraseKey clears the stored form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Security.Cryptography;
using Rentevia.Common;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Session.Settings;
using Fenvivia.Common.Cryptography;
using Newtonsoft.Json;
using Convert = System.Convert;

namespace Rentevia.Session
{
    /// <summary>
    /// User preferences stored as JSON. StartWithWindows is not serialized; it lives in the
    /// registry. The program stores it through SettingsStorage as its application settings.
    /// </summary>
    public class ApplicationSettings : ObservablePersitanceObject<ApplicationSettings>, Core.ISessions.ISettings.IApplicationSettings, Core.IApplicationSettings
    {
        #region Private Members

        /// <summary>
        /// Backing fields for the JSON-mapped properties below, written through their setters' Set
        /// calls.
        /// </summary>
        bool _advancedSettingsVisible;
        CultureInfo _culture;
        bool _checkForUpdates;
        bool _startWithWindows;
        bool _storePassword;
        bool _collectUsageData;

        string _userId;
        string _userEmail;
        /// <summary>
        /// Base64 text of the DPAPI-protected key bytes, or null when no key is stored.
        /// </summary>
        string _passphraseKeyString;

        string _hardwareId;
        int _sessionStarts;
        string _currentVersion;
        string _previousVersion;
        bool _showInAppNews;
        bool _autoDetectRemovableDrives;
        bool _autoDetectNetworkDrives;
        bool _bitdefenderIncompatibilityAcknowledged;
        int _businessProviderUpgradeRequiredCount;
        string _customData;
        List<string> _customCertificateThumbprints;

        #endregion

        #region Constructor

        public ApplicationSettings()
        {
            // Every new instance starts from Init's defaults, so values missing from loaded JSON
            // keep these defaults.
            Init();
        }

        /// <summary>
        /// The defaults of a new installation; loading overwrites them with the stored values.
        /// </summary>
        void Init()
        {
            AdvancedSettingsVisible = Defaults.AdvancedSettingsVisible;
            CheckForUpdates = Defaults.CheckForUpdates;
            CollectUsageData = Defaults.CollectUsageData;
            ShowInAppNews = Defaults.ShowInAppNews;
            AutoDetectRemovableDrives = Defaults.AutoDetectRemovableDrives;
            AutoDetectNetworkDrives = Defaults.AutoDetectNetworkDrives;
            // The culture default is the calling thread's culture at construction or Reset time,
            // so it varies by machine and thread.
            Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A fresh empty list replaces any existing one, so Reset also drops all thumbprints.
            CustomCertificateThumbprints = new List<string>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Holds only the protected form; GetPassphraseKey turns it back into a usable key.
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
            // There is no backing field, so each read queries the registry and reflects changes
            // made outside this object.
            get
            {
                return RegistryUtils.IsAutoStartEnabled();
            }
            set
            {
                // ToggleAutoStart flips the current state, so it runs only when the requested
                // value differs; an unconditional call would switch auto-start off when asked to
                // keep it on.
                if (value != RegistryUtils.IsAutoStartEnabled())
                    RegistryUtils.ToggleAutoStart();
                // This setter bypasses Set, so the notification goes out on every assignment, even
                // when nothing changed.
                RaisePropertyChanged(() => StartWithWindows);
            }
        }

        [JsonProperty("storePassword")]
        public bool StorePassword
        {
            get { return _storePassword; }
            // The setter is private, so outside code changes this flag only through
            // SetPassphraseKey and UnsetPassphraseKey, which keep it in step with
            // PassphraseKeyString.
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

        [JsonProperty("hardwareId")]
        public string HardwareId
        {
            get { return _hardwareId; }
            set { Set(() => HardwareId, ref _hardwareId, value); }
        }

        [JsonProperty("sessionStarts")]
        public int SessionStarts
        {
            get { return _sessionStarts; }
            set { Set(() => SessionStarts, ref _sessionStarts, value); }
        }

        [JsonProperty("currentVersion")]
        public string CurrentVersion
        {
            get { return _currentVersion; }
            set { Set(() => CurrentVersion, ref _currentVersion, value); }
        }

        [JsonProperty("previousVersion")]
        public string PreviousVersion
        {
            get { return _previousVersion; }
            set { Set(() => PreviousVersion, ref _previousVersion, value); }
        }

        [JsonProperty("showInAppNews")]
        public bool ShowInAppNews
        {
            get { return _showInAppNews; }
            set { Set(() => ShowInAppNews, ref _showInAppNews, value); }
        }

        [JsonProperty("autoDetectRemovableDrives")]
        public bool AutoDetectRemovableDrives
        {
            get { return _autoDetectRemovableDrives; }
            set { Set(() => AutoDetectRemovableDrives, ref _autoDetectRemovableDrives, value); }
        }

        [JsonProperty("autoDetectNetworkDrives")]
        public bool AutoDetectNetworkDrives
        {
            get { return _autoDetectNetworkDrives; }
            set { Set(() => AutoDetectNetworkDrives, ref _autoDetectNetworkDrives, value); }
        }

        [JsonProperty("bitdefenderIncompatibilityAcknowledged")]
        public bool BitdefenderIncompatibilityAcknowledged
        {
            get { return _bitdefenderIncompatibilityAcknowledged; }
            set { Set(() => BitdefenderIncompatibilityAcknowledged, ref _bitdefenderIncompatibilityAcknowledged, value); }
        }

        [JsonProperty("businessProviderUpgradeRequiredCount")]
        public int BusinessProviderUpgradeRequiredCount
        {
            get { return _businessProviderUpgradeRequiredCount; }
            set { Set(() => BusinessProviderUpgradeRequiredCount, ref _businessProviderUpgradeRequiredCount, value); }
        }

        [JsonProperty("customData")]
        public string CustomData
        {
            get { return _customData; }
            set { Set(() => CustomData, ref _customData, value); }
        }

        /// <summary>
        /// Loading adds the stored thumbprints to the list the constructor made.
        /// </summary>
        [JsonProperty("customCertificateThumbprints")]
        public List<string> CustomCertificateThumbprints
        {
            get { return _customCertificateThumbprints; }
            set { Set(() => CustomCertificateThumbprints, ref _customCertificateThumbprints, value); }
        }

        #endregion

        #region ISettings Members

        public string Id
        {
            // Fixed identifier, the same for every instance.
            get { return "ApplicationSettings"; }
        }

        public bool Encrypted
        {
            // The settings as a whole are not encrypted; only the passphrase field carries its own
            // DPAPI protection.
            get { return false; }
        }

        /// <summary>
        /// Back to the defaults; the user, the stored passphrase and the hardware id stay.
        /// </summary>
        public void Reset()
        {
            Init();
        }

        #endregion

        #region IApplicationSettings Members

        public void UnsetPassphraseKey()
        {
            // Clearing the string and the flag together keeps StorePassword false whenever no key
            // is stored.
            PassphraseKeyString = null;
            StorePassword = false;
        }

        public void SetPassphraseKey(IAesKey passphraseKey)
        {
            // DPAPI with CurrentUser scope and no extra entropy, so only the same Windows user
            // account can unprotect this blob.
            var bytes = ProtectedData.Protect(passphraseKey.Bytes, null, DataProtectionScope.CurrentUser);
            // Base64 turns the binary blob into text for the JSON string property.
            PassphraseKeyString = Convert.ToBase64String(bytes);
            StorePassword = true;
        }

        public IAesKey GetPassphraseKey(IEncryptionService encryptionService)
        {
            // Expects a value stored by SetPassphraseKey: a null string makes FromBase64String
            // throw ArgumentNullException, and text that is not Base64 throws FormatException.
            var bytes = Convert.FromBase64String(PassphraseKeyString);
            // Unprotect throws CryptographicException when it runs under a different user account
            // than the one that protected the data.
            var unprotectedBytes = ProtectedData.Unprotect(bytes, null, DataProtectionScope.CurrentUser);
            return encryptionService.GetAesKey(unprotectedBytes);
        }

        #endregion     
    }
}
