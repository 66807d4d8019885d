using System.Globalization;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    /// <summary>
    /// The program's own settings, stored unencrypted. StartWithWindows is not stored here: it is
    /// the program's entry in the Windows autostart list.
    /// </summary>
    public class ApplicationSettings : SecObservableObject, IApplicationSettings
    {
        private bool _advancedSettingsVisible;
        private bool _checkForUpdates;
        private bool _collectUsageData;
        private string _hardwareId;
        private int _sessionStarts;
        private string _currentVersion;
        private string _previousVersion;
        private bool _showInAppNews;
        private bool _autoDetectRemovableDrives;
        private bool _autoDetectNetworkDrives;
        private bool _bitdefenderIncompatibilityAcknowledged;
        private int _businessProviderUpgradeRequiredCount;
        private CultureInfo _culture;
        private string _customData;

        public ApplicationSettings()
        {
            Reset();
        }

        [JsonProperty("advancedSettings")]
        public bool AdvancedSettingsVisible { get => _advancedSettingsVisible; set => Set(() => AdvancedSettingsVisible, ref _advancedSettingsVisible, value); }

        [JsonProperty("updateCheck")]
        public bool CheckForUpdates { get => _checkForUpdates; set => Set(() => CheckForUpdates, ref _checkForUpdates, value); }

        [JsonIgnore]
        public bool StartWithWindows
        {
            get => EnvironmentUtils.IsAppInAutoStart(Defaults.AutoStartKeyName);
            set
            {
                if (value)
                {
                    EnvironmentUtils.SetAutoStart(Defaults.AutoStartKeyName);
                }
                else
                {
                    EnvironmentUtils.UnsetAutoStart(Defaults.AutoStartKeyName);
                }
                RaisePropertyChanged(nameof(StartWithWindows));
            }
        }

        [JsonProperty("collectUsageData")]
        public bool CollectUsageData { get => _collectUsageData; set => Set(() => CollectUsageData, ref _collectUsageData, value); }

        [JsonProperty("hardwareId")]
        public string HardwareId { get => _hardwareId; set => Set(() => HardwareId, ref _hardwareId, value); }

        [JsonProperty("sessionStarts")]
        public int SessionStarts { get => _sessionStarts; set => Set(() => SessionStarts, ref _sessionStarts, value); }

        [JsonProperty("currentVersion")]
        public string CurrentVersion { get => _currentVersion; set => Set(() => CurrentVersion, ref _currentVersion, value); }

        [JsonProperty("previousVersion")]
        public string PreviousVersion { get => _previousVersion; set => Set(() => PreviousVersion, ref _previousVersion, value); }

        [JsonProperty("showInAppNews")]
        public bool ShowInAppNews { get => _showInAppNews; set => Set(() => ShowInAppNews, ref _showInAppNews, value); }

        [JsonProperty("autoDetectRemovableDrives")]
        public bool AutoDetectRemovableDrives { get => _autoDetectRemovableDrives; set => Set(() => AutoDetectRemovableDrives, ref _autoDetectRemovableDrives, value); }

        [JsonProperty("autoDetectNetworkDrives")]
        public bool AutoDetectNetworkDrives { get => _autoDetectNetworkDrives; set => Set(() => AutoDetectNetworkDrives, ref _autoDetectNetworkDrives, value); }

        [JsonProperty("bitdefenderIncompatibilityAcknowledged")]
        public bool BitdefenderIncompatibilityAcknowledged { get => _bitdefenderIncompatibilityAcknowledged; set => Set(() => BitdefenderIncompatibilityAcknowledged, ref _bitdefenderIncompatibilityAcknowledged, value); }

        [JsonProperty("businessProviderUpgradeRequiredCount")]
        public int BusinessProviderUpgradeRequiredCount { get => _businessProviderUpgradeRequiredCount; set => Set(() => BusinessProviderUpgradeRequiredCount, ref _businessProviderUpgradeRequiredCount, value); }

        /// <summary>
        /// The language of the program; null follows the system's.
        /// </summary>
        [JsonProperty("culture")]
        public CultureInfo Culture { get => _culture ?? CultureInfo.CurrentUICulture; set => Set(() => Culture, ref _culture, value); }

        /// <summary>
        /// Data of the installer's customer, given to accounts created on this device.
        /// </summary>
        [JsonProperty("customData")]
        public string CustomData { get => _customData; set => Set(() => CustomData, ref _customData, value); }

        public void Reset()
        {
            AdvancedSettingsVisible = Defaults.AdvancedSettingsVisible;
            CheckForUpdates = Defaults.CheckForUpdates;
            CollectUsageData = Defaults.CollectUsageData;
            ShowInAppNews = Defaults.ShowInAppNews;
            AutoDetectRemovableDrives = Defaults.AutoDetectRemovableDrives;
            AutoDetectNetworkDrives = Defaults.AutoDetectNetworkDrives;
            BitdefenderIncompatibilityAcknowledged = false;
            BusinessProviderUpgradeRequiredCount = 0;
            Culture = null;
        }

        public string Id => "Settings_Application";

        public bool Encrypted => false;
    }
}
