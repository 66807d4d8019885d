using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Cryptography.Random;
using System;

namespace Fenvivia.Common.Analytics.Base
{
    /// <summary>
    /// Per-session data attached to each activity; properties marked SecEncryptedProperty are
    /// handled separately from the plain ones.
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// Session identifier. It is always changing on application restart.
        /// </summary> 
        [JsonProperty(PropertyName = "sessionId")]
        public string SessionId { get; private set; }

        /// <summary>
        /// User identifier.
        /// </summary> 
        [SecEncryptedProperty]
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// Device identifier.
        /// </summary> 
        [SecEncryptedProperty]
        [JsonProperty(PropertyName = "deviceId")]
        public string DeviceId { get; set; }


        /// <summary>
        /// Platform identifier. Where the product is running. 
        /// </summary>
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        /// <summary>
        /// Product identifier. Which product is installed producing this activity.
        /// </summary>
        [JsonProperty(PropertyName = "clientId")]
        public string ClientId { get; set; }

        /// <summary>
        /// Application version. Which version of the product was installed producing this activity.
        /// </summary>
        [JsonProperty(PropertyName = "bcVersion")]
        public string AppVersion { get; set; }

        /// <summary>
        /// Account type identifier. Shows if currently a administrator or user account is logged in.
        /// </summary>
        [JsonProperty(PropertyName = "accountType")]
        public string AccountType { get; set; }


        /// <summary>
        /// Each instance gets a new random session id from 16 random bytes, which Base64 encodes to
        /// 24 characters.
        /// </summary>
        public UserData()
        {
            SessionId = Convert.ToBase64String(Implementation.GetBytes(16));
        }

        /// <summary>
        /// Keeps the same SessionId so a copy stays in the same session; a new UserData would draw
        /// a fresh id.
        /// </summary>
        public UserData Copy() =>
            new UserData()
            {
                ClientId = ClientId,
                AppVersion = AppVersion,
                DeviceId = DeviceId,
                Platform = Platform,
                SessionId = SessionId,
                UserId = UserId,
                AccountType =AccountType
            };

    }
}
