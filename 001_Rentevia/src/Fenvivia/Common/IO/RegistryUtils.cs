/*
 * Reads and writes per-user and machine-wide registry values for the app: drive icons, an Office
 * web service provider entry, a shell namespace entry toggled by ShowNavigationPaneIcon and
 * HideNavigationPaneIcon, settings paths, logging and analytics flags, and mapped network drive
 * data. Every access opens a base hive key through GetCurrentUserHiveKey or
 * GetLocalMachineHiveKey, which try the 64-bit view first and fall back to the 32-bit view. Most
 * public writers catch every exception and log a warning instead of throwing, while the
 * settings-path properties, Network and PersistentLogging members have no catch of their own.
 * ShowNavigationPaneIcon runs ProvisionRegistryKeyForNavigationPlane itself when the namespace key
 * is missing, so its later opens find the keys they need.
 */
using Rentevia.Assets.Strings;
using Microsoft.Win32;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Path = Fenvivia.Common.IO.Path;
using static Rentevia.Assets.Strings.SecStrings;
using static Fenvivia.Common.Logging.Log;

namespace Fenvivia.Common.IO
{
    public static class RegistryUtils
    {
        /// <summary>
        /// Relative path of the app's own key, resolved once at type initialization;
        /// ToggleEventLogLogging, the settings-path helpers and PersistentLogging all open it under
        /// a hive, and none of them creates it.
        /// </summary>
        private static readonly string RenteviaRegistryPath = ResourceKeyResolver.GetString(1695703770);

        /// <summary>
        /// Read once when the type is initialized and cached for ProgramFilesPath, so later
        /// registry changes are not seen; it is null when the key or value is missing.
        /// </summary>
        private static readonly string ProgramFilesPathValue = GetProgramFilesPathValue();

        /// <summary>
        /// Each call opens a new base key for the current user. An exception from the 64-bit open
        /// is swallowed and the 32-bit view is opened instead.
        /// </summary>
        private static RegistryKey GetCurrentUserHiveKey()
        {
            RegistryKey hiveKey = null;
            try
            {
                // for 64-bit
                hiveKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
            }
            catch (Exception) { }

            // for 32 / wow6432node
            return hiveKey ?? RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
        }

        /// <summary>
        /// Example: driveletter 'R' writes path as the default value of
        /// Applications\Rentevia.exe\Drives\R\DefaultIcon under the current user. Any failure is
        /// logged as a warning and not rethrown.
        /// </summary>
        public static void SetDefaultDriveIcon(char driveletter, string path)
        {
            try
            {
                // Writes the default (unnamed) value of Drives\<letter>\DefaultIcon. CreateSubKey creates any
                // missing part of the path and opens it writable.
                GetCurrentUserHiveKey().CreateSubKey($"Applications\\Rentevia.exe\\Drives\\{driveletter}\\DefaultIcon").SetValue(string.Empty, path);
            }
            catch (Exception e)
            {
                Settings.Warn("Failed setting default drive icon", e);
            }
        }

