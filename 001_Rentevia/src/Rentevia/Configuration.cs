namespace Rentevia
{
    /// <summary>
    /// The program's settings, read once from its .config file.
    /// </summary>
    public static class Configuration
    {
        private static readonly AbstractConfiguration Current = new Rentevia.UI.NetConfiguration();

        public static bool VerifyHeaderMac => Current.VerifyHeaderMac;

        public static bool DisableFilenameEncryptionIntegrity => Current.DisableFilenameEncryptionIntegrity;

        public static bool EnableHighPerformanceMode => Current.EnableHighPerformanceMode;

        public static bool EnableTerminalEnvironmentMode => Current.EnableTerminalEnvironmentMode;
    }
}
