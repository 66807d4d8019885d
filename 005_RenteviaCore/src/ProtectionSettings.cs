/*
 * Holds the protection preferences, secrets and counters that ProtectionService reads and updates,
 * serialized with Json.NET under the JsonProperty names. The property setters keep one invariant:
 * passcode or fingerprint protection can only be on together with passphrase protection, and
 * turning passphrase protection off turns the other two off. The passphrase hash, its salt and its
 * KDF iteration count have private setters and change together through SetPassphrase or the reset
 * methods. The constructor runs Reset, so a new instance holds defaults until deserialization or a
 * caller overwrites them.
 */
using Rentevia.Core.States.Protection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;
using System;

namespace Rentevia.Core
{
    /// <summary>
    /// Defines protection settings.
    /// </summary>
    public class ProtectionSettings : SecObservableObject, IProtectionSettings
    {
        private string _passcode;
        private DateTime _protectionTime;
        private ProtectionService.Delay _protectionDelay;
        private ProtectionService.Method _lastProtectionMethod;
        /// <summary>
        /// MaxAttempts defaults to 5 in Reset; ProtectionService raises FailedAttempts by one on
        /// each failed check and zeroes it on success.
        /// </summary>
        private int _maxAttempts;
        private int _failedAttempts;
        private bool _isPassphraseProtectionEnabled;
        private bool _isPasscodeProtectionEnabled;
        private bool _isFingerprintProtectionEnabled;

        /// <summary>
        /// DebuggerBrowsable(Never) hides these secret-bearing fields from debugger variable
        /// windows; it has no effect on serialization, which goes through the public properties.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _passphrase;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _passphraseSalt;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _passphraseKdfIterations;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProtectionSettings()
        {
            // Gives every field a defined default, with ProtectionTime set to the current time,
            // before anything else is assigned.
            Reset();
        }

        /// <summary>
        /// Storage for failed attempt count.
        /// </summary>
        [JsonProperty("failedAttempts")]
        public int FailedAttempts
        {
            get
            {
                var value = _failedAttempts;

                return value;
            }

            set
            {
                Set(() => FailedAttempts, ref _failedAttempts, value);
            }
        }

        /// <summary>
        /// Serialized settings for passphrase protection state.
        /// </summary>
        [JsonProperty("passphraseProtectionEnabled")]
        public bool IsPassphraseProtectionEnabled
        {
            get
            {
                var value = _isPassphraseProtectionEnabled;

                return value;
            }

            set
            {
                // Turning passphrase protection off first clears passcode and fingerprint
                // protection. Their setters only re-enable the passphrase on true, so the cascade
                // stops there. Turning it on leaves them unchanged.
                if (!value)
                {
                    IsPasscodeProtectionEnabled = false;
                    IsFingerprintProtectionEnabled = false;
                }

                // Stored after the dependent flags are cleared, so their change notifications come
                // before this one.
                Set(() => IsPassphraseProtectionEnabled, ref _isPassphraseProtectionEnabled, value);
            }
        }

        /// <summary>
        /// Serialized settings for numeric code protection state.
        /// </summary>
        [JsonProperty("passcodeProtectionEnabled")]
        public bool IsPasscodeProtectionEnabled
        {
            get
            {
                var value = _isPasscodeProtectionEnabled;

                return value;
            }

            set
            {
                Set(() => IsPasscodeProtectionEnabled, ref _isPasscodeProtectionEnabled, value);

                // The own flag is stored first, then passphrase protection is forced on. That
                // setter receives true and does not cascade back, so there is no recursion.
                // Setting false leaves passphrase protection as it was.
                if (value)
                {
                    IsPassphraseProtectionEnabled = true;
                }
            }
        }

        /// <summary>
        /// Serialized settings for fingerprint protection state.
        /// </summary>
        [JsonProperty("fingerprintProtectionEnabled")]
        public bool IsFingerprintProtectionEnabled
        {
            get
            {
                var value = _isFingerprintProtectionEnabled;

                return value;
            }

            set
            {
                Set(() => IsFingerprintProtectionEnabled, ref _isFingerprintProtectionEnabled, value);

                if (value)
                {
                    // Same rule as for the passcode: enabling fingerprint protection also enables
                    // passphrase protection.
                    IsPassphraseProtectionEnabled = true;
                }
            }
        }

        /// <summary>
        /// Serialized user last protection method.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("lastProtectionMethod")]
        public ProtectionService.Method LastProtectionMethod
        {
            // StringEnumConverter stores the method by name, for example "Passcode", not as its
            // number 2.
            get
            {
                var value = _lastProtectionMethod;

                return value;
            }

            set
            {
                Set(() => LastProtectionMethod, ref _lastProtectionMethod, value);
            }
        }

        /// <summary>
        /// Serialized user max attempts.
        /// </summary>
        [JsonProperty("maxAttempts")]
        public int MaxAttempts
        {
            get
            {
                var value = _maxAttempts;

                return value;
            }

            set
            {
                Set(() => MaxAttempts, ref _maxAttempts, value);
            }
        }

