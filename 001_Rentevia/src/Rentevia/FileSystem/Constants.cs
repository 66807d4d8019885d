namespace Rentevia.FileSystem
{
    /// <summary>Names of the drive's paths that are handled apart.</summary>
    public static class Constants
    {
        /// <summary>The desktop.ini of the drive's root, as the driver names it.</summary>
        public const string DESKTOP_INI = @"\desktop.ini";

        /// <summary>Between a file's name and the name of one of its named streams.</summary>
        public const string NAMED_STREAM_SEPARATOR = ":";

        /// <summary>
        /// Requests for named streams of names that start with it come from the system, not from
        /// an item on the drive.
        /// </summary>
        public const string GLOBAL_DRIVE_LETTER = "~";
    }
}
