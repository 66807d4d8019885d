using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Desktop.Locations
{
    public partial class DesktopLocationManager
    {
        /// <summary>
        /// The stored locations a policy entry names. A required entry that names no existing
        /// location is reported as missing: the whole provider when it names a provider, else the
        /// folder (with the provider whose location is gone, if one is known).
        /// </summary>
        private List<IDesktopLocation> GetMatchingDesktopLocations(LocationMatcher matcher, bool required)
        {
            var matching = StoredDesktopLocations.Where(matcher.Matches).ToList();

            if (required && !matching.Any(x => x.Exists()))
            {
                var providerLoader = IsValidProviderPath(matcher.Pattern)
                    ? AbstractProviderLoader.GetProviders().FirstOrDefault(matcher.Matches)
                    : matching.FirstOrDefault(x => x.IsProvider)?.Provider;

                if (providerLoader != null)
                {
                    RecordMissingLocation(providerLoader, matcher);
                }
                else
                {
                    RecordMissingLocation(matcher);
                }
            }

            return matching;
        }
    }
}
