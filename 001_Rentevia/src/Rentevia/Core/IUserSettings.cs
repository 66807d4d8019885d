/*
 * Stored per-user settings: id, email, a sensitive passphrase key string and the filename
 * encryption switch, with partial reset.
 */
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface IUserSettings : ISettings, IPartialResettable, INotifyPropertyChanged
    {
        string UserId { get; set; }
        string UserEmail { get; set; }
        [Sensitive]
        string PassphraseKeyString { get; set; }
        bool FilenameEncryptionEnabled { get; set; }

    }
}
