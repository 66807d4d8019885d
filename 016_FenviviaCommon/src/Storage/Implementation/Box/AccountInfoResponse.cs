/*
 * Data model for Box account JSON. Json.NET maps each snake_case field onto the property named in
 * its JsonProperty attribute, so renaming a property leaves the mapping intact while changing the
 * attribute text breaks it.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.Box
{
    public class AccountInfoResponse
    {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("login")]
        public string Login { get; set; }
        /// <summary>
        /// Timestamps stay raw strings, so no date parsing happens during deserialization.
        /// </summary>
        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }
        [JsonProperty("modified_at")]
        public string ModifiedAt { get; set; }
        [JsonProperty("language")]
        public string Language { get; set; }
        /// <summary>
        /// Space and upload sizes are held as long, so byte counts above the int range deserialize
        /// without overflow.
        /// </summary>
        [JsonProperty("space_amount")]
        public long SpaceAmount { get; set; }
        [JsonProperty("space_used")]
        public long SpaceUsed { get; set; }
        [JsonProperty("max_upload_size")]
        public long MaxUploadSize { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("job_title")]
        public string JobTitle { get; set; }
        [JsonProperty("phone")]
        public string Phone { get; set; }
        [JsonProperty("address")]
        public string Address { get; set; }
        [JsonProperty("avatar_url")]
        public string AvatarUrl { get; set; }
    }
}
