namespace Rentevia.Desktop.Locations.ProviderLoader
{
    /// <summary>
    /// Names of the pCloud Drive client the loader looks for: its process, its program in the
    /// install folder "pCloud Drive", and the desktop.ini content that shows the program's icon
    /// from the 64-bit or the 32-bit Program Files.
    /// </summary>
    public static class Constants
    {
        public const string PCLOUD_PROCESS = "pCloud Drive";

        public const string PCLOUD_EXE = PCLOUD_PROCESS + ".exe";

        public const string PCLOUD_CLSID_ICON = "IconResource=%ProgramFiles%\\pCloud Drive\\" + PCLOUD_EXE + ",0\r\n";

        public const string PCLOUD_CLSID_ICON_X64 = "IconResource=%ProgramFiles(x86)%\\pCloud Drive\\" + PCLOUD_EXE + ",0\r\n";
    }
}
