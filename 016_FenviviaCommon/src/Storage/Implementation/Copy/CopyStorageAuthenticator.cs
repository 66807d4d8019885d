/*
 * Runs a three-step token flow for Copy storage and then signs later requests with its result.
 * Init fetches a request token and secret with a signed GET, then opens a web view on a URL built
 * from that token. The web view's callback goes to the two-argument RequestAccessToken, which
 * reads the returned URL's parameters and either trades them for an access token and secret or
 * reports cancel or error. The access pair is kept in OAuthToken and OAuthSecret, serialized under
 * their JSON names, and AddAuthorization signs each later request with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.Copy
{
    /// <summary>
    /// Authenticator for Copy storage.
    /// </summary>
    public class CopyStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
	    /// <summary>
	    /// ClientId and ClientSecret are the first and second entries of the key array for this
	    /// type, read once when the type initializes.
	    /// </summary>
	    public static readonly string ClientId = ApiKeys.GetKey(typeof(CopyStorageAuthenticator))[0];
	    public static readonly string ClientSecret = ApiKeys.GetKey(typeof(CopyStorageAuthenticator))[1];

	    private static string ApiUrl = EncryptedStrings.Get(-691972962);

        public CopyStorageAuthenticator()
        {
        }

        private IStorageOperator operatorInstance;

        /// <summary>
        /// Secret used to permit access to a user's account.
        /// </summary>
        [JsonProperty("accessSecret")]
        public string OAuthSecret { get; private set; }

        /// <summary>
        /// Uniquely identifies a user and provides level of authentication.
        /// </summary>
        [JsonProperty("accessToken")]
        public string OAuthToken { get; private set; }

        /// <summary>
        /// Results come back through the OnAuthentication callbacks, not as a return value; only a
        /// missing or empty request token pair throws here.
        /// </summary>
        public override void Init(CancellationToken cancellationToken)
        {
            string[] requestTokens = GetRequestTokens();
            if (requestTokens == null)
            {
                throw new CloudStorageException(EncryptedStrings.Get(-691973208));
            }

            string oAuthToken = requestTokens[0];
            string oAuthTokenSecret = requestTokens[1];
            if (string.IsNullOrEmpty(oAuthToken) || string.IsNullOrEmpty(oAuthTokenSecret))
            {
                throw new CloudStorageException(EncryptedStrings.Get(-691973208));
            }

            string url = string.Format(EncryptedStrings.Get(-691973236), oAuthToken);
            // The predicate decides which navigated URLs end the web view; the callback's value
            // goes in as the URL argument of RequestAccessToken, with the request-token secret as
            // the second argument.
            StorageService.StorageAuthCredentialsDelegate.ShowWebView(url, url2 => url2.Contains(EncryptedStrings.Get(-691973502)) || url2.Contains(EncryptedStrings.Get(-691973421)),
                verifier => RequestAccessToken(verifier, oAuthTokenSecret));
        }

        /// <summary>
        /// Returns the token and secret from the response, or null when the body is empty.
        /// </summary>
        public string[] GetRequestTokens()
        {
            var sauce = string.Format(EncryptedStrings.Get(-691973170), EncryptedStrings.Get(-691973158), Uri.EscapeDataString(EncryptedStrings.Get(-691973619)));
            string authorizationHeader = CopyAuthorizationHeader.CreateForRequest(EncryptedStrings.Get(-691973502), ClientId, ClientSecret, sauce);
            var request = new HttpRequest(HttpMethod.GET,sauce );
            request.AddHeader(EncryptedStrings.Get(-691978170), authorizationHeader);
            IHttpClient httpClient = HttpClientFactory.Create(null, true);
            IHttpResponse response = httpClient.Execute(request, default(CancellationToken));
            // The cast assumes string content; any other content type throws InvalidCastException.
            string responseString = ((StringContent) response.Content).ContentString;
            if (!string.IsNullOrEmpty(responseString))
            {
                // Parses the body as '&'-separated key=value pairs without unescaping, so
                // "a=1&b=2" gives {a:1, b:2}. A pair with no '=' throws IndexOutOfRangeException,
                // a repeated key throws ArgumentException, and a missing expected key throws
                // KeyNotFoundException when it is read below.
                var dictResponse = responseString.Split('&').Select(x => x.Split('=')).ToDictionary(x => x[0], x => x[1]);
                string oAuthToken = dictResponse[EncryptedStrings.Get(-691972943)];
                string oAuthTokenSecret = dictResponse[EncryptedStrings.Get(-691973395)];
                return new[] {oAuthToken, oAuthTokenSecret};
            }
            return null;
        }

        /// <summary>
        /// Only when both expected parameters are present does the flow go on to the token
        /// exchange; otherwise a marker in the URL marks a cancel, and anything else is an error.
        /// </summary>
        private void RequestAccessToken(string url, string verifier)
        {
            var parameters = HttpUtils.UrlToParameterDictionary(url);

            if (parameters.ContainsKey(EncryptedStrings.Get(-691972943)) && parameters.ContainsKey(EncryptedStrings.Get(-691972989)))
            {
                string oAuthToken = parameters[EncryptedStrings.Get(-691972943)];
                string accessVerifier = parameters[EncryptedStrings.Get(-691972989)];
                RequestAccessToken(oAuthToken, accessVerifier, verifier);
            }
            else if (url.Contains(EncryptedStrings.Get(-691973436)))
            {
                OnAuthenticationCancelled();
            }
            else
            {
                OnAuthenticationError();
            }
        }

        /// <summary>
        /// Exchanges the token and verifiers for the access pair, parsing the response as
        /// GetRequestTokens does. Empty values raise an error and leave the stored pair unchanged.
        /// </summary>
        private void RequestAccessToken(string oAuthToken, string accessVerifier, string verifier)
        {
            var request = new HttpRequest(HttpMethod.GET, ApiUrl);
            string authHeader = CopyAuthorizationHeader.CreateForAccess(ClientId, ClientSecret, oAuthToken, verifier, accessVerifier);
            request.AddHeader(EncryptedStrings.Get(-691978170),authHeader);
            IHttpClient httpClient = HttpClientFactory.Create(null, true);
            IHttpResponse response = httpClient.Execute(request, default(CancellationToken));
            string responseString = ((StringContent) response.Content).ContentString;
            Dictionary<string, string> result = responseString.Split('&').Select(x => x.Split('=')).ToDictionary(x => x[0], x => x[1]);
            string factoryKey = result[EncryptedStrings.Get(-691972943)];
            string factorySecret = result[EncryptedStrings.Get(-691973395)];
            if (string.IsNullOrEmpty(factorySecret) || string.IsNullOrEmpty(factoryKey))
            {
                OnAuthenticationError();
                return;
            }
            // Both values are set before OnAuthenticationSuccess, so its handlers already see the
            // new credentials.
            this.OAuthToken = factoryKey;
            this.OAuthSecret = factorySecret;
            OnAuthenticationSuccess();
        }

        public AuthenticatorType Type => AuthenticatorType.Copy;

        /// <summary>
        /// Built on first use and reused; JsonIgnore keeps it out of the serialized state.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => operatorInstance ?? (operatorInstance = new CopyStorageOperator(this));

        /// <summary>
        /// The header is computed from the request's URL and method, so both must be final before
        /// this runs.
        /// </summary>
        protected internal override void AddAuthorization(HttpRequest request)
        {
            string header = CopyAuthorizationHeader.CreateForREST(ClientId, ClientSecret, OAuthToken, OAuthSecret, request.Url, request.Method);
            request.AddHeader(EncryptedStrings.Get(-691978170), header);
        }

        /// <summary>
        /// Refreshing repeats the whole interactive flow, web view included.
        /// </summary>
        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            Init(cancellationToken);
        }
    }
}
