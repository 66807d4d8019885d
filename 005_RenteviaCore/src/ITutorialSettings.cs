/*
 * Stores tutorial progress as four step flags and a do-not-show-again flag, each serialized under
 * the key in its JsonProperty attribute, with one Mark method per step.
 */
using Rentevia.Core.Settings.BackingStore;
using Newtonsoft.Json;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using System.ComponentModel;
using System.Reactive.Disposables;

namespace Rentevia.Core
{
    public interface ITutorialSettings : ISettings, IResettable, INotifyPropertyChanged
    {
        /// <summary>
        /// The JSON key is fixed by the attribute, so renaming the property keeps saved values,
        /// while changing the attribute string would stop old values from loading.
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
