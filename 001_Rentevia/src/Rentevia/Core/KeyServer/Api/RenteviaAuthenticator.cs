/*
 * Holds one user's OAuth access and refresh tokens and calls the key server's token and unlink
 * endpoints. The public constructor unpacks stored credentials and server settings into the second
 * constructor. That constructor builds the HTTP client and a RenteviaOperator that shares the
 * client and calls back into this object. The operator uses this object for the bearer header and,
 * when a request returns 401, for Refresh. Refresh and AuthenticatePassword both go through Grant,
 * which replaces both tokens on success and reports them through OnTokensChanged. Unlink clears
 * both tokens without calling that callback.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer.Json;

using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Serialization;

using static Fenvivia.Common.Http.HttpUtils;

namespace Rentevia.Core.KeyServer.Api
{
    public class RenteviaAuthenticator
    {
        private string _accessToken;
        private string _refreshToken;

        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _authorizeUrl;
        private readonly string _baseUrl;
        private readonly string _accept_language;
        private readonly IHttpClient _httpClient;

        /// <summary>
        /// Assigned through the write-only OnTokensChanged property. While it is unset, token
        /// changes are simply not reported.
        /// </summary>
        private Action<string, string> _onTokensChanged;

        /// <summary>
        /// The authorize URL is the app URL joined with the authorize subpath. Note the argument
        /// order: refresh token first, then access token, matching the second constructor.
        /// </summary>
        public RenteviaAuthenticator(UserCredentials userCredentials, ApplicationServer applicationServer, bool runOffline)
            : this(userCredentials.RefreshToken, userCredentials.AccessToken, applicationServer.ClientId, applicationServer.ClientSecret, UrlCombine(applicationServer.AppUrl, Settings.AuthorizeSubpath), applicationServer.ApiUrl, applicationServer.WhisplyUrl, applicationServer.WhisplyClientId, userCredentials.ClientState, runOffline)
        {
        }

        [Obsolete("Test constructor. Use other constructor in production")]
        public RenteviaAuthenticator(string refreshToken, string accessToken, string clientId, string clientSecret, string authorizeUrl, string baseUrl, string whisplyUrl, string whisplyClientId, string clientState, bool runOffline)
        {
            _refreshToken = refreshToken;
            _accessToken = accessToken;
            // The same client instance is handed to the operator below, so both share the ETag
            // cache and the offline setting.
            _httpClient = new HttpClient(SecEtagCache.Current, runOffline);
            _clientId = clientId;
            _clientSecret = clientSecret;
            _authorizeUrl = authorizeUrl;
            _baseUrl = baseUrl;
            // The language is captured once here. Later culture changes do not affect requests
            // built by this class, although the operator reads the culture on every request.
            _accept_language = Fenvivia.Common.Helpers.EnvironmentUtils.CurrentCulture.TwoLetterISOLanguageName;

            // Passing this instance lets the operator add the bearer header and trigger a refresh
            // without holding the tokens itself.
            Operator = new RenteviaOperator(this, authorizeUrl, baseUrl, whisplyUrl, whisplyClientId, clientState, _httpClient);
        }


        public RenteviaOperator Operator { get; private set; }

        public Action<string, string> OnTokensChanged { set => _onTokensChanged = value; }


        /// <summary>
        /// Reads _accessToken at call time. Calling this again after Refresh therefore puts the new
        /// token on the request.
        /// </summary>
        public void AddAuthorization(HttpRequest request)
        {
            request.AddHeader(HttpConstants.Authorization, HttpConstants.AuthorizationBearer + _accessToken);
        }

        public void Refresh(CancellationToken cancellationToken)
        {
            // The refresh grant sends the current refresh token. Grant then overwrites both
            // tokens, so a rotated refresh token from the server is kept for the next refresh.
            Grant(new Dictionary<string, string> { { Settings.GrantType, Settings.RefreshToken }, { Settings.RefreshToken, _refreshToken }, { Settings.ClientId, _clientId }, { Settings.ClientSecret, _clientSecret } }, cancellationToken);
        }

        /// <summary>
        /// The OAuth password grant, which signs a user in with e-mail and password hash; its tokens
        /// replace the held ones as a refresh's do.
        /// </summary>
        public void AuthenticatePassword(string username, string passwordHash, CancellationToken cancellationToken)
        {
            Grant(new Dictionary<string, string> { { Settings.GrantType, Settings.Password }, { Settings.Username, username }, { Settings.Password, passwordHash }, { Settings.ClientId, _clientId }, { Settings.ClientSecret, _clientSecret } }, cancellationToken);
        }

        private void Grant(Dictionary<string, string> parameters, CancellationToken cancellationToken)
        {
            // Builds a form-encoded POST to the token path under the API base URL, not under the
            // authorize URL.
            var request = Request(HttpMethod.POST, UrlCombine(_baseUrl, Settings.OAuthTokenSubPath), parameters);

            // Cancellation is checked on both sides of the network call. A cancel that arrives
            // after the server answers skips storing the returned tokens.
            cancellationToken.ThrowIfCancellationRequested();

            var response = _httpClient.Execute(request, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // On 200, the body is read as token JSON. On 404, the status name is used as both
            // error and description instead of parsing the body. Any other status is parsed as a
            // KeyServerError JSON body.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var keyServerAuthentication = new KeyServerAuthentication(JsonParser.Instance.ReadDictionary(((StringContent)response.Content).ContentString));
                _refreshToken = keyServerAuthentication.RefreshToken;
                _accessToken = keyServerAuthentication.AccessToken;

                // Runs after both fields are assigned, so the callback sees a consistent pair. Its
                // arguments are access token first, then refresh token.
                TokensChanged(_accessToken, _refreshToken);
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new SecApiException(response.StatusCode, System.Net.HttpStatusCode.NotFound.ToString(), System.Net.HttpStatusCode.NotFound.ToString(), null);
            }
            else
            {
                var error = new KeyServerError(JsonParser.Instance.ReadDictionary(((StringContent)response.Content).ContentString));
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        /// <summary>
        /// Revokes this device's refresh token on the server. On 200, both tokens become null
        /// locally, so AddAuthorization sends no usable token afterwards.
        /// </summary>
        public void Unlink(CancellationToken cancellationToken)
        {
            var request = Request(HttpMethod.POST, UrlCombine(_baseUrl, Settings.UnlinkSubpath),
                new Dictionary<string, string>
                {
                    {Settings.RefreshToken, _refreshToken },
                    {Settings.ClientId, _clientId },
                    {Settings.ClientSecret, _clientSecret }
                });

            cancellationToken.ThrowIfCancellationRequested();

            var response = _httpClient.Execute(request, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                _accessToken = null;
                _refreshToken = null;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new SecApiException(response.StatusCode, System.Net.HttpStatusCode.NotFound.ToString(), System.Net.HttpStatusCode.NotFound.ToString(), null);
            }
            else
            {
                var error = new KeyServerError(JsonParser.Instance.ReadDictionary(((StringContent)response.Content).ContentString));
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        /// <summary>
        /// Token and unlink calls accept JSON but send form-encoded parameters. The form body
        /// replaces any content, so every parameter travels in the body rather than the URL.
        /// </summary>
        private HttpRequest Request(HttpMethod httpMethod, string url, Dictionary<string, string> parameters)
        {
            var request = new HttpRequest(httpMethod, url);
            request.AddHeader(HttpConstants.Accept, HttpConstants.ContentApplicationJson);
            request.AddHeader(HttpConstants.AcceptLanguage, _accept_language);
            request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);
            request.AddHeader(HttpConstants.UserAgent, GetRenteviaUserAgent());
            request.Content = new FormDataContent(parameters);
            return request;
        }

        private void TokensChanged(string accessToken, string refreshToken)
        {
            _onTokensChanged?.Invoke(accessToken, refreshToken);
        }
    }
}
