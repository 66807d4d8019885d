/*
 * Holds one key server user: identity fields, key strings, salt and KDF iteration count, country,
 * account type and a password hash, each mapped to a JSON name. Group memberships, organization,
 * policies and the change and expiry flags are marked JsonIgnore, so they exist only at run time.
 */
namespace Rentevia.KeyServer
{
    using Rentevia.Core.IKeyServer;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class KeyServerUser : IKeyServerUser
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("publicKey")]
        public string PublicKeyString { get; set; }

        [JsonProperty("privateKey")]
        public string EncryptedPrivateKeyString { get; set; }

        [JsonProperty("aesKey")]
        public string EncryptedAesKeyString { get; set; }

        [JsonProperty("organizationKey")]
        public string EncryptedOrganizationKeyString { get; set; }

        [JsonProperty("firstname")]
        public string Firstname { get; set; }

        [JsonProperty("lastname")]
        public string Lastname { get; set; }

        /// <summary>
        /// Email is read and written under the JSON name "username", not "email".
        /// </summary>
        [JsonProperty("username")]
        public string Email { get; set; }

        /// <summary>
        /// The salt and iteration count are serialized with the user, so both travel with the
        /// stored record.
        /// </summary>
        [JsonProperty("salt")]
        public string SaltString { get; set; }

        [JsonProperty("kdfIterations")]
        public int KdfIterations { get; set; }

        /// <summary>
        /// This flag and the lists below are ignored by serialization and keep their defaults,
        /// false or null, until code sets them.
        /// </summary>
        [JsonIgnore]
        public bool HasGroupMemberships { get; set; }

        [JsonIgnore]
        public List<IKeyServerMembership> GroupMembership { get; set; }

        [JsonIgnore]
        public IKeyServerOrganization Organization { get; set; }

        [JsonIgnore]
        public List<IKeyServerPolicy> Policies { get; set; }

        [JsonIgnore]
        public bool HasChanges { get; set; }

        /// <summary>
        /// The region name is read and written under the JSON name "country".
        /// </summary>
        [JsonProperty("country")]
        public string TwoLetterIsoRegionName { get; set; }

        [JsonIgnore]
        public bool Verified { get; set; }

        [JsonIgnore]
        public bool KeyExpired { get; set; }

        [JsonIgnore]
        public bool PasswordExpired { get; set; }

        [JsonProperty("accountType")]
        public string AccountType { get; set; }

        /// <summary>
        /// The hash is serialized under the JSON name "password", so the stored record holds it
        /// under that key.
        /// </summary>
        [JsonProperty("password")]
        public string PasswordHash { get; set; }
    }
}
