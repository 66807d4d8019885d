/*
 * Application-wide preferences, counters and identifiers, kept as settings that raise
 * property-change notifications.
 */
using Fenvivia.Common.Storage.Settings;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Rentevia.Core
{
    public interface IApplicationSettings : ISettings, INotifyPropertyChanged
    {
        bool AdvancedSettingsVisible { get; set; }
        bool CheckForUpdates { get; set; }
        bool StartWithWindows { get; set; }
        bool CollectUsageData { get; set; }
        string HardwareId { get; set; }
        int SessionStarts { get; set; }
        /// <summary>
        /// CurrentVersion and PreviousVersion are both free settable strings; the contract sets no
        /// format for them.
        /// </summary>
        string CurrentVersion { get; set; }
        string PreviousVersion { get; set; }
        bool ShowInAppNews { get; set; }
        bool AutoDetectRemovableDrives { get; set; }
        bool AutoDetectNetworkDrives { get; set; }
        bool BitdefenderIncompatibilityAcknowledged { get; set; }
        /// <summary>
        /// A count rather than a flag, so callers can compare it against a threshold.
        /// </summary>
        int BusinessProviderUpgradeRequiredCount { get; set; }
        CultureInfo Culture { get; set; }
        string CustomData { get; set; }
        /// <summary>
        /// Get-only, so callers change the list's contents in place rather than assigning a new
        /// list.
        /// </summary>
        List<string> CustomCertificateThumbprints { get; }
    }
}
