using System.Linq;
using Fenvivia.Common;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// One entry of a required or allowed locations policy: either a provider's name, which stands
    /// for all of that provider's folders, or a folder path that may hold the wildcards * and ?.
    /// </summary>
    public class LocationMatcher
    {
        public LocationMatcher(string pattern)
        {
            Pattern = pattern?.Trim();
            Valid = !string.IsNullOrEmpty(Pattern);
            // A pattern without any path separator or drive names a provider.
            AllProviderPaths = Valid && !Pattern.Any(c => Path.PathSeparatorChars.Contains(c) || c == Path.VolumeSeparatorChar);
        }

        public string Pattern { get; }

        public bool Valid { get; }

        public bool AllProviderPaths { get; }

        public bool Matches(AbstractProviderLoader provider)
        {
            return AllProviderPaths && provider != null && (provider.GetDisplayName().CaseInsensitiveEquals(Pattern) || provider.GetType().Name.CaseInsensitiveEquals(Pattern));
        }

        public bool Matches(IDesktopLocation location)
        {
            if (!Valid || location?.Path == null)
            {
                return false;
            }

            if (AllProviderPaths)
            {
                return Matches(location.Provider);
            }

            var pattern = Pattern.TrimEnd(Path.PathSeparatorChars).ToLowerInvariant();
            var path = location.Path.TrimEnd(Path.PathSeparatorChars).ToLowerInvariant();
            return path == pattern || WildcardMatcher.IsMatch(pattern, path);
        }

        public override string ToString() => Pattern;
    }
}
