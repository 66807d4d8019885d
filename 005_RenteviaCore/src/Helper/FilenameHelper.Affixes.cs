namespace Rentevia.Desktop.IO
{
    /// <summary>
    /// The affixes of encrypted names.
    /// </summary>
    public static partial class FilenameHelper
    {
        /// <summary>
        /// The extension of the folder header file (FolderKey.bch).
        /// </summary>
        public const string HeaderExtension = ".bch";

        /// <summary>
        /// Marks a name as the program's own; its length is RenteviaPrefixLength.
        /// </summary>
        public const string Prefix = "bc";

        public const string PrefixUpper = "BC";

        /// <summary>
        /// Put in front of names that the sync clients must not upload; its length is
        /// RenteviaExcludedPrefixLength.
        /// </summary>
        public const string ExcludeFromSyncPrefix = "~" + Prefix;

        /// <summary>
        /// The copies a sync client makes of a file changed in two places at once.
        /// </summary>
        public const string ConflictFileCheckRegex = @"\(.*conflict.*\)";

        /// <summary>
        /// Whether a file's physical name in a location needs the exclude-from-sync prefix: by the
        /// rules of ShouldAddExcludeFromSyncPrefix on its plain name and attributes.
        /// </summary>
        public static bool RequiresExcludeFromSyncPrefix(string name, Locations.IDesktopLocation location, Fenvivia.Common.IO.FileAttributes attributes)
        {
            return ShouldAddExcludeFromSyncPrefix(name, attributes);
        }
    }
}
