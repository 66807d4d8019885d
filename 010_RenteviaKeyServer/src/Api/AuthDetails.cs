/*
 * Holds token details and turns them into one string and back: Json.NET writes the properties as
 * BSON, which is then Base64-encoded, so FromString reverses AsString.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.IO;

namespace Rentevia.KeyServer.Api
{
    public class AuthDetails
    {
        #region Properties

        /// <summary>
        /// access token
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// expiration time in seconds
        /// </summary>
        public int ExpiresIn { get; set; }

        /// <summary>
        /// refresh token
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// token type
        /// </summary>
        public string TokenType { get; set; }

        #endregion

        #region Serialization


        /// <summary>
        /// Throws FormatException if data is not valid Base64; the decoded bytes are read as one
        /// BSON document whose fields map onto the properties by name.
        /// </summary>
        public static AuthDetails FromString(string data)
        {
            byte[] buffer = Convert.FromBase64String(data);

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BsonReader reader = new BsonReader(ms))
                {
                    JsonSerializer ser = new JsonSerializer();
                    AuthDetails details = ser.Deserialize<AuthDetails>(reader);
                    return details;
                }
            }
        }

        public string AsString()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BsonWriter writer = new BsonWriter(ms))
                {
                    JsonSerializer ser = new JsonSerializer();
                    ser.Serialize(writer, this);
                }

                // Runs after the writer's using block so every written byte is in the stream;
                // MemoryStream.ToArray still works even if the writer closed the stream.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        #endregion
    }
}