        /// <summary>
        /// Serialized settings for passcode.
        /// </summary>
        [JsonProperty("passcode")]
        public string Passcode
        {
            get
            {
                var value = _passcode;

                return value;
            }

            set
            {
                Set(() => Passcode, ref _passcode, value);
            }
        }

        /// <summary>
        /// Serialized settings for passphrase.
        /// </summary>
        [JsonProperty("passphrase")]
        public string Passphrase
        {
            get
            {
                return _passphrase;
            }

            // The setter is private and raises no change notification. Json.NET still uses it
            // because the property carries JsonProperty, and within this class it changes only
            // through SetPassphrase, Reset or ResetSession.
            private set
            {
                _passphrase = value;
            }
        }

        /// <summary>
        /// Salt passphrase.
        /// </summary>
        [JsonProperty("passphraseSalt")]
        public string PassphraseSalt
        {
            get
            {
                return _passphraseSalt;
            }

            private set
            {
                _passphraseSalt = value;
            }
        }

        /// <summary>
        /// Iterations passphrase.
        /// </summary>
        [JsonProperty("passphraseKdfIterations")]
        public int PassphraseKdfIterations
        {
            get
            {
                return _passphraseKdfIterations;
            }

            private set
            {
                _passphraseKdfIterations = value;
            }
        }

        /// <summary>
        /// Serialized settings for protection delay.
        /// </summary>
        [JsonProperty("protectionDelay")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ProtectionService.Delay ProtectionDelay
        {
            get
            {
                var value = _protectionDelay;

                return value;
            }

            set
            {
                // Stored by name through StringEnumConverter, for example "TwoSeconds" rather than
                // 2000.
                Set(() => ProtectionDelay, ref _protectionDelay, value);
            }
        }

        /// <summary>
        /// Setter function for passphrase.
        /// </summary>
        /// <param name="passphrase">New passphrase to store.</param>
        /// <param name="salt">Base64 encoded salt.</param>
        /// <param name="kdfIterations">Number of iterations which are used for PBKDF.</param>
        public void SetPassphrase(string passphrase, string salt, int kdfIterations)
        {
            // Hash, salt and iteration count are replaced together, so a hash is not paired with
            // another salt or count. The salt must be base64, since ProtectionService decodes it
            // with Convert.FromBase64String.
            Passphrase = passphrase;
            PassphraseSalt = salt;
            PassphraseKdfIterations = kdfIterations;

            // Notifications are raised only after all three values are set, so a listener cannot
            // read a new hash beside an old salt.
            RaisePropertyChanged(() => Passphrase);
            RaisePropertyChanged(() => PassphraseSalt);
            RaisePropertyChanged(() => PassphraseKdfIterations);
        }

        /// <summary>
        /// Serialized settings for protection time.
        /// </summary>
        [JsonProperty("protectionTime")]
        public DateTime ProtectionTime
        {
            get
            {
                var value = _protectionTime;

                return value;
            }

            set
            {
                // ProtectionService writes this on background, terminate and exit-background, and
                // compares the clock with it on resume and foreground.
                Set(() => ProtectionTime, ref _protectionTime, value);
            }
        }

        /// <summary>
        /// Reset function.
        /// </summary>
        public void Reset()
        {
            // Minimal state settings which every Rentevia user should have by default
            IsPassphraseProtectionEnabled = false;
            // The passphrase setter just above has already cleared these two flags, so these
            // assignments leave them false.
            IsPasscodeProtectionEnabled = false;
            IsFingerprintProtectionEnabled = false;
            Passcode = null;
            // Goes through the private setters, so unlike SetPassphrase no change notification is
            // raised for the hash, salt or iteration count.
            Passphrase = null;
            PassphraseSalt = null;
            PassphraseKdfIterations = ProtectionService.DEFAULT_PASSPHRASE_KDF_ITERATIONS;
            // Defaults to the current time, so any later instant compares as past it.
            ProtectionTime = DateTime.Now;
            ProtectionDelay = ProtectionService.Delay.TwoSeconds;
            LastProtectionMethod = ProtectionService.Method.None;
            MaxAttempts = 5;
            FailedAttempts = 0;
        }

        /// <summary>
        /// Resets current session settings.
        /// </summary>
        public void ResetSession()
        {
            // Drops only the passphrase material and its flag; the passcode, delay, last method
            // and attempt counters stay.
            Passphrase = null;
            PassphraseSalt = null;
            PassphraseKdfIterations = ProtectionService.DEFAULT_PASSPHRASE_KDF_ITERATIONS;
            // Through the setter this also turns passcode and fingerprint protection off, although
            // the stored passcode string is kept.
            IsPassphraseProtectionEnabled = false;
        }
        
        /// <summary>
        /// Resets current user settings.
        /// </summary>
        public void ResetUser()
        {
            ResetSession();

            // Adds a counter reset on top of the session reset; MaxAttempts stays as set.
            FailedAttempts = 0;
        }

        /// <summary>
        /// Id of protection settings
        /// </summary>
        public string Id => "protection-settings.sec";

        /// <summary>
        /// This settings file uses encryption
        /// </summary>
        public bool Encrypted => true;
    }
}
