/*
 * Adds a boolean entry to a stored JSON settings file when that entry is absent. IsRequired loads
 * and parses the file into _settings, and Run reuses that dictionary, so IsRequired must run
 * first.
 */
using Fenvivia.Common.Serialization;
using Fenvivia.Common.Storage.Settings;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Desktop.Settings.Migration
{
    public class SettingsMigrationForEnableWindowsSearchOption : ISettingsMigration
    {
        private static readonly string[] _windowSearchShellExtensionRegKeys = new string[] { @"Software\Classes\CLSID\{8d072a3a-d1c6-4b68-86b7-dba99c0fc567}", @"Software\Classes\.bch\ShellEx", @"Software\Classes\.bdoc\ShellEx" };
        private Dictionary<string, object> _settings;

        public int ExecutionIndex => 3;

        public bool IsRequired()
        {
            if (!SettingsStorage.Stored(df.aof(1695650000)))
            {
                return false;
            }

            var settingsFile = SettingsStorage.Load(df.aof(1695650000), false);
            _settings = Fenvivia.Common.Serialization.JsonParser.Instance.ReadDictionary(settingsFile);

            // Required only when the file exists and lacks the entry, which also guarantees the
            // later Add cannot hit a duplicate key.
            return !_settings.ContainsKey(df.aof(1695634628));
        }

        public void Run()
        {
            // The flag is true only if all three registry key paths appear as keys of the settings
            // dictionary.
            var isEnabled = _windowSearchShellExtensionRegKeys.All(_settings.ContainsKey);
            _settings.Add(df.aof(1695634628), isEnabled);
            var data = JsonParser.Instance.WriteAsString(_settings, JsonParser.Options.Pretty);
            SettingsStorage.Save(df.aof(1695650000), data, false);
        }
    }
}
