/*
 * Links one key holder to one group and carries that membership's encrypted key string. The stored
 * fields map to JSON names, and the Group reference stays out of serialization.
 */
namespace Rentevia.KeyServer
{
    using Rentevia.Core.IKeyServer;
    using Rentevia.Core.ISessions;
    using Rentevia.KeyServer.Api;
    using Newtonsoft.Json;

    public class KeyServerMembership : IKeyServerMembership
    {
        /// <summary>
        /// Copies each argument into its matching property; the key string is stored as given,
        /// still encrypted.
        /// </summary>
        public KeyServerMembership(string id, string keyholderId, string groupId, string enctypedMemberShipKey, string type)
        {
            this.Id = id;
            this.KeyholderId = keyholderId;
            this.GroupId = groupId;
            this.EncryptedMembershipKey = enctypedMemberShipKey;
            this.Type = type;
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("keyHolderId")]
        public string KeyholderId { get; set; }

        [JsonProperty("groupId")]
        public string GroupId { get; set; }

        [JsonProperty("membershipKey")]
        public string EncryptedMembershipKey { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until code links the membership to
        /// its group object.
        /// </summary>
        [JsonIgnore]
        public IKeyServerGroup Group { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
