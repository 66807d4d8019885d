namespace Rentevia.Desktop.IO
{
    using System;
    using Rentevia.Desktop.Locations;
    using Fenvivia.Common.IO;

    /// <summary>
    /// The affixes as the desktop program applies them to the items of a location.
    /// </summary>
    public static partial class FilenameHelper
    {
        /// <summary>
        /// A path component (as a pattern; only its dots are escaped by the caller) whose name
        /// already carries the encrypted item's extension, so encrypting it again is not
        /// reasonable (Volume.IsCryptOperationReasonable).
        /// </summary>
        public const string EncodedAffixes = @"[^\\]*" + FileExtension;

        /// <summary>
        /// A path component that is an encrypted folder's header, which is never decrypted on
        /// its own.
        /// </summary>
        public const string DecodedAffixes = FolderHeaderFilename;

        /// <summary>
        /// The exclude-from-sync prefix only matters inside a location, where a sync client would
        /// upload the item; there the name rules of ShouldAddExcludeFromSyncPrefix decide.
        /// </summary>
        public static bool RequiresExcludeFromSyncPrefix(string filename, IDesktopLocation location, FileAttributes? attributes = null)
        {
            return location != null && ShouldAddExcludeFromSyncPrefix(filename, attributes);
        }

        /// <summary>
        /// Adds the extension, and the exclude-from-sync prefix when the location requires it.
        /// </summary>
        public static string AddRenteviaAffixes(this string filename, IDesktopLocation location)
        {
            var result = AddRenteviaExtension(filename);

            if (RequiresExcludeFromSyncPrefix(filename, location))
            {
                result = AddExcludeFromSyncPrefix(result);
            }

            return result;
        }

        public static bool HasExcludedFromSyncPrefix(string filename)
        {
            return filename.StartsWith(ExcludeFromSyncPrefix);
        }

        /// <summary>
        /// A new name for the file that marks a location for a secure public link; each call gives
        /// another name.
        /// </summary>
        public static string CreateLinkFileName()
        {
            return "Rentevia_Secured_Link_" + Guid.NewGuid().ToString("N") + ".dat";
        }
    }
}
