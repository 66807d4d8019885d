/*
 * App-protection settings: a passcode, a passphrase with its salt and KDF iterations, timing and
 * delay, attempt counters, and switches for each protection method.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;
using System;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface IProtectionSettings : ISettings, IPartialResettable, INotifyPropertyChanged
    {
        [Sensitive]
        string Passcode { get; set; }
        /// <summary>
        /// Passphrase, salt and iteration count are read-only here and can change only together
        /// through SetPassphrase, so this contract cannot set one without the others.
        /// </summary>
        [Sensitive]
        string Passphrase { get; }
        [Sensitive]
        string PassphraseSalt { get; }
        int PassphraseKdfIterations { get; }
        void SetPassphrase(string passphrase, string salt, int kdfIterations);
        DateTime ProtectionTime { get; set; }
        ProtectionService.Delay ProtectionDelay { get; set; }
        ProtectionService.Method LastProtectionMethod { get; set; }
        /// <summary>
        /// MaxAttempts and FailedAttempts are both plain settable ints, and the contract enforces
        /// no relation between them.
        /// </summary>
        int MaxAttempts { get; set; }
        int FailedAttempts { get; set; }
        bool IsPassphraseProtectionEnabled { get; set; }
        bool IsPasscodeProtectionEnabled { get; set; }
        bool IsFingerprintProtectionEnabled { get; set; }
        bool IsSSO { get; set; }
    }
}
