/*
 * Observable application settings: user identity, culture, update and startup flags, usage data
 * consent, and a stored passphrase key.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography;

namespace Rentevia.Core.ISessions.ISettings
{
    public interface IApplicationSettings : INotifyPropertyChanged
    {
        String UserId { get; set; }

        String UserEmail { get; set; }

        Boolean AdvancedSettingsVisible { get; set; }

        CultureInfo Culture { get; set; }

        bool CheckForUpdates { get; set; }

        bool StartWithWindows { get; set; }

        /// <summary>
        /// The passphrase key is set as an IAesKey, read back through an IEncryptionService and
        /// cleared with UnsetPassphraseKey, while StorePassword is read-only.
        /// </summary>
        void SetPassphraseKey(IAesKey aesKey);

        IAesKey GetPassphraseKey(IEncryptionService encryptionService);

        void UnsetPassphraseKey();

        bool StorePassword { get; }

        bool CollectUsageData { get; set; }
    }
}
