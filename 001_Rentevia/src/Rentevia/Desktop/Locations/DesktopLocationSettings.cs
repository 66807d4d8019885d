using System.Collections.Generic;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// The stored locations, kept in the settings folder. The list is replaced as a whole on every
    /// save, so it raises no change notification of its own.
    /// </summary>
    public class DesktopLocationSettings : SecObservableObject, ISettings
    {
        public DesktopLocationSettings()
        {
            Reset();
        }

        public string Id => "desktopLocationSettings";

        public bool Encrypted => false;

        [JsonProperty("storedDesktopLocations")]
        public List<IDesktopLocation> StoredDesktopLocations { get; set; }

        public void Reset()
        {
            StoredDesktopLocations = new List<IDesktopLocation>();
        }
    }
}
