/*
 * JSON request models for the Mandrill API: an API key paired with a message, and an attachment
 * with type, name and content. Newtonsoft.Json serialises them under lowercase property names.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Helpers.Email.Mandrill
{
	public class ApiMessage
	{
		public ApiMessage() { }
		[JsonProperty("key")]
		public string Key { get; set; }
		[JsonProperty("message")]
		public Message Message { get; set; }
	}

    public class Attachment
    {
        public Attachment() { }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("content")]
        public string Content { get; set; }
    }
}
