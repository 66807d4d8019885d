/*
 * Holds one key group. Its id, key strings, name, hash and type map to JSON names. Member links,
 * flags and the owning organization are marked JsonIgnore, so they exist only at run time and are
 * filled in outside this class.
 */
namespace Rentevia.KeyServer
{
    using Rentevia.Core.IKeyServer;
    using Rentevia.Core.ISessions;
    using Rentevia.KeyServer.Api;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class KeyServerGroup : IKeyServerGroup
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("publicKey")]
        public string PublicKeyString { get; set; }

        [JsonProperty("privateKey")]
        public string EncryptedPrivateKeyString { get; set; }

        [JsonProperty("aesKey")]
        public string EncryptedAesKeyString { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("hash")]
        public string Hash { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Ignored by serialization, so this list is empty after deserializing until code assigns
        /// it.
        /// </summary>
        [JsonIgnore]
        public List<IKeyServerMembership> Member { get; set; }

        [JsonIgnore]
        public bool Modfied { get; set; }

        [JsonIgnore]
        public bool IsOwnedByCurrentKeyHolder { get; set; }

        /// <summary>
        /// Unlike Member, this list has no JsonIgnore, so Newtonsoft writes and reads it under its
        /// own property name.
        /// </summary>
        public List<IKeyServerMembership> GroupMembership { get; set; }

        [JsonIgnore]
        public bool HasGroupMemberships { get; set; }

        [JsonIgnore]
        public IKeyServerOrganization Organization { get; set; }
    }
}
