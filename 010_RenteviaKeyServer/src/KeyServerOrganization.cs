/*
 * Holds one organization's identity, key strings and user list, with the JSON names its stored
 * fields map to.
 */
namespace Rentevia.KeyServer
{
    using Rentevia.Core.IKeyServer;
    using Rentevia.Core.ISessions;
    using Rentevia.KeyServer.Api;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    public class KeyServerOrganization : IKeyServerOrganization
    {
        /// <summary>
        /// Sets only id, name and public key; the encrypted keys, users, salt and iteration count
        /// keep their defaults of null or 0.
        /// </summary>
        public KeyServerOrganization(string id, string name, string publicKey)
        {
            this.Id = id;
            this.Name = name;
            this.PublicKeyString = publicKey;
        }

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

        [JsonIgnore]
        public List<IKeyServerUser> Users { get; set; }

        /// <summary>
        /// Salt and KdfIterations carry no JsonProperty, so Newtonsoft uses the property names
        /// themselves for them.
        /// </summary>
        public string Salt { get; set; }

        public int KdfIterations { get; set; }
    }
}
