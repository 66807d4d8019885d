namespace Rentevia.Desktop.IO
{
    using Rentevia.Core.Annotations;
    using Rentevia.Common.IO;

    using Fenvivia.Common.IO;

    using static Fenvivia.Common.Extensions;
    using static Fenvivia.Common.IO.Path;

    using System.Text.RegularExpressions;

    public static partial class FilenameHelper
    {
        #region Constants

        public const string FolderHeaderFilename = "FolderKey.bch";

        public const string LinkFileExtension = ".bclink";

        public const string FileExtension = ".bc";

        /// <summary>
        /// Cached length of ".bc" (3), used to strip the extension without searching for it.
        /// </summary>
        private static readonly int RenteviaExtensionLength = FileExtension.Length;

        /// <summary>
        /// Number of characters removed when the exclude-from-sync prefix is found; must match
        /// ExcludeFromSyncPrefix's length.
        /// </summary>
        private static readonly int RenteviaExcludedPrefixLength = 3;

        /// <summary>
        /// Number of characters removed when the plain prefix is found; must match Prefix's length.
        /// </summary>
        private static readonly int RenteviaPrefixLength = 2;

        #endregion

        #region Methods

        public static bool HasRenteviaExtension(string name)
        {
            // Case-insensitive, so "a.BC" also counts as encrypted.
            return name.CaseInsensitiveEndsWith(FileExtension);
        }

        public static bool HasRenteviaHeaderExtension(string name)
        {
            return name.CaseInsensitiveEndsWith(HeaderExtension);
        }

        public static bool HasRenteviaLinkFileExtension(string name)
        {
            return name.CaseInsensitiveEndsWith(LinkFileExtension);
        }

        public static bool IsRenteviaHeaderFilename(string name)
        {
            // Exact name match only, so a path containing FolderKey.bch does not match.
            return name.CaseInsensitiveEquals(FolderHeaderFilename);
        }

        [NotNull]
        public static string AddRenteviaHeaderFilename(string path)
        {
            return Combine(path, FolderHeaderFilename);
        }

        /// <summary>
        /// Adds the Rentevia extension to a filename.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <returns>Filename with the Rentevia extension.</returns>
        [NotNull]
        public static string AddRenteviaExtension(string filename)
        {
            return filename + FileExtension;
        }

        /// <summary>
        /// Removes the Rentevia extension from a filename.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <returns>Filename without the Rentevia extension.</returns>
        [NotNull]
        public static string RemoveRenteviaExtension(string filename)
        {
            // Assumes the name ends with the extension and is at least 3 characters long; shorter
            // input makes Substring throw. Example: "doc.txt.bc" gives "doc.txt".
            return filename.Substring(0, filename.Length - RenteviaExtensionLength);
        }

        /// <summary>
        /// Adds the Rentevia extension to a path.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <returns>Path with the Rentevia extension.</returns>
        [NotNull]
        public static string AddRenteviaExtensionToPath(string path)
        {
            return path + FileExtension;
        }

        /// <summary>
        /// Adds the exclude from sync prefix to a filename.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <returns>
        /// The filename with the exclude from sync prefix applied.
        /// </returns>
        [NotNull]
        public static string AddExcludeFromSyncPrefix(string filename)
        {
            return ExcludeFromSyncPrefix + filename;
        }

        /// <summary>
        /// Adds the Rentevia affixes (prefix and/or extension) to a filename.
        /// <p>
        /// The exclude from sync prefix is added in front of the extended filename when the name requires it, which will cause the cloud service to ignore the file for synchronization.
        /// </p>
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="attributes">File attributes.</param>
        /// <returns>Filename with all applicable affixes.</returns>
        [NotNull]
        public static string AddRenteviaAffixes(string filename, FileAttributes? attributes = null)
        {
            // The sync-exclusion check runs on the name before the extension is appended, so it
            // sees the plain name.
            var result = AddRenteviaExtension(filename);

            if (ShouldAddExcludeFromSyncPrefix(filename, attributes))
            {
                // The prefix goes in front of the already extended name, e.g. prefix + "name.bc".
                result = AddExcludeFromSyncPrefix(result);
            }

            return result;
        }

        /// <summary>
        /// Removes the Rentevia affixes (prefix and/or extension) from a filename.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <returns>Filename without any Rentevia affixes.</returns>
        public static string RemoveRenteviaAffixesIfRequired(string filename)
        {
            // Names without the extension are returned untouched, even if they start with a
            // prefix.
            if (!HasRenteviaExtension(filename))
            {
                return filename;
            }

            filename = RemoveRenteviaExtension(filename);
            // The exclude-from-sync prefix is checked before the plain prefix, so the longer form
            // is removed whole.
            if (filename.StartsWith(ExcludeFromSyncPrefix))
            {
                return filename.Substring(RenteviaExcludedPrefixLength);
            }

            // This check is case-sensitive, unlike the extension check, so PrefixUpper is not
            // stripped here.
            if (filename.StartsWith(Prefix))
            {
                return filename.Substring(RenteviaPrefixLength);
            }

            return filename;
        }

        public static bool ShouldAddExcludeFromSyncPrefix(string name, FileAttributes? attributes = null)
        {
            // The conflict-file regex only applies when attributes are given and include
            // NotContentIndexed; without attributes only the name rules decide.
            return name.CaseInsensitiveEndsWith(HeaderExtension) ||
                    name.StartsWith(Prefix) ||
                    name.StartsWith(PrefixUpper) ||
                    Rentevia.Common.IO.IOUtils.IsIgnorableFilename(name) ||
                    (attributes.HasValue &&
                     ((attributes.Value & FileAttributes.NotContentIndexed) == FileAttributes.NotContentIndexed) &&
                     Regex.IsMatch(name, ConflictFileCheckRegex, RegexOptions.IgnoreCase));
        }

        #endregion
    }
}
