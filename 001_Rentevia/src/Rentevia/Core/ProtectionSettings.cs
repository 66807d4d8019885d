/*
 * Holds the app-lock settings that are saved as JSON: which unlock methods are on, the passcode,
 * the passphrase with its salt and KDF iteration count, the lock delay and time, the last method
 * used, and the attempt counters. Most setters go through the base class Set helper. The three
 * passphrase fields have private setters and change only together through SetPassphrase, which
 * then calls RaisePropertyChanged for each. IsSSO is never saved. While it is set, it hides the
 * saved passphrase flag. Reset, ResetSession and ResetUser clear progressively smaller groups of
 * fields.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public class ProtectionSettings : SecObservableObject, IProtectionSettings
    {
        private string passcode;
        private DateTime protectionTime;
        private ProtectionService.Delay protectionDelay;
        private ProtectionService.Method protectionMethod;
        private int maxAttempts;
        private int failedAttempts;
        private bool isPassphraseProtectionEnabled;
        private bool isPasscodeProtectionEnabled;
        private bool isFingerprintProtectionEnabled;
        private string passphrase;
        private string passphraseSalt;
        private int passphraseKdfIterations;
        /// <summary>
        /// Marked JsonIgnore further down, so it exists only in memory and starts false after every
        /// load.
        /// </summary>
        private bool isSSO;

        public ProtectionSettings()
        {
            // Json.NET runs this constructor before applying stored values, so any property
            // missing from the stored JSON keeps its Reset default.
            Reset();
        }

        [JsonProperty("failedAttempts")]
        public int FailedAttempts { get { return failedAttempts; } set { Set(() => FailedAttempts, ref failedAttempts, value); } }

        [JsonProperty("passphraseProtectionEnabled")]
        public bool IsPassphraseProtectionEnabled { get { return !IsSSO && isPassphraseProtectionEnabled; } set { Set(() => IsPassphraseProtectionEnabled, ref isPassphraseProtectionEnabled, value); } }

        [JsonProperty("passcodeProtectionEnabled")]
        public bool IsPasscodeProtectionEnabled { get { return isPasscodeProtectionEnabled; } set { Set(() => IsPasscodeProtectionEnabled, ref isPasscodeProtectionEnabled, value); } }

        [JsonProperty("fingerprintProtectionEnabled")]
        public bool IsFingerprintProtectionEnabled { get { return isFingerprintProtectionEnabled; } set { Set(() => IsFingerprintProtectionEnabled, ref isFingerprintProtectionEnabled, value); } }

        [JsonProperty("lastProtectionMethod")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ProtectionService.Method LastProtectionMethod { get { return protectionMethod; } set { Set(() => LastProtectionMethod, ref protectionMethod, value); } }

        [JsonProperty("maxAttempts")]
        public int MaxAttempts { get { return maxAttempts; } set { Set(() => MaxAttempts, ref maxAttempts, value); } }

        [JsonProperty("passcode")]
        public string Passcode { get { return passcode; } set { Set(() => Passcode, ref passcode, value); } }

        /// <summary>
        /// Private setters that skip Set, so assigning these raises nothing by itself. Json.NET can
        /// still fill them because they carry JsonProperty.
        /// </summary>
        [JsonProperty("passphrase")]
        public string Passphrase { get { return passphrase; } private set { passphrase = value; } }

        [JsonProperty("passphraseSalt")]
        public string PassphraseSalt { get { return passphraseSalt; } private set { passphraseSalt = value; } }

        [JsonProperty("passphraseKdfIterations")]
        public int PassphraseKdfIterations { get { return passphraseKdfIterations; } private set { passphraseKdfIterations = value; } }

        /// <summary>
        /// Assigns all three fields before raising any notice, so a listener never sees a new
        /// passphrase paired with an old salt or iteration count.
        /// </summary>
        public void SetPassphrase(string passphrase, string salt, int kdfIterations)
        {
            Passphrase = passphrase;
            PassphraseSalt = salt;
            PassphraseKdfIterations = kdfIterations;

            RaisePropertyChanged(nameof(Passphrase));
            RaisePropertyChanged(nameof(PassphraseSalt));
            RaisePropertyChanged(nameof(PassphraseKdfIterations));
        }

        [JsonProperty("protectionTime")]
        public DateTime ProtectionTime { get { return protectionTime; } set { Set(() => ProtectionTime, ref protectionTime, value); } }

        [JsonProperty("protectionDelay")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ProtectionService.Delay ProtectionDelay { get { return protectionDelay; } set { Set(() => ProtectionDelay, ref protectionDelay, value); } }

        /// <summary>
        /// Plain setter with no change notice, unlike the persisted flags.
        /// </summary>
        [JsonIgnore]
        public bool IsSSO { get { return isSSO; } set { isSSO = value; } }

        public void Reset()
        {
            IsPassphraseProtectionEnabled = false;
            IsPasscodeProtectionEnabled = false;
            IsFingerprintProtectionEnabled = false;
            IsSSO = false;
            Passcode = null;
            // These three go through the private setters, so Reset raises no change notice for
            // them, unlike SetPassphrase.
            Passphrase = null;
            PassphraseSalt = null;
            PassphraseKdfIterations = ProtectionService.DEFAULT_PASSPHRASE_KDF_ITERATIONS;
            // Local time, not UTC.
            ProtectionTime = DateTime.Now;
            ProtectionDelay = ProtectionService.Delay.TwoSeconds;
            LastProtectionMethod = ProtectionService.Method.None;
            // With FailedAttempts at 0, ProtectionContext reports a lockout after the fifth
            // failure, because it compares FailedAttempts >= MaxAttempts.
            MaxAttempts = 5;
            FailedAttempts = 0;
        }

        /// <summary>
        /// Clears only the passphrase material and SSO. The passcode, the fingerprint flag, the
        /// delay and the counters survive.
        /// </summary>
        public void ResetSession()
        {
            Passphrase = null;
            PassphraseSalt = null;
            PassphraseKdfIterations = ProtectionService.DEFAULT_PASSPHRASE_KDF_ITERATIONS;
            IsPassphraseProtectionEnabled = false;
            IsSSO = false;
        }

        /// <summary>
        /// Does what ResetSession does and also zeroes the failure counter. MaxAttempts and the
        /// passcode are kept.
        /// </summary>
        public void ResetUser()
        {
            ResetSession();
            FailedAttempts = 0;
        }

        /// <summary>
        /// Constant values exposed through the settings interface. Encrypted always returns true.
        /// </summary>
        public string Id => "protectionSettings";
        public bool Encrypted => true;
    }
}
