/*
 * Observable analytics settings, split between a local user switch and server-supplied values.
 * UserEnabled is kept out of JSON and mirrored to the registry, while BulkSize, MaxItemCount and
 * AnalyticsServerEnabled are serialized and replaced by UpdateServerSettings. Construction and
 * Reset reload the user switch from the registry and restore the size defaults.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public class AnalyticsSettings : SecObservableObject, IAnalyticsSettings, ISettings
    {
        private int _bulkSize;
        private int _maxItemCount;
        private bool _analyticsEnabled;
        private bool _userEnabled;

        public AnalyticsSettings()
        {
            ResetToDefaults();
        }

        [JsonIgnore]
        public bool UserEnabled
        {
            get => _userEnabled;
            set
            {
                // Returning early on an unchanged value means the registry is written only on a
                // real change, and before Set raises its notification.
                if (_userEnabled == value) return;

                RegistryUtils.Analytics.Enabled = value;
                Set(() => UserEnabled, ref _userEnabled, value);
            }
        }

        private void ResetToDefaults()
        {
            // Assigns the field directly, so loading from the registry raises no notification and
            // does not write the value back.
            _userEnabled = RegistryUtils.Analytics.Enabled;
            BulkSize = 25;
            MaxItemCount = 4000;
        }

        [JsonProperty("bulkSize")]
        public int BulkSize
        {
            get => _bulkSize;
            set => Set(() => BulkSize, ref _bulkSize, value);
        }

        [JsonProperty("maxItemCount")]
        public int MaxItemCount
        {
            get => _maxItemCount;
            set => Set(() => MaxItemCount, ref _maxItemCount, value);
        }

        [JsonProperty("analyticsEnabled")]
        public bool AnalyticsServerEnabled
        {
            get => _analyticsEnabled;
            set => Set(() => AnalyticsServerEnabled, ref _analyticsEnabled, value);
        }

        public void UpdateServerSettings(IBaseAnalyticsSettings settings)
        {
            // A null argument takes a fresh instance's values: bulk size 25, item count 4000 and
            // server analytics false, since that field is never set in the constructor.
            if (settings == null)
            {
                // revert to defaults
                settings = new AnalyticsSettings();
            }

            BulkSize = settings.BulkSize;
            MaxItemCount = settings.MaxItemCount;
            AnalyticsServerEnabled = settings.AnalyticsServerEnabled;
        }

        #region Settings

        public void Reset()
        {
            ResetToDefaults();
        }

        public string Id => "e2de193cccf142d1ae1bc13fc0b77dcc";

        public bool Encrypted => false;

        #endregion
    }
}
