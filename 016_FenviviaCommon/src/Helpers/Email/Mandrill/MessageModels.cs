using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fenvivia.Common.Helpers.Email.Mandrill
{
    public class Message
    {
        public Message() { }
        [JsonProperty("from_email")]
        public string From { get; set; }
        [JsonProperty("to")]
        public List<To> To { get; set; }
        [JsonProperty("subject")]
        public string Subject { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("attachments")]
        public List<Attachment> Attachments { get; set; }
    }

    public class To
    {
        public To() { }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
