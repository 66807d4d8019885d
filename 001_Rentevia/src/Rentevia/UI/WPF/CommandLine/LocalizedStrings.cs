using System.Globalization;
using System.Resources;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// The resource class of the command line's texts (LocalizedStrings.resx).
    /// </summary>
    public class LocalizedStrings
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager("Rentevia.UI.WPF.CommandLine.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string DEFAULT_INFO_UNKNOWN => ResourceManager.GetString("DEFAULT_INFO_UNKNOWN", Culture);

        public static string ERROR_SINGLE_FILE_SUPPORTED => ResourceManager.GetString("ERROR_SINGLE_FILE_SUPPORTED", Culture);

        public static string COMMAND_LINE_ERROR_RUNNING_COMMAND => ResourceManager.GetString("COMMAND_LINE_ERROR_RUNNING_COMMAND", Culture);
    }
}
