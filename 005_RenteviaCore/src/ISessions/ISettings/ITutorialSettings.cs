/*
 * Observable tutorial progress: one flag per step (drive opened, file encrypted, decrypted, added,
 * shared), a matching MarkXAsDone method for each, an opt-out flag and a read-only Disabled.
 */
using System.ComponentModel;

namespace Rentevia.Core.ISessions.ISettings
{
    public interface ITutorialSettings : INotifyPropertyChanged
    {
        bool DoNotShowTutorialAgain { get; set; }

        bool DriveOpened { get; set; }

        bool FileEncrypted { get; set; }

        bool FileDecrypted { get; set; }

        bool EncryptedFileAdded { get; set; }

        bool FileShared { get; set; }

        void MarkDriveOpenedAsDone();

        void MarkFileEncryptedAsDone();

        void MarkFileDecryptedAsDone();

        void MarkEncryptedFileAddedAsDone();

        void MarkFileSharedAsDone();

        bool Disabled { get; }
    }
}
