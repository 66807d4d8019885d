/*
 * Builds one analytics record per storage provider from a list of desktop locations, counting how
 * many of that provider's locations are enabled and how many are disabled, then hands each record
 * to Activity.TrackChange. Track groups locations in a dictionary keyed by provider name. It
 * creates a zeroed record the first time a name appears and bumps one counter per location.
 * Records are sent only after the whole list has been counted, so each carries its final totals,
 * and any exception along the way is logged instead of rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Rentevia.Desktop.Locations;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Analytics
{
    public class DesktopLocationActivity : ActivityData
    {
        [JsonConstructor]
        protected DesktopLocationActivity()
        {
        }

        public DesktopLocationActivity(string provider, int enabledLocations, int disabledLocations)
        {
            // Removes every ".Directory" substring, so "X.Directory" becomes "X" and Name then
            // yields "LocationX"; a null provider makes Regex.Replace throw.
            provider = Regex.Replace(provider, @"\.Directory", string.Empty);

            Provider = provider;
            EnabledLocations = enabledLocations;
            DisabledLocations = disabledLocations;
        }

        [JsonProperty("provider")]
        public string Provider { get; set; }

        [JsonProperty("enabledLocations")]
        public int EnabledLocations { get; set; }

        [JsonProperty("disabledLocations")]
        public int DisabledLocations { get; set; }

        public override string Name => $"Location{Provider}";

        public static void Track(List<IDesktopLocation> desktopLocations)
        {
            try
            {
                var userProviders = new Dictionary<string, DesktopLocationActivity>();
                foreach (var location in desktopLocations)
                {
                    // Locations that are not providers are all counted together under the single
                    // key "LocalDrive".
                    var providerName = location.IsProvider ? location.Provider.GetName() : "LocalDrive";

                    if (!userProviders.TryGetValue(providerName, out var locationActivity))
                    {
                        locationActivity = new DesktopLocationActivity(providerName, 0, 0);
                        userProviders[providerName] = locationActivity;
                    }

                    if (location.Enabled)
                    {
                        locationActivity.EnabledLocations++;
                    }
                    else
                    {
                        locationActivity.DisabledLocations++;
                    }
                }

                foreach (var provider in userProviders.Values)
                {
                    Activity.TrackChange(provider);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so an error while counting or tracking never reaches
                // the caller as an exception.
                Log.Analytics.Error("Error while determining which cloud provider locations are linked", new object[0]);
                Log.Analytics.Error(ex);
            }
        }
    }
}
