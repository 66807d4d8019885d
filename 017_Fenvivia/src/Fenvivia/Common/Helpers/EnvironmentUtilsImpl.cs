using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Fenvivia.Common.Helpers
{
    /// <summary>
    /// Windows version checks by the version number the system reports (Vista 6.0, 7 6.1, 8 6.2,
    /// 10 10.0).
    /// </summary>
    public class EnvironmentUtilsImpl : IEnvironmentUtils
    {
        private static Version OsVersion => EnvironmentUtils.GetOsVersion();

        public bool BelowVista => OsVersion < new Version(6, 0);

        public bool IsVista => OsVersion.Major == 6 && OsVersion.Minor == 0;

        public bool BelowSeven => OsVersion < new Version(6, 1);

        public bool BelowEight => OsVersion < new Version(6, 2);

        public bool BelowTen => OsVersion < new Version(10, 0);

        public CultureInfo GetCurrentCulture()
        {
            return EnvironmentUtils.CurrentCulture;
        }

        /// <summary>
        /// The program file of the process; when the process was not started from a managed
        /// program file, the file of this library.
        /// </summary>
        public string GetEntryAssemblyExeFile()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location;
        }

        /// <summary>
        /// This version computes its hardware id in one way only (EnvironmentUtils.GetHardwareId),
        /// so there are no ids of earlier forms to send along.
        /// </summary>
        public List<string> GetLegacyHardwareIds()
        {
            return new List<string>();
        }
    }
}
