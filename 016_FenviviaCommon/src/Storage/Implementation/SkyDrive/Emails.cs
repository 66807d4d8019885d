/*
 * Holds the email addresses of a profile as read from JSON. Newtonsoft.Json maps each lowercase
 * key, such as "preferred" or "business", onto one string property through its JsonProperty
 * attribute. Each property only stores and returns its backing field, with no checks, so a key
 * missing from the JSON leaves that property null.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Emails
    {
        private string preferred;

        private string account;

        private string personal;

        private string business;

        private string other;

        /// <summary>
        /// The attribute string, not the property name, decides which JSON key is read. Renaming
        /// the C# property keeps the binding, but changing the attribute text stops the key from
        /// matching.
        /// </summary>
        [JsonProperty("preferred")]
        public string Preferred
        {
            get
            {
                return this.preferred;
            }
            set
            {
                this.preferred = value;
            }
        }

        [JsonProperty("account")]
        public string Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value;
            }
        }

        [JsonProperty("personal")]
        public string Personal
        {
            get
            {
                return this.personal;
            }
            set
            {
                this.personal = value;
            }
        }

        [JsonProperty("business")]
        public string Business
        {
            get
            {
                return this.business;
            }
            set
            {
                this.business = value;
            }
        }

        [JsonProperty("other")]
        public string Other
        {
            get
            {
                return this.other;
            }
            set
            {
                this.other = value;
            }
        }
    }
}
