/*
 * Holds phone entries of a profile. Personal and Business are strings, while Mobile is typed
 * object, so Newtonsoft.Json stores whatever token arrives there (a string, a number or a JObject)
 * and callers must test its runtime type.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Phones
    {
        private string personal;

        private string business;

        private object mobile;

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

        [JsonProperty("mobile")]
        public object Mobile
        {
            get
            {
                return this.mobile;
            }
            set
            {
                this.mobile = value;
            }
        }
    }
}
