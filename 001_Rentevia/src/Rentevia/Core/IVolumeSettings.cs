/*
 * Volume settings serialized with a Newtonsoft name on each property. Several features come in
 * pairs: a JsonIgnore'd get-only Can flag beside a stored enable flag, for the recycle bin,
 * mounting for all users, the mount manager and Windows Search.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface IVolumeSettings : ISettings, INotifyPropertyChanged
    {
        [JsonIgnore]
        bool CanEnableRecycleBin { get; }
        [JsonProperty("EnableRecycleBin")]
        bool EnableRecycleBin { get; set; }

        /// <summary>
        /// The JsonProperty strings are the stored keys, so changing one stops existing values from
        /// loading under the new key.
        /// </summary>
        [JsonProperty("label")]
        string Label { get; set; }

        [JsonProperty("introductionCopied")]
        bool IntroductionCopied { get; set; }

        //other settings
        [JsonProperty("dontConfirmPlaintextOperation")]
        bool DontConfirmPlaintextOperation { get; set; }

        [JsonProperty("revertModificationDateOnPermissionChange")]
        bool RevertModificationDateOnPermissionChange { get; set; }

        [JsonProperty("didVerifyFileFormatForHighPerformanceMode")]
        bool DidVerifyFileFormatForHighPerformanceMode { get; set; }

        /// <summary>
        /// JsonIgnore keeps Newtonsoft from writing or reading this flag, unlike
        /// DidVerifyFileFormatForHighPerformanceMode above, which is stored.
        /// </summary>
        [JsonIgnore]
        bool IsHighPerformanceModeEnabled { get; set; }

        [JsonProperty("driveLetter")]
        string DriveLetter { get; set; }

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

        [JsonIgnore]
        bool CanMountForAllUsers { get; }
        [JsonProperty("mountForAll")]
        bool MountForAllUsersEnabled { get; set; }

        [JsonIgnore]
        bool CanMountInMountManager { get; }
        [JsonProperty("mountInMountmanager")]
        bool MountInMountManagerEnabled { get; set; }

        [JsonIgnore]
        bool CanEnableWindowsSearch { get; }
        [JsonProperty("enableWindowsSearch")]
        bool EnableWindowsSearch { get; set; }
    }
}
