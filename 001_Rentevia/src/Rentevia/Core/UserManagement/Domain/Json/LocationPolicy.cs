/*
 * Models a JSON document read and written through Newtonsoft.Json: a LocationPolicy holds a list
 * under "locations", and each LocationPolicyEntry carries five strings under the keys shown. Every
 * property passes straight through to its backing field with no checks, so any JSON string or null
 * is stored as given.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Rentevia.Core.UserManagement.Domain.Json
{
    public class LocationPolicy
    {
        [JsonProperty("locations")]
        public List<LocationPolicyEntry> Locations
        {
            get
            {
                return _mLocations;
            }
            set
            {
                _mLocations = value;
            }
        }
        private List<LocationPolicyEntry> _mLocations;
        /// <summary>
        /// Starts with an empty list, so a policy built in code, or read from JSON with no
        /// "locations" key, has zero entries rather than null; the setter still accepts null.
        /// </summary>
        public LocationPolicy()
        {
            Locations = new List<LocationPolicyEntry>();
        }
    }
    /// <summary>
    /// No field is required: any key missing from the JSON leaves that string null.
    /// </summary>
    public class LocationPolicyEntry
    {
        [JsonProperty("windows")]
        public string Windows
        {
            get
            {
                return _mWindows;
            }
            set
            {
                _mWindows = value;
            }
        }
        [JsonProperty("macosx")]
        public string MacOsx
        {
            get
            {
                return _mMacOsx;
            }
            set
            {
                _mMacOsx = value;
            }
        }
        [JsonProperty("desktop")]
        public string Desktop
        {
            get
            {
                return _mDesktop;
            }
            set
            {
                _mDesktop = value;
            }
        }
        [JsonProperty("mobile")]
        public string Mobile
        {
            get
            {
                return _mMobile;
            }
            set
            {
                _mMobile = value;
            }
        }
        [JsonProperty("all")]
        public string All
        {
            get
            {
                return _mAll;
            }
            set
            {
                _mAll = value;
            }
        }
        private string _mWindows;
        private string _mMacOsx;
        private string _mDesktop;
        private string _mMobile;
        private string _mAll;
    }
}
