/*
 * Holds latitude, longitude and altitude read from the "location" object of a File. All three are
 * plain doubles, so a missing key gives 0.0, which cannot be told apart from a real 0 such as a
 * point on the equator. No ranges are checked.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Location
    {
        private double latitude;

        private double longitude;

        private double altitude;

        [JsonProperty("latitude")]
        public double Latitude
        {
            get
            {
                return this.latitude;
            }
            set
            {
                this.latitude = value;
            }
        }

        [JsonProperty("longitude")]
        public double Longitude
        {
            get
            {
                return this.longitude;
            }
            set
            {
                this.longitude = value;
            }
        }

        [JsonProperty("altitude")]
        public double Altitude
        {
            get
            {
                return this.altitude;
            }
            set
            {
                this.altitude = value;
            }
        }
    }
}
