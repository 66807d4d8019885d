/*
 * Path helpers that accept both backslash and forward slash as separators and compare paths
 * ignoring letter case. Most methods are pure string work. Exists and MakeUnique query File and
 * Directory, while IsNetworkDrive and the temp-file methods forward to Implementation, which must
 * be set first or those calls throw NullReferenceException. IsEqual, IsParent, IsParentOrEqual and
 * GetRelativePath pass both paths through GetUniformPath, so one trailing backslash does not
 * change the outcome and a drive root keeps its separator. Split and Join form the basic pair
 * behind Replace and GetDepth.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvivia.Common.Cryptography;

// ReSharper disable once CheckNamespace
namespace Fenvivia.Common.IO
{
    public static class Path
    {
        /// <summary>
        /// The platform part (IPath), set at program start.
        /// </summary>
        public static IPath Implementation { get; set; }

        /// <summary>
        /// Join and EnsureEndingPathSeparator write this backslash whatever the platform; the
        /// forward slash is only accepted when reading.
        /// </summary>
        public static readonly char DirectorySeparatorChar = '\\';

        public static readonly char AltDirectorySeparatorChar = '/';

        public static readonly char VolumeSeparatorChar = ':';

        /// <summary>
        /// Split, GetFileName, GetDirectoryName and IsLike treat both characters as separators.
        /// </summary>
        public static readonly char[] PathSeparatorChars =
            {DirectorySeparatorChar, AltDirectorySeparatorChar};

        /// <summary>
        /// One shared instance, handed out by EqualityComparer on every call.
        /// </summary>
        private static readonly
            IEqualityComparer<string> _pathComparer = new PathEqualityComparer();

        public static string Combine(IEnumerable<string> paths)
        {
            return Combine(paths.ToArray());
        }

        /// <summary>
        /// Null entries are kept, so System.IO.Path.Combine rejects them with
        /// ArgumentNullException; empty entries are skipped. If the first part ends with the volume
        /// separator, a backslash is added, so "C:" and "dir" give "C:\dir" and not the
        /// drive-relative "C:dir". Later parts lose their leading separators, because a rooted
        /// later part would make System.IO.Path.Combine drop everything before it: "a" and "\b"
        /// give "a" joined with "b".
        /// </summary>
        public static string Combine(params string[] paths)
        {
            if (paths == null)
                throw new ArgumentNullException(nameof(paths));

            var list = new List<string>();
            bool isVolumeOnly = false;

            foreach (string path in paths)
            {
                if (path == null)
                    list.Add(null);
                else if (path == string.Empty)
                    continue;
                else
                {
                    var p = path;

                    if (list.Count == 0)
                    {
                        if (path.EndsWith(VolumeSeparatorChar.ToString()))
                        {
                            p = path + @"\";
                            isVolumeOnly = true;
                        }
                    }

                    if (list.Count != 0)
                        p = p.TrimStart(PathSeparatorChars);

                    list.Add(p);
                }
            }

            // A lone volume such as "C:" gets back its original form instead of "C:\".
            if (isVolumeOnly && list.Count == 1)
                list[0] = list[0].TrimEnd(PathSeparatorChars);

            return System.IO.Path.Combine(list.ToArray());
        }

        public static string[] Split(string path)
        {
            // Empty entries are dropped, so leading, trailing and doubled separators vanish:
            // "\\server\share\" gives ["server", "share"]. An empty or separator-only string gives
            // an empty array, and null throws.
            return path.Split(PathSeparatorChars, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string Join(string[] array, int startIndex = 0, int count = default(int))
        {
            // A count of 0 is read as array.Length, so a zero-length join cannot be requested, and
            // a nonzero startIndex needs an explicit count to stay in range.
            if (count == 0)
                count = array.Length;

            return string.Join(DirectorySeparatorChar.ToString(), array, startIndex, count);
        }

        public static string Replace(string path, string oldComponent, string newComponent, bool all = false)
        {
            // Components are matched with ordinal, case-sensitive Equals, unlike the rest of this
            // class, and only the first match is replaced unless all is true. The result is
            // rejoined with backslashes and loses leading separators: "/a/b/a" with "a" and "x"
            // gives "x\b\a". An empty newComponent removes the component, because empty entries
            // are filtered before Join.
            var components = Split(path);
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].Equals(oldComponent))
                {
                    components[i] = newComponent;
                    if (!all)
                        break;
                }
            }

            return Join(components.Where(component => component != string.Empty).ToArray());
        }

        public static string ConvertToWindowsStylePath(string path)
        {
            return path.Replace(AltDirectorySeparatorChar, DirectorySeparatorChar);
        }

        /// <summary>
        /// The filename test rejects control characters below 32, the characters reserved in
        /// Windows file names, both separators and the colon.
        /// </summary>
        private static readonly Func<char, bool> IsInvalidFilenameChar = (c) => c < 32
                                                                                || c == '"' // quotation mark
                                                                                || c == '<' // less than
                                                                                || c == '>' // greater than
                                                                                || c == '|' // vertical bar or pipe
                                                                                || c == ':' // colon
                                                                                || c == '*' // asterisk
                                                                                || c == '?' // question mark
                                                                                || c == '\\' // backslash
                                                                                || c == '/'; // forward slash

        /// <summary>
        /// The path test is looser: separators and the colon are allowed because they structure a
        /// path, and '*' and '?' also pass here.
        /// </summary>
        private static readonly Func<char, bool> IsInvalidPathChar = (c) => c < 32
                                                                            || c == '"' // quotation mark
                                                                            || c == '<' // less than
                                                                            || c == '>' // greater than
                                                                            || c == '|'; // vertical bar or pipe

        public static bool HasInvalidFilenameChars(string filename)
        {
            return filename.Where(IsInvalidFilenameChar).Any();
        }

        public static bool HasInvalidPathChars(string path)
        {
            return path.Where(IsInvalidPathChar).Any();
        }

        public static bool IsValid(string path)
        {
            if (HasInvalidPathChars(path))
                return false;

            // Splitting drops empty components, so "a\\b" can be valid, while a string of only
            // separators yields no components and is invalid.
            IEnumerable<string> components = Split(path);

            if (!components.Any())
                return false;

            var windowsRoot = components.First();

            // ignore any "[drive]:" component at the beginning of a path
            if (windowsRoot.Length == 2 && windowsRoot.EndsWith(Strings.VolumeSeparator))
                components = components.Skip(1);

            // Each remaining component must pass the stricter filename test, so a colon after the
            // drive part, '*' or '?' makes the path invalid.
            return !components.Any(HasInvalidFilenameChars);
        }

        public static string ReplaceInvalidFilenameChars(string filename, char replacement)
        {
            return _removeInvalidFilenameChars(filename, replacement);
        }

        public static string RemoveInvalidFilenameChars(string filename)
        {
            return _removeInvalidFilenameChars(filename, default(char?));
        }

        /// <summary>
        /// Makes one pass. Each invalid character is replaced when replacement has a value and
        /// dropped when it is null: "a:b?.txt" gives "a_b_.txt" with '_' and "ab.txt" without. The
        /// result may be empty.
        /// </summary>
        private static string _removeInvalidFilenameChars(string filename, char? replacement)
        {
            var builder = new StringBuilder(filename.Length);

            foreach (var character in filename)
                if (IsInvalidFilenameChar(character))
                {
                    if (replacement != null)
                        builder.Append(replacement);
                }
                else
                    builder.Append(character);

            return builder.ToString();
        }

        // returns true if the specified path currently exists as file or directory, false otherwise.
        public static bool Exists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        // Gets the file extension including the leading period "." or string.Empty.
        public static string GetExtension(string path)
        {
            if (path == null)
                return null;

            int length = path.Length;
            // Scans backwards and stops at the first separator or colon, so a dot in a directory
            // name is ignored. "dir.v2\file" gives empty, "a.tar.gz" gives ".gz", and a trailing
            // dot gives empty.
            for (int i = length; --i >= 0;)
            {
                char ch = path[i];
                if (ch == '.')
                {
                    if (i != length - 1)
                        return path.Substring(i, length - i);
                    else
                        return string.Empty;
                }

                if (ch == DirectorySeparatorChar || ch == AltDirectorySeparatorChar || ch == VolumeSeparatorChar)
                    break;
            }

            return string.Empty;
        }

        // Adds the extension to the specified filename.
        public static string AddExtension(string filename, string extension)
        {
            // extension is expected without its dot; passing ".txt" would give two dots.
            return filename + "." + extension;
        }

        // Returns the file name path with its extension removed from the file’s extension.
        public static string RemoveExtension(string filename)
        {
            if (filename == null)
                return null;

            // Unlike GetExtension, this searches for the last dot anywhere, including in directory
            // names: "dir.v2\file" becomes "dir".
            int dotIndex = filename.LastIndexOf('.');
            if (dotIndex == -1)
                return filename;

            return filename.Substring(0, dotIndex);
        }

        // Returns the last portion of a file path(e.g. absolute or relative path).
        public static string GetFileName(string path)
        {
            if (path == null)
                return null;

            // A drive root has no file name. Otherwise the text after the last separator of either
            // kind is returned; that is empty for a trailing separator, and the whole path when
            // there is no separator. A colon is not a separator here, so "C:file" is returned
            // whole.
            if (IsDriveRoot(path))
                return string.Empty;

            int length = path.Length;
            for (int i = length; --i >= 0;)
            {
                char ch = path[i];
                if (PathSeparatorChars.Contains(ch))
                    return path.Substring(i + 1, length - i - 1);
            }

            return path;
        }

        // Returns the file name without extension given a path.
        public static string GetFileNameWithoutExtension(string path)
        {
            // Stripping to the file name first means dots in directory names cannot be taken as
            // the extension dot.
            path = GetFileName(path);
            if (path == null)
                return null;

            int dotIndex = path.LastIndexOf('.');
            if (dotIndex == -1)
                return path;
            return path.Substring(0, dotIndex);
        }

        // Returns the directory name for a given path
        public static string GetDirectoryName(string path)
        {
            if (String.IsNullOrEmpty(path))
                return path;

            // Cuts at the last separator of either kind, so the result has no trailing separator:
            // "C:\file" gives "C:". A path with no separator comes back unchanged, not empty.
            var i = path.LastIndexOfAny(PathSeparatorChars);

            if (i >= 0)
                return path.Substring(0, i);

            return path;
        }

        // Returns true if specified path is a named stream name; false otherwise.
        public static bool IsNamedStreamName(string path)
        {
            if (!path.Contains(Strings.VolumeSeparator))
                return false;

            // The separator must appear in the last component, so a drive letter's colon alone
            // does not make a stream name.
            return GetFileName(path).Contains(Strings.VolumeSeparator);
        }

        /// <returns>The name of the stream or null of the path is not a stream name</returns>
        public static string GetNamedStreamName(string path)
        {
            // Only the part between the first and second colon of the file name is returned:
            // "C:\f.txt:s:$DATA" gives "s".
            var parts = GetFileName(path).Split(VolumeSeparatorChar);
            return parts.Length != 1 ? parts[1] : null;
        }

        public static string EnsureEndingPathSeparator(string path)
        {
            var separator = DirectorySeparatorChar.ToString();
            var altSeparator = AltDirectorySeparatorChar.ToString();
            // Trailing whitespace is trimmed first, so "C:/a " gives "C:/a/". A path already
            // ending in either separator is returned trimmed but otherwise unchanged.
            path = path.TrimEnd();

            // Do not add a separator after a '/' or '\'.
            if (path.EndsWith(separator) || path.EndsWith(altSeparator))
                return path;

            // Use altSeparator if path contains altSeparator.
            if (path.Contains(altSeparator))
                return path + altSeparator;

            // Use separator otherwise.
            return path + separator;
        }

        public static string GetRandomFileName()
        {
            // 8.3 file name
            var name = new StringBuilder(12);
            // Eleven random bytes give eight name characters, a dot and three extension
            // characters. Each byte maps by modulo 36 to 'a'-'z' for 0-25 or '0'-'9' for 26-35:
            // byte 200 gives 20, which is 'u', and byte 31 gives 5, which is '5'.
            byte[] r = Cryptography.Random.GetBytes(11);
            for (int i = 0; i < r.Length; i++)
            {
                if (name.Length == 8)
                    name.Append('.');
                var val = r[i] % 36;
                var ch = (char) (val < 26 ? val + 'a' : val - 26 + '0');
                name.Append(ch);
            }

            return name.ToString();
        }

        public static string GetUniformPath(string path)
        {
            // A drive root always keeps one trailing backslash: "C:" becomes "C:\" and "C:\" is
            // unchanged. Any other path loses one trailing backslash, so "C:\dir\" becomes
            // "C:\dir", while a trailing '/' is kept.
            if (path.EndsWith(Strings.VolumeSeparator + DirectorySeparatorChar.ToString()))
                return path;

            if (path.Length == 2 && path.EndsWith(Strings.VolumeSeparator))
                return path + DirectorySeparatorChar;

            if (path.EndsWith(DirectorySeparatorChar.ToString()))
                return path.Substring(0, path.Length - 1);

            return path;
        }

        public static string WithoutUncExtendedLengthPrefix(string path)
        {
            if (path == null)
                return null;

            if (path.StartsWith(Strings.UncExtendedLengthPathPrefix))
                path = path.Substring(Strings.UncExtendedLengthPathPrefix.Length);

            return path;
        }

        public static bool IsEqual(string path1, string path2)
        {
            path1 = GetUniformPath(path1);
            path2 = GetUniformPath(path2);

            // Separators are not normalised, so "C:\dir\" equals "c:\DIR", but "C:/dir" differs
            // from "C:\dir". A null argument throws.
            return path1.CaseInsensitiveEquals(path2);
        }

        public static bool IsLike(string path, string globPattern)
        {
            // The glob is escaped, then only '*' (any run, crossing separators) and '?' (one
            // character) become regex again. The match is anchored, ignores case and runs against
            // the path with trailing separators trimmed. So "C:\a\*.txt" also matches
            // "C:\a\b\c.txt".
            var regex = "^" + Regex.Escape(globPattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return IsEqual(path, globPattern) || Regex.IsMatch(path.TrimEnd(PathSeparatorChars), regex,
                       RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        }

        public static bool IsParent(string parent, string child)
        {
            var parentPath = GetUniformPath(parent);
            var childPath = GetUniformPath(child);

            // Equal paths are not parents. The separator added to the parent blocks matches on
            // sibling names: "C:\ab" is not a parent of "C:\abc\x", because the tested prefix is
            // "C:\ab\".
            return !parentPath.CaseInsensitiveEquals(childPath) &&
                   childPath.CaseInsensitiveStartsWith(EnsureEndingPathSeparator(parentPath));
        }

        public static bool IsParentOrEqual(string parent, string child)
        {
            var parentPath = GetUniformPath(parent);
            var childPath = GetUniformPath(child);
            return parentPath.CaseInsensitiveEquals(childPath) ||
                   childPath.CaseInsensitiveStartsWith(EnsureEndingPathSeparator(parentPath));
        }

        /// <summary>
        /// Compares the start of the path with the prefix as both are written, without making them
        /// uniform first; letter case is ignored.
        /// </summary>
        public static bool StartsWithRaw(string path, string prefix)
        {
            return path.CaseInsensitiveStartsWith(prefix);
        }

        public static bool HaveSameOrigin(string pathA, string pathB)
        {
            // True when one path contains the other or both are equal; siblings give false.
            return IsParentOrEqual(pathA, pathB) || IsParentOrEqual(pathB, pathA);
        }

        public static int GetDepth(string path)
        {
            // Counts non-empty components, including the drive: "C:\a\b" gives 3 and
            // "\\server\share" gives 2.
            return Split(path).Length;
        }

        public static bool IsUncDrive(string path)
        {
            if (path == null)
                return false;

            // Strings that parse as absolute URIs are judged by Uri.IsUnc, which is false for a
            // drive path like "C:\x". Strings that do not parse fall back to
            // Strings.UncNamePattern.
            if (!Uri.TryCreate(path, UriKind.Absolute, out var uri))
            {
                if (Regex.IsMatch(path, Strings.UncNamePattern))
                    return true;

                return false;
            }

            return uri.IsUnc;
        }

        public static bool IsSameDrive(string path1, string path2)
        {
            // Non-UNC paths are compared by their first character only, so "C:\a" and "c:\b"
            // match, and an empty non-UNC path throws ArgumentOutOfRangeException. UNC paths are
            // compared by group 2 of Strings.UncRootPattern.
            var drive1 = IsUncDrive(path1)
                ? Regex.Match(path1, Strings.UncRootPattern).Groups[2].Value
                : path1.Substring(0, 1);
            var drive2 = IsUncDrive(path2)
                ? Regex.Match(path2, Strings.UncRootPattern).Groups[2].Value
                : path2.Substring(0, 1);

            return drive1.CaseInsensitiveEquals(drive2);
        }

        public static bool IsNetworkDrive(string path)
        {
            return Implementation.IsNetworkDrive(path);
        }

        /// <summary>
        /// A drive letter as the volume settings keep it: one letter A-Z and the volume separator, e.g. "R:".
        /// </summary>
        public static bool IsValidDriveLetter(string driveLetter)
        {
            return driveLetter != null && driveLetter.Length == 2 && char.ToUpperInvariant(driveLetter[0]) >= 'A' && char.ToUpperInvariant(driveLetter[0]) <= 'Z' && driveLetter[1] == VolumeSeparatorChar;
        }

        public static bool IsDriveRoot(string path)
        {
            if (path == null)
                return false;

            // The extended-length prefix is stripped first, so the prefixed form of a root also
            // matches Strings.DriveRootPattern.
            return Regex.IsMatch(WithoutUncExtendedLengthPrefix(path), Strings.DriveRootPattern);
        }

        public static string GetRelativePath(string relativeTo, string path)
        {
            var childPath = GetUniformPath(path);
            var parentPath = GetUniformPath(relativeTo);

            // Requires path to lie under relativeTo: the relative part is cut purely by length
            // after both paths are made uniform, and one leading separator is removed. "C:\a" with
            // "C:\a\b\c.txt" gives "b\c.txt", "C:\" with "C:\x" gives "x", and equal paths give
            // empty. A path shorter than relativeTo throws.
            var relative = childPath.Substring(parentPath.Length);
            if (relative.StartsWith(string.Format("{0}", DirectorySeparatorChar)))
                relative = relative.Substring(1);

            return relative;
        }

        public static string MakeUnique(string path)
        {
            var uniquePath = path;
            var i = 2;
            // Suffixes go after any extension, and both files and directories count as taken: if
            // "f.txt" and "f.txt (2)" exist, the result is "f.txt (3)".
            while (Exists(uniquePath))
            {
                uniquePath = path + " (" + i.ToString() + ")";
                i++;
            }

            return uniquePath;
        }

        public static string CreateTempDirectory()
        {
            return Implementation.CreateTempDirectory();
        }

        public static string CreateTempFile()
        {
            return Implementation.CreateTempFile();
        }

        public static string GetTempFilePath()
        {
            return Implementation.GetTempFilePath();
        }

        public static bool HasParent(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            // Components are counted after the extended-length prefix is removed, so the prefix
            // itself never counts as a parent. Two or more components mean a parent exists. A
            // single component has one unless IsDriveRoot matches the path.
            var segments = Split(WithoutUncExtendedLengthPrefix(path));

            if (segments.Length == 0)
                return false;

            if (segments.Length > 1)
                return true;

            return !IsDriveRoot(path);
        }

        public static IEqualityComparer<string> EqualityComparer => _pathComparer;
    }
}