        /// <summary>
        /// Removes every drive DefaultIcon entry whose default value equals path with a
        /// case-sensitive comparison, then removes each drive key left with no subkeys. The work
        /// runs in passes: matches are collected first, then their DefaultIcon keys are deleted,
        /// then the emptied drive keys are collected and deleted.
        /// </summary>
        public static void UnsetDefaultDriveIcon(string path)
        {
            try
            {
                var subkeysToBeRemoved = new List<string>();
                var parentSubkeysWithSingleChild = new List<string>();
                var drivesKey = GetCurrentUserHiveKey().OpenSubKey(@"Applications\Rentevia.exe\Drives");
                foreach (var subkeyName in drivesKey.GetSubKeyNames())
                {
                    using (var localKey = drivesKey.OpenSubKey(subkeyName + @"\DefaultIcon"))
                    {
                        if (localKey != null)
                        {
                            // An absent default value reads as null and does not match a non-null
                            // path.
                            if ((string)localKey.GetValue(string.Empty) == path)
                            {
                                subkeysToBeRemoved.Add(subkeyName);
                            }
                        }
                    }	
                }
                foreach (var localKey in subkeysToBeRemoved)
                {
                    GetCurrentUserHiveKey().DeleteSubKey(@"Applications\Rentevia.exe\Drives\" + localKey + @"\DefaultIcon");
                    // DeleteSubKey throws if the key still has subkeys, so a drive key is queued
                    // for removal only when deleting DefaultIcon left it with none; its own values
                    // do not block deletion.
                    using (var localParentKey = GetCurrentUserHiveKey().OpenSubKey(@"Applications\Rentevia.exe\Drives\" + localKey))
                    {
                        if (localParentKey != null && !localParentKey.GetSubKeyNames().Any())
                        {
                            parentSubkeysWithSingleChild.Add(localKey);
                        }
                    }
                }
                foreach (var localKey in parentSubkeysWithSingleChild)
                {
                    GetCurrentUserHiveKey().DeleteSubKey(@"Applications\Rentevia.exe\Drives\" + localKey);
                }
            }
            catch (Exception e)
            {
                Settings.Warn("Failed removing default drive icons", null);
                Settings.Warn(e);
            }
        }

        /// <summary>
        /// Registers the app as an Office custom web service provider under
        /// WebServiceCache\2\CustomProviders, with path as IconUrl. If CustomProviders is absent,
        /// every provider value and the Profiles\WorkSite icon values are written; if it already
        /// exists, only IconUrl and Description are refreshed and any other values stay as they
        /// are.
        /// </summary>
        public static void CreateOrUpdateOfficeIntegration(string path)
        {
            var title = $"{SecStrings.LAB_Rentevia}";
            var description = $"{SecStrings.DESC_BcHelpsEncryptYourFiles}";
            var website = $"{Internals.Url_Website}";
            var iconUrl = path;
            var appUrl = $"{Internals.Url_RenteviaApp}";
            var iconUrlNormaldpi = $"{Internals.Url_ExternalImages}/ws-16x16.png";
            var iconUrlHighdpi = $"{Internals.Url_ExternalImages}/ws-32x32.png";
            var iconUrlHoverNormaldpi = $"{Internals.Url_ExternalImages}/ws-hover-16x16.png";
            var iconUrlHoverHighdpi = $"{Internals.Url_ExternalImages}/ws-hover-32x32.png";
            var additionalIconUrl = Internals.Url_ExternalImages + ResourceKeyResolver.GetString(1695703920);
            var propertiesUrl = $"{Internals.Url_ExternalImages}/ws-properties.html";

            try
            {
                // CreateSubKey opens the provider cache path writable and creates any missing part
                // of it.
                var localCurrentUserCUKey = GetCurrentUserHiveKey().CreateSubKey(@"Software\Microsoft\Office\Common\Internet\WebServiceCache\2");
                var customProvidersExists = localCurrentUserCUKey.GetSubKeyNames().Contains("CustomProviders");
                if (!customProvidersExists)
                {
                    var subkey = localCurrentUserCUKey.CreateSubKey(@"CustomProviders");
                    subkey.SetValue("ProviderName", title);
                    subkey.SetValue("Description", description);
                    subkey.SetValue("Website", website);
                    subkey.SetValue("IconUrl", iconUrl);
                    subkey.SetValue("AppUrl", appUrl);
                    subkey.SetValue("PropertiesUrl", propertiesUrl);
                    var localSubkey = subkey.CreateSubKey(@"Profiles\WorkSite");
                    localSubkey.SetValue("IconNormaldpi", iconUrlNormaldpi);
                    localSubkey.SetValue("IconHighdpi", iconUrlHighdpi);
                    localSubkey.SetValue("IconHoverNormaldpi", iconUrlHoverNormaldpi);
                    localSubkey.SetValue("IconHoverHighdpi", iconUrlHoverHighdpi);
                    localSubkey.SetValue(ResourceKeyResolver.GetString(1695710619), additionalIconUrl);
                    localSubkey.SetValue("PropertiesUrl", propertiesUrl);
                    // The logged tuple holds the values written to CustomProviders.
                    Log.Settings.Info("Successfully created Office integration", (title, description, website, iconUrl, appUrl, propertiesUrl));
                }
                else
                {
                    // CreateSubKey on an existing key just opens it writable, so only the two
                    // values below change.
                    var subkey = localCurrentUserCUKey.CreateSubKey(@"CustomProviders");
                    subkey.SetValue("IconUrl", iconUrl);
                    subkey.SetValue("Description", description);
                    Log.Settings.Info("Successfully updated Office integration", (iconUrl, description));
                }
            }
            catch (Exception e)
            {
                Log.Settings.Warn("Failed setting Office integration", e);
            }
        }

        /// <summary>
        /// Writes EventLogging as a DWORD, 1 or 0, under the app key in the current user hive. The
        /// key is opened, not created, so when it is missing the thrown NullReferenceException goes
        /// to the catch and only a warning is logged.
        /// </summary>
        public static void ToggleEventLogLogging(bool enable)
        {
            try
            {
                using (var registryKey = GetCurrentUserHiveKey().OpenSubKey(RenteviaRegistryPath, true))
                {
                    if (registryKey == null)
                    {
                        throw new NullReferenceException();
                    }

                    registryKey.SetValue("EventLogging", enable ? 1 : 0);
                }
            }
            catch (Exception e)
            {
                Log.Settings.Warn("Failed to " + (enable ? "enable EventLogging option" : "disable EventLogging option"), e);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key if it exists or creates it, so repeated calls overwrite the
        /// value. A null valueName writes the key's default value. A null key result becomes an
        /// exception for the caller to handle.
        /// </summary>
        private static void CreateOrUpdateSubKeyValue(RegistryKey registryKey, string subKeyName, string valueName, object value, RegistryValueKind valueKind)
        {
            using (var subKey = registryKey.CreateSubKey(subKeyName))
            {
                if (subKey == null)
                {
                    throw new NullReferenceException();
                }

                subKey.SetValue(valueName, value, valueKind);
            }
        }

        /// <summary>
        /// Opens read-only just to test existence and disposes the key at once.
        /// </summary>
        private static bool SubKeyExists(RegistryKey registryKey, string subKeyName)
        {
            using (var subKey = registryKey.OpenSubKey(subKeyName))
            {
                return !(subKey is null);
            }
        }

        /// <summary>
        /// Writes the shell namespace class under HKCU Software\Classes\CLSID: default name, sort
        /// order, the value that ShowNavigationPaneIcon sets to 1 and HideNavigationPaneIcon sets
        /// to 0 (starting here at 0), a DefaultIcon path, and the Instance, ShellFolder and
        /// InitPropertyBag values. Each value is written by its own call, so a failure part way
        /// leaves the earlier ones in place and the exception reaches ShowNavigationPaneIcon's
        /// catch.
        /// </summary>
        private static void ProvisionRegistryKeyForNavigationPlane(RegistryKey currentUserRegistryKey)
        {
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}", null, ResourceKeyResolver.GetString(1695658550), RegistryValueKind.String);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}", "SortOrderIndex", 0x42, RegistryValueKind.DWord);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}", ResourceKeyResolver.GetString(1695710782), 0, RegistryValueKind.DWord);
            // The icon path joins the assembly folder with four segments taken from resources.
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}\DefaultIcon", null, Path.Combine(EnvironmentUtils.GetAssemblyFolder(), ResourceKeyResolver.GetString(1695718350), ResourceKeyResolver.GetString(1695718365), ResourceKeyResolver.GetString(1695718368), ResourceKeyResolver.GetString(1695718388)), RegistryValueKind.String);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}\Instance", null, "{0E5AAE11-A475-4c5b-AB00-C66DE400274E}", RegistryValueKind.String);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}\ShellFolder", "Attributes", unchecked((int)0xF080004D), RegistryValueKind.DWord);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}\ShellFolder", "FolderValueFlags", 0x28, RegistryValueKind.DWord);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, ResourceKeyResolver.GetString(1695709350), ResourceKeyResolver.GetString(1695709429), ResourceKeyResolver.GetString(1695709433), RegistryValueKind.String);
            CreateOrUpdateSubKeyValue(currentUserRegistryKey, @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}\Instance\InitPropertyBag", "Attributes", 0x11, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Provisioning runs only when the CLSID key is absent, so an existing entry keeps its
        /// values and only the toggled value and TargetFolderPath are rewritten. If the CLSID key
        /// exists but InitPropertyBag does not, that open returns null, the thrown exception is
        /// caught and only a warning is logged.
        /// </summary>
        public static void ShowNavigationPaneIcon(string drivePath)
        {
            const string renteviaNamespaceKeyInterner = @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}";
            const string renteviaInstanceKeyPath = @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}\Instance\InitPropertyBag";

            try
            {
                // Normalised before storing, so the saved TargetFolderPath ends with a path
                // separator.
                drivePath = Path.EnsureEndingPathSeparator(drivePath);
                using (var currentUserRegistryKey = GetCurrentUserHiveKey())
                {
                    if (!SubKeyExists(currentUserRegistryKey, renteviaNamespaceKeyInterner))
                    {
                        ProvisionRegistryKeyForNavigationPlane(currentUserRegistryKey);
                    }

                    using (var renteviaNamespaceKey = currentUserRegistryKey.OpenSubKey(renteviaNamespaceKeyInterner, true))
                    {
                        if (renteviaNamespaceKey == null)
                        {
                            throw new NullReferenceException();
                        }

                        // The same value that provisioning wrote as 0 and HideNavigationPaneIcon
                        // resets to 0.
                        renteviaNamespaceKey.SetValue(ResourceKeyResolver.GetString(1695710782), 1);
                    }

                    using (var renteviaInstanceKey = currentUserRegistryKey.OpenSubKey(renteviaInstanceKeyPath, true))
                    {
                        if (renteviaInstanceKey == null)
                        {
                            throw new NullReferenceException();
                        }

                        renteviaInstanceKey.SetValue("TargetFolderPath", drivePath);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Settings.Warn("Failed to show Rentevia Drive in Windows' navigation pane", e);
            }
        }

        /// <summary>
        /// Only resets the value that ShowNavigationPaneIcon set to 1; the CLSID keys and
        /// TargetFolderPath stay, so a later show reuses them. If the entry was never provisioned,
        /// the missing key leads to a logged warning.
        /// </summary>
        public static void HideNavigationPaneIcon()
        {
            const string renteviaNamespaceKeyPath = @"Software\Classes\CLSID\{8955E769-DE5C-404b-88BB-C87366266EF3}";

            try
            {
                using (var currentUserRegistryKey = GetCurrentUserHiveKey())
                {
                    using (var renteviaNamespaceKey = currentUserRegistryKey.OpenSubKey(renteviaNamespaceKeyPath, true))
                    {
                        if (renteviaNamespaceKey == null)
                        {
                            throw new NullReferenceException();
                        }

                        renteviaNamespaceKey.SetValue(ResourceKeyResolver.GetString(1695710782), 0);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Settings.Warn("Failed to hide Rentevia Drive in Windows' navigation pane", e);
            }
        }

        /// <summary>
        /// Each access passes a freshly opened current-user hive key, which the helper disposes.
        /// Setting null deletes the stored value.
        /// </summary>
        public static string CurrentUserCustomSettingsPath
        {
            get => ReadStringFromRegistry(GetCurrentUserHiveKey());
            set => WriteStringToRegistry(GetCurrentUserHiveKey(), value);
        }

        private static RegistryKey GetLocalMachineHiveKey()
        {
            RegistryKey hiveKey = null;
            try
            {
                // for 64-bit
                hiveKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }
            catch (Exception) { }

            // for 32 / wow6432node
            return hiveKey ?? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
        }

        /// <summary>
        /// Machine-wide counterpart read from the local machine hive; there is no setter.
        /// </summary>
        public static string AllUsersCustomSettingsPath
        {
            get => ReadStringFromRegistry(GetLocalMachineHiveKey());
        }

        public static bool LongPathSupport
        {
            get => GetLongPathSupport();
        }

        /// <summary>
        /// True only when the FileSystem key exists and LongPathsEnabled is nonzero; a missing
        /// value defaults to 0 and gives false. The registry is read again on every access.
        /// </summary>
        private static bool GetLongPathSupport()
        {
            using (var localKey = GetLocalMachineHiveKey())
            {
                using (var filesystemSubKey = localKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\FileSystem"))
                {
                    return filesystemSubKey != null && (int) filesystemSubKey.GetValue("LongPathsEnabled", 0) != 0;
                }
            }
        }

        public static string ProgramFilesPath => ProgramFilesPathValue;

        private static string GetProgramFilesPathValue()
        {
            using (var localKey = GetLocalMachineHiveKey())
            {
                using (var currentVersionSubKey = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion"))
                {
                    return currentVersionSubKey?.GetValue("ProgramFilesDir") as string;
                }
            }
        }

        /// <summary>
        /// Disposes registryBase, so callers pass a key they do not reuse. Returns null when the
        /// app key is missing or CustomSettingsPath is absent or not a string.
        /// </summary>
        private static string ReadStringFromRegistry(RegistryKey registryBase) // HIVE
        {
            using (registryBase)
            //see https://msdn.microsoft.com/en-us/library/microsoft.win32.registryhive.aspx for hive
            {
                using (var keyValue = registryBase.OpenSubKey(RenteviaRegistryPath)) // main key
                {
                    return keyValue?.GetValue(@"CustomSettingsPath") as string; // value
                }
            }
        }

        /// <summary>
        /// Also disposes registryBase; a null value removes CustomSettingsPath instead of writing
        /// it.
        /// </summary>
        private static void WriteStringToRegistry(RegistryKey registryBase, string value)
        {
            using (registryBase)
            //see https://msdn.microsoft.com/en-us/library/microsoft.win32.registryhive.aspx for hive
            {
                using (var keyValue = registryBase.OpenSubKey(RenteviaRegistryPath, true))
                {
                    // The GetValue check comes first because DeleteValue without its throw flag
                    // throws when the value is absent.
                    if (value is null)
                    {
                        if (keyValue.GetValue("CustomSettingsPath") != null)
                        {
                            keyValue.DeleteValue("CustomSettingsPath");
                        }
                    }
                    else
                    {
                        keyValue.SetValue(@"CustomSettingsPath", value);
                    }
                }
            }
        }

        public static class Analytics
        {
            /// <summary>
            /// Stored as the strings True and False, not as a DWORD. The getter compares with True
            /// exactly and case-sensitively, so a missing key or value, any other text or a read
            /// error gives false, and read errors are logged. The setter creates the key when it is
            /// missing.
            /// </summary>
            public static bool Enabled
            {
                get
                {
                    try
                    {
                        using (var privacySubkey = GetCurrentUserHiveKey().OpenSubKey(ResourceKeyResolver.GetString(1695703499)))
                        {
                            var value = privacySubkey?.GetValue(@"SendUsageData") as string;
                            return value != null && string.Equals(value, @"True");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Analytics.Error("Failed reading analytics option", e);
                    }

                    return false;
                }

                set
                {
                    try
                    {
                        using (var privacySubkey = GetCurrentUserHiveKey().CreateSubKey(ResourceKeyResolver.GetString(1695703499)))
                        {
                            privacySubkey.SetValue(@"SendUsageData", value ? @"True" : @"False");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Analytics.Error("Failed setting analytics option", e);
                    }
                }
            }
        }

        public static class Network
        {
            /// <summary>
            /// Each subkey name under Network\Drive is taken as a drive letter and given a colon,
            /// for example Z becomes Z:. A missing key yields an empty array.
            /// </summary>
            public static string[] GetMappedDriveRoots()
            {
                using (var networkKey = GetCurrentUserHiveKey().OpenSubKey(@"Network\Drive"))
                {
                    return networkKey?.GetSubKeyNames().Select(driveLetter => $"{driveLetter}:").ToArray() ?? Array.Empty<string>();
                }
            }

            /// <summary>
            /// Looks up the first non-empty piece between colons: Z:\share splits into Z and
            /// \share, so Z is used. Null or empty input, a piece with no ASCII letter, a missing
            /// drive key or a missing RemoteFolder value all return null.
            /// </summary>
            public static MappedDriveInfo GetMappedDriveInfo(string mappedDrivePath)
            {
                var driveLetter = mappedDrivePath?.Split(new [] { ':' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

                if (driveLetter is null || !System.Text.RegularExpressions.Regex.IsMatch(driveLetter, @"[a-zA-Z]"))
                {
                    return null;
                }

                using (var networkKey = GetCurrentUserHiveKey().OpenSubKey(@"Network\Drive", false))
                {
                    using (var driveKey = networkKey?.OpenSubKey(driveLetter, false))
                    {
                        var remotePath = driveKey?.GetValue("RemoteFolder") as string;
                        if (remotePath is null)
                        {
                            return null;
                        }

                        // ProviderType is converted to uint for IsWebDAVProvider; UserName is null
                        // when that value is absent or not a string.
                        return new MappedDriveInfo(Convert.ToChar(driveLetter), remotePath, Convert.ToUInt32(driveKey.GetValue("ProviderType")), driveKey.GetValue("UserName") as string);
                    }
                }
            }

            /// <summary>
            /// Read-only snapshot of one mapped drive's registry entry.
            /// </summary>
            public class MappedDriveInfo
            {
                public MappedDriveInfo(char driveLetter, string remotePath, uint providerType, string userName)
                {
                    mappedDriveLetter = driveLetter;
                    networkProviderType = providerType;
                    RemotePath = remotePath;
                    UserName = userName;
                }

                private readonly uint networkProviderType;

                private readonly char mappedDriveLetter;

                public readonly string RemotePath;

                public readonly string UserName;

                public string DriveRoot => $"{mappedDriveLetter}:{Path.DirectorySeparatorChar}"; // The root path of the mapped network drive in the format: D:\

                public bool IsWebDAVProvider => networkProviderType == 0x2E0000; // https://msdn.microsoft.com/en-us/library/windows/desktop/aa385376(v=vs.85).aspx
            }
        }

        public static class PersistentLogging
        {
            /// <summary>
            /// Stored as the multi-string value CommandLineArguments under the app key; a missing
            /// key or value gives an empty array.
            /// </summary>
            public static string[] Arguments
            {
                get
                {
                    using (var localKey = GetCurrentUserHiveKey())
                    {
                        using (var keyValue = localKey.OpenSubKey(RenteviaRegistryPath, true))
                        {
                            return keyValue?.GetValue("CommandLineArguments") as string[] ?? Array.Empty<string>();
                        }
                    }
                }
            }

            /// <summary>
            /// SetValue stores a string array as a multi-string value. When the app key is missing
            /// nothing is written and no error is raised.
            /// </summary>
            public static void Enable(string[] arguments)
            {
                using (var localKey = GetCurrentUserHiveKey())
                {
                    using (var keyValue = localKey.OpenSubKey(RenteviaRegistryPath, true))
                    {
                        keyValue?.SetValue("CommandLineArguments", arguments);
                    }
                }
            }

            /// <summary>
            /// Does nothing when the app key is missing.
            /// </summary>
            public static void Disable()
            {
                using (var localKey = GetCurrentUserHiveKey())
                {
                    using (var keyValue = localKey.OpenSubKey(RenteviaRegistryPath, true))
                    {
                        keyValue?.DeleteValue("CommandLineArguments");
                    }
                }
            }
        }
    }
}
