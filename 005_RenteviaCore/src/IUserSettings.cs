/*
 * Keeps the signed-in user's id and email, a passphrase key string marked Sensitive, and whether
 * filename encryption is enabled, with settings, reset and change notification contracts.
 */
using Rentevia.Core.Settings.BackingStore;
using Rentevia.Core.Storage;
using Newtonsoft.Json;
using System.ComponentModel;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public interface IUserSettings : ISettings, IResettable, IPartialResettable, INotifyPropertyChanged
    {
        string UserId { get; set; }
        string UserEmail { get; set; }
        [Fenvivia.Common.Logging.Sensitive]string PassphraseKeyString { get; set; }
        bool FilenameEncryptionEnabled { get; set; }
    }
}
