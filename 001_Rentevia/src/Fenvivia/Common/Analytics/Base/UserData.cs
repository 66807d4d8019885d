/*
 * Holds per-session user and device fields that serialize to JSON under fixed keys. Construction
 * creates a fresh random session id, and Copy duplicates every field, including that id, into a
 * new instance.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Pipe;
using System;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Analytics.Base
{
    public class UserData
    {
        public UserData()
        {
            // Base64 of 16 bytes gives a 24-character id. The setter is private, so only
            // construction and Copy assign it.
            SessionId = Convert.ToBase64String(Cryptography.Random.GetBytes(16));
        }

        [JsonProperty("sessionId")]
        public string SessionId { get; private set; }

        /// <summary>
        /// SecEncryptedProperty marks this string for Encryptor, which replaces it in place with a
        /// Base64 ciphertext when it reaches this object.
        /// </summary>
        [JsonProperty("userId"), SecEncryptedProperty]
        public string UserId { get; set; }

        [JsonProperty("deviceId"), SecEncryptedProperty]
        public string DeviceId { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("clientId")]
        public string ClientId { get; set; }

        [JsonProperty("bcVersion")]
        public string AppVersion { get; set; }

        [JsonProperty("accountType")]
        public string AccountType { get; set; }

        public UserData Copy() => new UserData
        {
            ClientId = ClientId, AppVersion = AppVersion, DeviceId = DeviceId,
            Platform = Platform, SessionId = SessionId, UserId = UserId, AccountType = AccountType
        };
    }
}
