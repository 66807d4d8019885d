/*
 * Holds an address as six strings bound to the keys "street", "street_2", "city", "state",
 * "postal_code" and "region". Each property only stores and returns its field, and any absent key
 * leaves its value null.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Personal
    {
        private string street;

        private string street2;

        private string city;

        private string state;

        private string postalCode;

        private string region;

        [JsonProperty("street")]
        public string Street
        {
            get
            {
                return this.street;
            }
            set
            {
                this.street = value;
            }
        }

        /// <summary>
        /// The JSON key has an underscore while the property name does not, so the attribute string
        /// alone decides what is read; the same holds for PostalCode.
        /// </summary>
        [JsonProperty("street_2")]
        public string Street2
        {
            get
            {
                return this.street2;
            }
            set
            {
                this.street2 = value;
            }
        }

        [JsonProperty("city")]
        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
            }
        }

        [JsonProperty("state")]
        public string State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        [JsonProperty("postal_code")]
        public string PostalCode
        {
            get
            {
                return this.postalCode;
            }
            set
            {
                this.postalCode = value;
            }
        }

        /// <summary>
        /// Region and State are kept separately, with no check that either is set or that they
        /// agree.
        /// </summary>
        [JsonProperty("region")]
        public string Region
        {
            get
            {
                return this.region;
            }
            set
            {
                this.region = value;
            }
        }
    }
}
