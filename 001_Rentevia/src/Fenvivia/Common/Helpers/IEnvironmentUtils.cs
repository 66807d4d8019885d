using System.Collections.Generic;
using System.Globalization;

namespace Fenvivia.Common.Helpers
{
    /// <summary>
    /// The platform part of EnvironmentUtils: Windows version checks, the UI culture, the program
    /// file and the hardware ids of earlier versions.
    /// </summary>
    public interface IEnvironmentUtils
    {
        bool BelowVista { get; }

        bool IsVista { get; }

        bool BelowSeven { get; }

        bool BelowEight { get; }

        bool BelowTen { get; }

        CultureInfo GetCurrentCulture();

        string GetEntryAssemblyExeFile();

        List<string> GetLegacyHardwareIds();
    }
}
