/*
 * Manages two per-user registry settings: a value under the Run key that starts the entry assembly
 * at logon, and per-drive Explorer icon keys under Software\Classes. The parameterless overloads
 * pass the fixed Keyname and the quoted entry-assembly path to the overloads that take both.
 * Toggling reads the stored value first and then either deletes it or writes it. The drive-icon
 * methods do nothing when EnvironmentUtils.BelowSeven is true, and they swallow every exception.
 */
using System;
using System.Linq;
using Rentevia.Common.Extensions;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Reflection;
using Rentevia.Resources;
using EnvironmentUtils = Fenvivia.Common.Helpers.EnvironmentUtils;

namespace Rentevia.Common
{
    public static class RegistryUtils
    {
        #region Constants and Fields

        private static readonly string Keyname = Internals.AutoStartKeyName;
        /// <summary>
        /// The path is wrapped in double quotes, and IsAutoStartEnabled compares strings exactly. A
        /// stored value only counts as enabled when it carries those quotes, for example
        /// "C:\App\app.exe" with the quotes included.
        /// </summary>
        private static readonly string AssemblyLocation = "\"" + Assembly.GetEntryAssembly().Location + "\"";

        #endregion

        public static void ToggleAutoStart()
        {
            if (IsAutoStartEnabled())
            {
                UnsetAutoStart();
            }
            else
            {
                SetAutoStart();
            }
        }

        public static void SetAutoStart()
        {
            SetAutoStart(Keyname, AssemblyLocation);
        }

        public static bool IsAutoStartEnabled()
        {
            return IsAutoStartEnabled(Keyname, AssemblyLocation);
        }

        public static void UnsetAutoStart()
        {
            UnsetAutoStart(Keyname);
        }

        public static void ToggleAutoStart(string keyName, string assemblyLocation)
        {
            // Unset is only reached after the value was found and matched, so DeleteValue in
            // UnsetAutoStart has a value to remove.
            if (IsAutoStartEnabled(keyName, assemblyLocation))
            {
                UnsetAutoStart(keyName);
            }
            else
            {
                SetAutoStart(keyName, assemblyLocation);
            }
        }

        public static void SetAutoStart(string keyName, string assemblyLocation)
        {
            // CreateSubKey opens the key writable and creates it if it is missing. Writing is not
            // possible through the read-only OpenSubKey used in IsAutoStartEnabled.
            var subKey = Registry
                .CurrentUser
                .CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            if (subKey == null)
            {
                throw new Exception(String.Format("Could not get registry entry for '{0}'.", keyName));
            }

            // This overwrites any existing value of the same name.
            subKey.SetValue(keyName, assemblyLocation);
        }

        public static bool IsAutoStartEnabled(string keyName, string assemblyLocation)
        {
            var subKey = Registry
                .CurrentUser
                .OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            if (subKey == null)
            {
                return false;
            }

            // A missing value yields null, which is reported as disabled.
            var value = (string)subKey.GetValue(keyName);
            if (value == null)
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive. A value that points at the same file
            // but differs in case or lacks the quotes counts as disabled, and a toggle then
            // overwrites it.
            return value == assemblyLocation;
        }

        public static void UnsetAutoStart(string keyName)
        {
            var subKey = Registry
                .CurrentUser
                .CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            if (subKey == null)
            {
                throw new Exception(String.Format("Could not get registry entry for '{0}'.", keyName));
            }

            // DeleteValue(string) throws when the value does not exist, so a direct call on an
            // unset entry fails.
            subKey.DeleteValue(keyName);
        }

        public static void SetDefaultDriveIcon(string driveletter, string path)
        {
            if (EnvironmentUtils.BelowSeven)
            {
                return;
            }

            try
            {
                // Only the first character of driveletter is used, so "E", "E:" and "E:\" all map
                // to key E. An empty string throws, and the catch below swallows it.
                var subKey = Registry.CurrentUser.CreateSubKey(String.Format(@"Software\Classes\Applications\Explorer.exe\Drives\{0}\DefaultIcon", driveletter.First()));
                // An empty value name sets the key's default value, which is read as the icon
                // path.
                subKey.SetValue(string.Empty, path);
            }
            catch (Exception)
            {
                // ignore
            }
        }

        public static void UnsetDefaultDriveIcon(string path)
        {
            if (EnvironmentUtils.BelowSeven)
            {
                return;
            }

            try
            {
                var configurationListToRemove = new List<string>();
                var classesListToRemove = new List<string>();
                // If the Drives key is missing, this is null and the next line throws, so the
                // catch turns the call into a no-op.
                var drivesSubKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\Applications\Explorer.exe\Drives");
                // Deletions are deferred and done through full paths from Registry.CurrentUser,
                // because drivesSubKey was opened read-only.
                foreach (var drivesSubKeyNames in drivesSubKey.GetSubKeyNames())
                {
                    var iconSubKey = drivesSubKey.OpenSubKey(String.Format(@"{0}\DefaultIcon", drivesSubKeyNames));
                    try
                    {
                        // Only DefaultIcon keys whose default value equals path exactly are
                        // queued.
                        if (iconSubKey != null && (string)iconSubKey.GetValue(string.Empty) == path)
                        {
                            configurationListToRemove.Add(drivesSubKeyNames);
                        }
                    }
                    finally
                    {
                        if (iconSubKey != null)
                        {
                            iconSubKey.Dispose();
                        }
                    }
                }

                foreach (var keyToRemove in configurationListToRemove)
                {
                    // With DefaultIcon gone, the drive key is checked below to see whether
                    // anything else remains under it.
                    Registry.CurrentUser.DeleteSubKey(String.Format(@"Software\Classes\Applications\Explorer.exe\Drives\{0}\DefaultIcon", keyToRemove));

                    var applicationsSubKey = Registry.CurrentUser.OpenSubKey(String.Format(@"Software\Classes\Applications\Explorer.exe\Drives\{0}", keyToRemove));
                    try
                    {
                        // Only subkeys are counted; values on the drive key itself do not keep it
                        // alive.
                        if (applicationsSubKey != null && !applicationsSubKey.GetSubKeyNames().Any())
                        {
                            classesListToRemove.Add(keyToRemove);
                        }
                    }
                    finally
                    {
                        if (applicationsSubKey != null)
                        {
                            applicationsSubKey.Dispose();
                        }
                    }
                }

                foreach (var keyToRemove in classesListToRemove)
                {
                    // Example: path matched drives E and F, and E also holds another subkey. Both
                    // DefaultIcon keys go, but only F's drive key is deleted. An exception here
                    // stops the remaining deletions silently.
                    Registry.CurrentUser.DeleteSubKey(String.Format(@"Software\Classes\Applications\Explorer.exe\Drives\{0}", keyToRemove));
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }
    }
}
