/*
 * Tutorial progress flags stored under short JSON names, with a read-only Disabled flag and one
 * mark-done method per step.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface ITutorialSettings : ISettings, INotifyPropertyChanged
    {
        /// <summary>
        /// The JsonProperty strings set the stored keys, so a property can be renamed freely, but
        /// changing a string stops stored values from loading.
        /// </summary>
        [JsonProperty("doNotShowAgain")]
        bool DoNotShowTutorialAgain { get; set; }
        [JsonProperty("driveOpened")]
        bool DriveOpened { get; set; }
        [JsonProperty("fileEncrypted")]
        bool FileEncrypted { get; set; }
        [JsonProperty("encryptedFileAdded")]
        bool EncryptedFileAdded { get; set; }
        [JsonProperty("fileShared")]
        bool FileShared { get; set; }

        bool Disabled { get; }

        void MarkDriveOpenedAsDone();
        void MarkFileEncryptedAsDone();
        void MarkEncryptedFileAddedAsDone();
        void MarkFileSharedAsDone();
    }
}
