/*
 * Analytics settings whose user opt-in flag is stored in the current user's registry as the string
 * "On" or "Off". The constructor that takes settings reads the flag from the registry and copies
 * the other tuning values. Setting UserEnabled writes the new value back and raises a change
 * notification. Registry errors are logged and swallowed.
 */
using System;
using System.Linq.Expressions;
using Rentevia.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop
{
    public class AnalyticsSettingsImpl : AnalyticsSettings
    {
        private bool _userEnabled;

        public const string RenteViaBaseKeyPath = "SOFTWARE\\Sample Vendor\\Rentevia";
        public const string AnalyticsEnabledValueName = "AnalyticsEnabled";
        
        /// <summary>
        /// This constructor does not read the registry, so UserEnabled starts as false.
        /// </summary>
        public AnalyticsSettingsImpl() {}

        public AnalyticsSettingsImpl(IBaseAnalyticsSettings settings)
        {
            // The registry is read before the null check, so the stored opt-in is picked up even
            // when there are no settings to copy.
            _userEnabled = GetValue();

            if (settings == null)
            {
                return;
            }

            // copy all values except for default devices (or we'll have a mess)
            BulkSize = settings.BulkSize;
            MaxItemCount = settings.MaxItemCount;
            AnalyticsServerEnabled = settings.AnalyticsServerEnabled;
        }

        [JsonIgnore]
        public override bool UserEnabled
        {
            get { return _userEnabled; }
            set
            {
                // When the value is unchanged, the registry write and the PropertyChanged
                // notification are both skipped.
                if (_userEnabled == value)
                {
                    return;
                }
                _userEnabled = value;

                // The in-memory value is already updated, so a failed registry write still leaves
                // UserEnabled changed for this run.
                WriteValue(value);

                RaisePropertyChanged(() => UserEnabled);
            }
        }

        private static bool GetValue()
        {
            try
            {
                // OpenSubKey returns null when the key does not exist, and the null-conditional
                // then gives null, so the result is false.
                using (var key = Registry.CurrentUser.OpenSubKey(RenteViaBaseKeyPath))
                {
                    var valueName = key?.GetValue(AnalyticsEnabledValueName) as string;

                    // Only the exact, case-sensitive string "On" counts as enabled. "on", "Off", a
                    // missing value and a value that is not a string all give false.
                    return valueName != null && string.Equals(valueName, "On");
                }
            }
            catch (Exception exception)
            {
                Log.Analytics.Error("Failed to get registry analytic settings value");
                Log.Analytics.Error(exception);
            }

            return false;
        }

        private static void WriteValue(bool value)
        {
            try
            {
                // CreateSubKey opens the key or creates it if needed, so the first write works
                // even when the key does not exist yet.
                using (var key = Registry.CurrentUser.CreateSubKey(RenteViaBaseKeyPath))
                {
                    key.SetValue(AnalyticsEnabledValueName, value ? "On" : "Off");
                }
            }
            catch (Exception exception)
            {
                Log.Analytics.Error("Failed to set registry analytic settings value");
                Log.Analytics.Error(exception);
            }
        }
    }
}
