/*
 * Holds the token response from the key server's sign-in. The constructor reads the four OAuth 2.0
 * token fields from an already parsed JSON dictionary, and the properties return them unchanged,
 * with setters left open for later changes. Nothing here checks, refreshes or times the tokens.
 */
namespace Rentevia.Core.KeyServer.Json
{
    using System.Collections.Generic;
    using Fenvivia.Common;

    public class KeyServerAuthentication
    {
        /// <summary>
        /// These are the key names as they appear in the token response, and the constructor reads
        /// the dictionary only through them.
        /// </summary>
        public const string ACCESS_TOKEN_JSON_KEY = "access_token";
        public const string EXPIRES_IN_JSON_KEY = "expires_in";
        public const string REFRESH_TOKEN_JSON_KEY = "refresh_token";
        public const string TOKEN_TYPE_JSON_KEY = "token_type";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string accessToken;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int expiresIn;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string refreshToken;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string tokenType;

        public KeyServerAuthentication(Dictionary<string, object> dictionary)
        {
            AccessToken = (string) dictionary.Get(KeyServerAuthentication.ACCESS_TOKEN_JSON_KEY);
            // This is an unboxing cast, so a null value or one boxed as another numeric type, such
            // as a long, makes it throw; the string casts around it just pass null through. The
            // number is kept as received, in the seconds OAuth 2.0 uses, and is not turned into an
            // expiry time.
            ExpiresIn = (int) dictionary.Get(KeyServerAuthentication.EXPIRES_IN_JSON_KEY);
            RefreshToken = (string) dictionary.Get(KeyServerAuthentication.REFRESH_TOKEN_JSON_KEY);
            TokenType = (string) dictionary.Get(KeyServerAuthentication.TOKEN_TYPE_JSON_KEY);
        }

        public string AccessToken
        {
            get
            {
                return accessToken;
            }

            set
            {
                accessToken = value;
            }
        }

        public int ExpiresIn
        {
            get
            {
                return expiresIn;
            }

            set
            {
                expiresIn = value;
            }
        }

        public string RefreshToken
        {
            get
            {
                return refreshToken;
            }

            set
            {
                refreshToken = value;
            }
        }

        public string TokenType
        {
            get
            {
                return tokenType;
            }

            set
            {
                tokenType = value;
            }
        }
    }
}
