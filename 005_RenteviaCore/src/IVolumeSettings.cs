/*
 * Holds per-volume options: recycle bin, label, drive letter, default encryption algorithm, block
 * size, hiding rules, mount flags for fixed, all-user, long-path and mount manager mounting, plus
 * confirmation and high-performance-mode flags. Most members map to fixed JSON keys through
 * JsonProperty, so the stored names, not the C# names, must stay stable when renaming.
 */
using Rentevia.Core.Storage;
using Newtonsoft.Json;
using System.ComponentModel;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public interface IVolumeSettings : ISettings, IResettable, INotifyPropertyChanged
    {
        bool EnableRecycleBin { get; set; }

        [JsonProperty("label")]
        string Label { get; set; }

        [JsonProperty("introductionCopied")]
        bool IntroductionCopied { get; set; }

        [JsonProperty("dontConfirmPlaintextOperation")]
        bool DontConfirmPlaintextOperation { get; set; }

        [JsonProperty("revertModificationDateOnPermissionChange")]
        bool RevertModificationDateOnPermissionChange { get; set; }

        [JsonProperty("didVerifyFileFormatForHighPerformanceMode")]
        bool DidVerifyFileFormatForHighPerformanceMode { get; set; }

        /// <summary>
        /// JsonIgnore keeps this flag out of the saved JSON, unlike
        /// DidVerifyFileFormatForHighPerformanceMode, which is stored.
        /// </summary>
        [JsonIgnore]
        bool IsHighPerformanceModeEnabled { get; set; }

        [JsonProperty("driveLetter")]
        string DriveLetter { get; set; }

        /// <summary>
        /// Stored as defaultEncryptionAlgorithm, a key that differs from the property name.
        /// </summary>
        [JsonProperty("defaultEncryptionAlgorithm")]
        EncryptionAlgorithm EncryptionAlgorithm { get; set; }

        [JsonProperty("hideDots")]
        bool HideDotFilesAndFolders { get; set; }

        [JsonProperty("hideUndecryptableFilenames")]
        bool HideFilesAndFoldersWithUndecryptableNames { get; set; }

        [JsonProperty("blockSize")]
        int BlockSize { get; set; }

        [JsonProperty("mountAsFixed")]
        bool MountAsFixedEnabled { get; set; }

        [JsonProperty("mountForAll")]
        bool MountForAllUsersEnabled { get; set; }

        [JsonProperty("longPaths")]
        bool LongPathsEnabled { get; set; }

        [JsonProperty("mountInMountmanager")]
        bool MountInMountManagerEnabled { get; set; }        
    }
}
