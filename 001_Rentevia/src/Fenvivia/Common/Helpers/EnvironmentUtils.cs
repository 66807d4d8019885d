/*
 * Gathers facts about the machine, the operating system, the running process and the installed
 * .NET Framework, and adds or removes a per-user autostart entry in the registry Run key. Most
 * hardware values come from WMI queries that swallow every exception and fall back to an empty
 * string or zero, so callers must be ready for blank results. A group of members forwards to the
 * platform object held in Implementation. Process name, process path and version are cached in
 * static fields after their first successful read. GetHardwareId joins many WMI readings into one
 * labelled string and hashes it, so its result stays the same only while that hardware data and
 * its order stay the same.
 */
using System;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Management;
using System.Globalization;
using System.Security.Principal;
using Microsoft.Win32;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Helpers
{
    public static class EnvironmentUtils
    {
        /// <summary>
        /// Null means the version has not been read yet; in debug or test builds SetRenteviaVersion
        /// can fill it before the file lookup happens.
        /// </summary>
        private static string _renteviaVersion = null;

        private static string _currentProcessName;
        private static string _currentProcessPath;

        /// <summary>
        /// Computed once during static initialization by a WMI query, so the first use of this
        /// class pays for that query; when the query fails, GetOsEdition returns an empty string
        /// and this value stays false.
        /// </summary>
        private static readonly bool _equalsEleven =
            GetOsEdition().CaseInsensitiveContains("Windows 11");

        private static readonly bool _is64BitOperatingSystem = Environment.Is64BitOperatingSystem;
        private static readonly int _processorCount = Environment.ProcessorCount;

        /// <summary>
        /// The platform part, set at program start; the members below it forward there.
        /// </summary>
        public static IEnvironmentUtils Implementation { get; set; }

        /// <summary>
        /// Each forwarding member dereferences Implementation, so reading one before Implementation
        /// is assigned throws NullReferenceException.
        /// </summary>
        public static bool BelowVista => Implementation.BelowVista;

        public static bool IsVista => Implementation.IsVista;

        public static bool BelowSeven => Implementation.BelowSeven;

        public static bool BelowEight => Implementation.BelowEight;

        public static bool BelowTen => Implementation.BelowTen;

        public static CultureInfo GetCurrentCulture() => Implementation.GetCurrentCulture();

        public static string GetEntryAssemblyExeFile() => Implementation.GetEntryAssemblyExeFile();

        public static List<string> GetLegacyHardwareIds() => Implementation.GetLegacyHardwareIds();

        public static string MachineName => Environment.MachineName;

        public static bool EqualsEleven => _equalsEleven;

        public static bool Is64BitOperatingSystem => _is64BitOperatingSystem;

        public static int ProcessorCount => _processorCount;

        /// <summary>
        /// Caches the name with ".exe" appended, so a process named app yields app.exe; a null name
        /// is not cached and is looked up again on the next call.
        /// </summary>
        public static string GetCurrentProcessName()
        {
            if (_currentProcessName != null)
            {
                return _currentProcessName;
            }

            var tmpProcessName = Process.GetCurrentProcess()?.ProcessName;
            if (tmpProcessName == null)
            {
                return null;
            }

            _currentProcessName = tmpProcessName + ".exe";
            return _currentProcessName;
        }

        public static string GetCurrentProcessPath()
        {
            if (_currentProcessPath == null)
            {
                // A null result is stored as null, so the lookup is repeated on every call until
                // it yields a path.
                _currentProcessPath = Process.GetCurrentProcess()?.MainModule?.FileName;
            }

            return _currentProcessPath;
        }

        /// <summary>
        /// The Conditional attributes remove every call to this method from builds that define
        /// neither DEBUG nor TESTBUILD, so in those builds the version always comes from the file.
        /// </summary>
        [Conditional("DEBUG"), Conditional("TESTBUILD")]
        public static void SetRenteviaVersion(string version)
        {
            Version.TryParse(version, out _);
            // The string is stored as given, whatever the parse returned, and GetRenteviaVersion
            // returns it from then on.
            _renteviaVersion = version;
        }

        public static string GetRenteviaVersion()
        {
            if (_renteviaVersion != null)
            {
                return _renteviaVersion;
            }

            var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            _renteviaVersion = $"{versionInfo.FileMajorPart}.{versionInfo.FileMinorPart}.{versionInfo.FileBuildPart}";
            return _renteviaVersion;
        }

        public static string GetCopyright()
        {
            var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return versionInfo.LegalCopyright;
        }

        public static Version GetOsVersion()
        {
            return Environment.OSVersion.Version;
        }

        public static string GetOsVersionString()
        {
            return Environment.OSVersion.VersionString;
        }

        public static string GetOsEdition()
        {
            var OSEdition = string.Empty;

            try
            {
                using (var searcher = new ManagementObjectSearcher(@"SELECT Caption,OSArchitecture FROM Win32_OperatingSystem"))
                {
                    // When the query returns several instances, the last one that reads without
                    // error wins; the other single-value WMI getters below follow the same
                    // pattern.
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            // A null Caption throws on ToString, and the inner catch leaves the
                            // previous value in place.
                            OSEdition = managementObject["Caption"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return OSEdition;
        }

        public static string GetDeviceManufacturer()
        {
            var deviceManufacturer = string.Empty;

            try
            {
                // Reads Manufacturer from Win32_SystemEnclosure; the result is an empty string
                // when the query or the read fails.
                using (var searcher = new ManagementObjectSearcher(@"SELECT Manufacturer FROM Win32_SystemEnclosure"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            deviceManufacturer = managementObject["Manufacturer"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return deviceManufacturer;
        }

        public static string GetDeviceModel()
        {
            var deviceModel = string.Empty;

            try
            {
                // Returns the Name property of Win32_ComputerSystem, which WMI fills with the
                // computer's name.
                using (var searcher = new ManagementObjectSearcher(@"SELECT Name FROM Win32_ComputerSystem"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            deviceModel = managementObject["Name"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return deviceModel;
        }

        public static string GetDeviceModelId()
        {
            var deviceModel = string.Empty;

            try
            {
                // Returns the Version property of Win32_ComputerSystemProduct, or an empty string
                // when nothing can be read.
                using (var searcher = new ManagementObjectSearcher(@"SELECT Version FROM Win32_ComputerSystemProduct"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            deviceModel = managementObject["Version"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return deviceModel;
        }

        public static CultureInfo CurrentCulture => CultureInfo.CurrentUICulture;

        /// <summary>
        /// The English name of the culture the OS user interface was installed with, for example
        /// English (United States).
        /// </summary>
        public static string OsLanguageEnglish => CultureInfo.InstalledUICulture.EnglishName;

        public static bool IsAdmin()
        {
            // Reflects the current process token, so under UAC a process that is not elevated
            // returns false even when the user is an administrator.
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static string GetAssemblyFolder()
        {
            return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string GetDriveIconPath()
        {
            // Builds the path assembly folder\Resources\Images\WinDrive.ico.
            return System.IO.Path.Combine(System.IO.Path.Combine(GetAssemblyFolder(), "Resources", "Images", "WinDrive.ico"));
        }

        public static string GetHardwareId()
        {
            // Each source is prefixed with a label such as "S:" or "|B:" so that values from
            // neighbouring sources stay apart; changing a label, the order or any source changes
            // the id for every machine.
            string hardwareId = "S:" + GetProcessorInfo() + "|B:" + GetBiosInfo() + "|M:" + GetBaseBoardInfo() + "|E:" + GetSystemEnclosureInfo() + "|C:" + GetComputerSystemInfo() + "|D:" + GetDiskDriveInfo();

            // The hash turns the variable-length text into a fixed-size value, and Base64 makes
            // that value printable.
            return Convert.ToBase64String(HashUtils.ComputeSHA512Hash(hardwareId.GetBytes()));
        }

        public static uint GetMaxCpuClockSpeedMHz()
        {
            uint result = 0;

            try
            {
                using (var searcher = new ManagementObjectSearcher(@"SELECT MaxClockSpeed FROM Win32_Processor"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            // Convert.ToUInt32 turns a null property into 0; on a machine with
                            // several processors the last instance's speed is kept.
                            result = Convert.ToUInt32(managementObject["MaxClockSpeed"]);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static string GetCpuManufacturer()
        {
            string result = string.Empty;

            try
            {
                using (var searcher = new ManagementObjectSearcher(@"SELECT Manufacturer FROM Win32_Processor"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            result = managementObject["Manufacturer"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static string GetGpu()
        {
            var GPUList = new List<object>();

            try
            {
                using (var searcher = new ManagementObjectSearcher(@"SELECT Name FROM Win32_VideoController"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            // Every controller's name is kept, so two adapters A and B give "A,
                            // B"; a null name becomes an empty entry in the join.
                            GPUList.Add(managementObject["Name"]);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return string.Join(", ", GPUList);
        }

        public static string GetGpuManufacturer()
        {
            var GPUManufacturerList = new List<object>();

            try
            {
                using (var searcher = new ManagementObjectSearcher(@"SELECT Description  FROM Win32_VideoController"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            GPUManufacturerList.Add(managementObject["Description"]);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return string.Join(", ", GPUManufacturerList);
        }

        public static ulong GetRamMB()
        {
            ulong result = 0;

            try
            {
                using (var searcher = new ManagementObjectSearcher(@"SELECT TotalPhysicalMemory FROM Win32_ComputerSystem"))
                {
                    foreach (ManagementObject managementObject in searcher.Get())
                    {
                        try
                        {
                            // Dividing by 1024 twice with integer division truncates to whole
                            // megabytes, so 17179869184 bytes gives 16384 and 1048575 bytes gives
                            // 0.
                            result = Convert.ToUInt64(managementObject["TotalPhysicalMemory"]) / 1024 / 1024;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Picks the highest version by Version comparison, so 4.0 and 4.8.09037 give 4.8.09037;
        /// returns null when the registry lists none.
        /// </summary>
        public static Version InstalledDotNetVersion()
        {
            var list = GetDotNetVersions();

            if (list.Count == 0)
            {
                return null;
            }

            var highestVersion = list[0];

            foreach (var version in list)
            {
                if (version > highestVersion)
                {
                    highestVersion = version;
                }
            }

            return highestVersion;
        }

        public static string[] GetLoadedModuleNames()
        {
            Process currentProcess = Process.GetCurrentProcess();
            List<string> moduleNames = new List<string>();

            // Collects the file names of all modules loaded into the current process, in the order
            // Process.Modules returns them.
            foreach (ProcessModule m in currentProcess.Modules)
            {
                moduleNames.Add(m.ModuleName);
            }

            return moduleNames.ToArray();
        }

        private static List<Version> GetDotNetVersions()
        {
            var list = new List<Version>();

            // The base key follows the OS bitness, so a 32-bit process on a 64-bit OS still reads
            // the 64-bit view; both keys are disposed when the using blocks end.
            using (RegistryKey ndpKey = GetLocalMachineRegistryKey())
            {
                using (RegistryKey ndpSubKey = ndpKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP"))
                {
                    if (ndpSubKey != null)
                    {
                        // Each version subkey is checked at its own level and in its Full and
                        // Client children, because some versions keep their Install and Version
                        // values in those children.
                        foreach (var subKey in ndpSubKey.GetSubKeyNames())
                        {
                            ExtractVersion(ndpSubKey.OpenSubKey(subKey), subKey, list);
                            ExtractVersion(ndpSubKey.OpenSubKey(subKey).OpenSubKey("Full"), subKey, list);
                            ExtractVersion(ndpSubKey.OpenSubKey(subKey).OpenSubKey("Client"), subKey, list);
                        }
                    }

                    return list;
                }
            }
        }

        private static void ExtractVersion(RegistryKey key, string subKey, List<Version> list)
        {
            // Only entries whose Install value reads "1" count; a missing key or a missing value
            // is skipped.
            if (key != null && Convert.ToString(key.GetValue("Install")) == "1")
            {
                var versionStr = Convert.ToString(key.GetValue("Version"));

                if (string.IsNullOrEmpty(versionStr))
                {
                    // Without a Version value the subkey name is used with a leading v removed, so
                    // v3.5 becomes 3.5.
                    versionStr = subKey.StartsWith("v") ? subKey.Substring(1) : subKey;
                }

                // A string that Version cannot parse makes the constructor throw, and the
                // exception leaves GetDotNetVersions and InstalledDotNetVersion.
                var version = new Version(versionStr);

                // Version compares by value, so the same version found at several levels is stored
                // only once.
                if (!list.Contains(version))
                {
                    list.Add(version);
                }
            }
        }

        public static RegistryKey GetLocalMachineRegistryKey()
        {
            // The caller owns the returned key and has to dispose it.
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
        }

        public static bool IsNetworkAvailable()
        {
            return true;
        }

        public static string GetConnectionType()
        {
            var string_builder = new StringBuilder();

            // Appends the type of every interface that is up and is not loopback, with no
            // separator, so Ethernet plus Wireless80211 gives "EthernetWireless80211"; the result
            // is empty when no interface qualifies.
            foreach (var inf in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (inf.OperationalStatus == OperationalStatus.Up && inf.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    string_builder.Append(inf.NetworkInterfaceType.ToString());
                }
            }

            return string_builder.ToString();
        }

        public static bool AreProcessesRunning(IEnumerable<string> processNamesToCheckFor, bool currentUserOwnerOnly = false)
        {
            // ".exe" is appended on both sides, so callers pass names without the extension;
            // Intersect uses default string equality, so the case must match exactly.
            var processNamesToCheckFor_ = processNamesToCheckFor.Select(p => p + ".exe");
            var myCurrentSessionId = Process.GetCurrentProcess().SessionId;

            // When currentUserOwnerOnly is set, only processes in the same session as this process
            // count.
            return Process.GetProcesses()
                 .Where(p => !currentUserOwnerOnly || p.SessionId == myCurrentSessionId)
                .Select(pp => pp.ProcessName + ".exe")
                .ToArray()
                .Intersect(processNamesToCheckFor_)
                .Any();
        }

        /// <summary>
        /// Returns WmiProperty1 from the first instance whose WmiProperty2 reads "0", or an empty
        /// string when none matches or WMI fails.
        /// </summary>
        private static string ComputerInformation(string WmiClass, string WmiProperty1, string WmiProperty2)
        {
            var computerInformation = string.Empty;
            try
            {
                using (var mClass = new ManagementClass(WmiClass))
                {
                    foreach (ManagementObject mObject in mClass.GetInstances())
                    {
                        // A null WmiProperty2 throws here, outside the inner try, so the outer
                        // catch ends the search and returns what has been found so far. For disks,
                        // Index 0 selects the first drive, so only its Signature goes into the
                        // hardware id.
                        if (mObject[WmiProperty2].ToString() != "0" || computerInformation != string.Empty) continue;
                        try
                        {
                            computerInformation = mObject[WmiProperty1].ToString();
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            return computerInformation;
        }

        /// <summary>
        /// Returns WmiProperty1 of the first instance that can be read; a property whose value is
        /// null yields null rather than an empty string.
        /// </summary>
        private static string ComputerInformationStrict(string WmiClass, string WmiProperty1)
        {
            var computerInformation = string.Empty;
            try
            {
                using (var mClass = new ManagementClass(WmiClass))
                {
                    foreach (ManagementObject mObject in mClass.GetInstances())
                    {
                        if (computerInformation != string.Empty) continue;
                        // A read that throws leaves the result empty and moves on to the next
                        // instance.
                        try
                        {
                            computerInformation = mObject[WmiProperty1]?.ToString();
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            return computerInformation;
        }

        /// <summary>
        /// Prefers a per-processor identifier, trying UniqueId and then ProcessorId. Failing both,
        /// it uses Name, or Manufacturer when Name is empty, and appends MaxClockSpeed, so "CPU X"
        /// and 3600 give "CPU X3600".
        /// </summary>
        private static string GetProcessorInfo()
        {
            var output = ComputerInformationStrict("Win32_Processor", "UniqueId");

            if (output != string.Empty)
            {
                return output;
            }

            output = ComputerInformationStrict("Win32_Processor", "ProcessorId");

            if (output != string.Empty)
            {
                return output;
            }

            output = ComputerInformationStrict("Win32_Processor", "Name");

            if (output == string.Empty)
            {
                output = ComputerInformationStrict("Win32_Processor", "Manufacturer");
            }

            output += ComputerInformationStrict("Win32_Processor", "MaxClockSpeed");

            return output;
        }

        private static string GetBiosInfo()
        {
            // The parts are joined with no separator, and null parts add nothing to the string.
            return ComputerInformationStrict("Win32_BIOS", "Manufacturer") + ComputerInformationStrict("Win32_BIOS", "SMBIOSBIOSVersion") + ComputerInformationStrict("Win32_BIOS", "IdentificationCode") + ComputerInformationStrict("Win32_BIOS", "SerialNumber") + ComputerInformationStrict("Win32_BIOS", "ReleaseDate") + ComputerInformationStrict("Win32_BIOS", "Version");
        }

        private static string GetSystemEnclosureInfo()
        {
            return ComputerInformationStrict("Win32_SystemEnclosure", "Version") + ComputerInformationStrict("Win32_SystemEnclosure", "Manufacturer") + ComputerInformationStrict("Win32_SystemEnclosure", "SMBIOSAssetTag") + ComputerInformationStrict("Win32_SystemEnclosure", "Tag");
        }

        private static string GetBaseBoardInfo()
        {
            return ComputerInformationStrict("Win32_BaseBoard", "Version") + ComputerInformationStrict("Win32_BaseBoard", "Manufacturer") + ComputerInformationStrict("Win32_BaseBoard", "Name") + ComputerInformationStrict("Win32_BaseBoard", "SerialNumber");
        }

        private static string GetComputerSystemInfo()
        {
            return ComputerInformationStrict("Win32_ComputerSystem", "Model") + ComputerInformationStrict("Win32_ComputerSystem", "Name");
        }

        private static string GetDiskDriveInfo()
        {
            return ComputerInformation("Win32_DiskDrive", "Signature", "Index");
        }

        private static string RunningDotProgram()
        {
            // The entry assembly's path is wrapped in double quotes so that a path containing
            // spaces runs as one command from the Run key.
            return $"\"{Assembly.GetEntryAssembly().Location}\"";
        }

        public static bool IsAppInAutoStart(string keyName)
        {
            var value = RegistryGetValueAutoStart(keyName);

            // Matches a stored command that starts with either the quoted or the unquoted path, so
            // an entry with arguments after the path still counts.
            return value != null && (value.CaseInsensitiveStartsWith(RunningDotProgram()) || value.CaseInsensitiveStartsWith(RunningDotProgram().Trim('"', '\'')));
        }

        public static void SetAutoStart(string keyName)
        {
            // CreateSubKey opens the current user's Run key, or creates it if it is missing;
            // Windows runs the commands stored there when this user logs on.
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                if (key == null)
                {
                    throw new Exception(@"An error occured while accessing the key 'Software\Microsoft\Windows\CurrentVersion\Run\" + keyName + "'.");
                }

                var runningDotProgram = RunningDotProgram();

                // Replaces any existing value that has the same name.
                key.SetValue(keyName, runningDotProgram);
            }
        }

        private static string RegistryGetValueAutoStart(string keyName)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                // Returns null when the Run key or the named value is absent.
                return (string)key?.GetValue(keyName);
            }
        }

        public static void UnsetAutoStart(string keyName)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                if (key == null)
                {
                    throw new Exception(@"An error occured while accessing the key 'Software\Microsoft\Windows\CurrentVersion\Run\" + keyName + "'.");
                }

                // DeleteValue throws ArgumentException when the named value does not exist.
                key.DeleteValue(keyName);
            }
        }
    }
}
