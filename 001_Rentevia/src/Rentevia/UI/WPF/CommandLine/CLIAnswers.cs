using System.Globalization;
using System.Resources;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// The resource class of the command line's answers to the user (CLIAnswers.resx).
    /// </summary>
    public class CLIAnswers
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager("Rentevia.UI.WPF.CommandLine.CLIAnswers", typeof(CLIAnswers).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string Logout_Succeeded => ResourceManager.GetString("Logout_Succeeded", Culture);

        public static string FilenameEncryption_Settings_Enabled => ResourceManager.GetString("FilenameEncryption_Settings_Enabled", Culture);

        public static string FilenameEncryption_Settings_Disabled => ResourceManager.GetString("FilenameEncryption_Settings_Disabled", Culture);

        public static string Password_Settings_Change => ResourceManager.GetString("Password_Settings_Change", Culture);

        public static string Password_Settings_Change_Success => ResourceManager.GetString("Password_Settings_Change_Success", Culture);

        public static string Password_Settings_Change_Success_Turned_Off => ResourceManager.GetString("Password_Settings_Change_Success_Turned_Off", Culture);

        public static string Password_Settings_Change_Failure_Detail => ResourceManager.GetString("Password_Settings_Change_Failure_Detail", Culture);

        public static string Options_Password_Missing => ResourceManager.GetString("Options_Password_Missing", Culture);
    }
}
