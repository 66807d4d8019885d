/*
 * Observable volume settings: drive letter, encryption algorithm, block size, label, and flags for
 * dot-file hiding, filename encryption, mount options, long paths, recycle bin, copied
 * introduction and plaintext operation confirmation.
 */
using System;
using Rentevia.Common.Types;
using System.ComponentModel;

namespace Rentevia.Core.ISessions.ISettings
{
    public interface IVolumeSettings : INotifyPropertyChanged
    {
        String DriveLetter { get; set; }
        EncryptionAlgorithm EncryptionAlgorithm { get; set; }
        Boolean HideDotFilesAndFolders { get; set; }
        Int32 BlockSize { get; set; }
        Boolean FileNameEncryptionEnabled { get; set; }
        Boolean MountAsFixedEnabled { get; set; }
        Boolean MountForAllUsersEnabled { get; set; }
        Boolean LongPathsEnabled { get; set; }
        Boolean MountInMountManagerEnabeld { get; set; }

        bool EnableRecycleBin { get; set; }

        string Label { get; set; }

        bool IntroductionCopied { get; set; }

        bool DontConfirmPlaintextOperation { get; set; }
    }
}
