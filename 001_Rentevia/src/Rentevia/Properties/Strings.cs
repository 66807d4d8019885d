namespace Rentevia.Properties
{
    /// <summary>Texts of the drive's log.</summary>
    internal static class Strings
    {
        internal const string FILE_SYSTEM_BUILDER_SUMMARY = "File system built (filters left out: {0}, ends at: {1}): {2}";

        internal const string NONE = "none";

        internal const string EXISTING_FILE_SYSTEM = "the existing file system";
    }
}
