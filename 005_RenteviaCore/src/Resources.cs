namespace Rentevia.Core
{
    /// <summary>
    /// Texts of the core's log messages.
    /// </summary>
    internal static class Resources
    {
        public static string SettingsWereSuccessfullyCleared => "Settings were successfully cleared";

        public static string User => "User";

        public static string Session => "Session";
    }
}
