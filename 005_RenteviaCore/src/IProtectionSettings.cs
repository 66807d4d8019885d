/*
 * Holds app protection settings: passcode, passphrase with its salt and KDF iteration count,
 * protection time and delay, last method used, attempt counters and flags for passphrase, passcode
 * and fingerprint protection.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using System;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface IProtectionSettings : ISettings, IResettable, IPartialResettable, INotifyPropertyChanged
    {
        [Fenvivia.Common.Logging.Sensitive]string Passcode { get; set; }
        [Fenvivia.Common.Logging.Sensitive]string Passphrase { get; }
        [Fenvivia.Common.Logging.Sensitive]string PassphraseSalt { get; }
        int PassphraseKdfIterations { get; }

        /// <summary>
        /// Passphrase, PassphraseSalt and PassphraseKdfIterations have only getters, so through
        /// this interface they change together here, never one at a time.
        /// </summary>
        void SetPassphrase(string passphrase, string salt, int kdfIterations);
        DateTime ProtectionTime { get; set; }
        ProtectionService.Delay ProtectionDelay { get; set; }
        ProtectionService.Method LastProtectionMethod { get; set; }
        int MaxAttempts { get; set; }
        int FailedAttempts { get; set; }
        bool IsPassphraseProtectionEnabled { get; set; }
        bool IsPasscodeProtectionEnabled { get; set; }
        bool IsFingerprintProtectionEnabled { get; set; }
    }
}
