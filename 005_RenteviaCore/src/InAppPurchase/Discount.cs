/*
 * Carries a discount percentage and code, created directly or deserialized from JSON by
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Rentevia.Core.InAppPurchase
{
    public class Discount
    {
        /// <summary>
        /// Newtonsoft.Json creates instances here, then sets both properties.
        /// </summary>
        [JsonConstructor]
        private Discount()
        {
        }

        public Discount(int percent, string code)
        {
            Percent = percent;
            Code = code;
        }

        [JsonProperty("percentValue")]
        public int Percent { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
