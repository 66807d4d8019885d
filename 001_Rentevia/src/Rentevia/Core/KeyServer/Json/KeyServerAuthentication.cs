/*
 * Holds the fields of a token response, read from a parsed JSON dictionary under the access_token,
 * expires_in, refresh_token and token_type keys.
 */
using System.Collections.Generic;
using Fenvivia.Common;


namespace Rentevia.Core.KeyServer.Json
{
    public class KeyServerAuthentication
    {
        public string AccessToken { get; set; }
        public int ExpiresIn { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }

        public const string ACCESS_TOKEN_JSON_KEY = "access_token";
        public const string EXPIRES_IN_JSON_KEY = "expires_in";
        public const string REFRESH_TOKEN_JSON_KEY = "refresh_token";
        public const string TOKEN_TYPE_JSON_KEY = "token_type";

        public KeyServerAuthentication(Dictionary<string, object> dictionary)
        {
            AccessToken = (string)dictionary.Get(ACCESS_TOKEN_JSON_KEY);
            // Unboxing to int requires a boxed int; null or another numeric type makes this line
            // throw.
            ExpiresIn = (int)dictionary.Get(EXPIRES_IN_JSON_KEY);
            RefreshToken = (string)dictionary.Get(REFRESH_TOKEN_JSON_KEY);
            TokenType = (string)dictionary.Get(TOKEN_TYPE_JSON_KEY);
        }
    }
}
