/*
 * Holds a device's access and refresh tokens together with the client credentials, and calls the
 * key server's token endpoints. AddAuthorization puts the current access token on outgoing
 * requests. Refresh posts the refresh token with the client id and secret; on a 200 reply it
 * replaces both tokens from the JSON body and reports them through OnTokensChanged. Unlink posts
 * the refresh token and clears both tokens on a 200 reply. Any other status becomes a
 * SecApiException.
 */
using System;
using System.Net;
using System.Threading;
using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common.Exceptions;
using Fenvivia.Common.Extensions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;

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

        private readonly string _language;

        private readonly IHttpClient _client;

        /// <summary>
        /// Maps the stored user credentials and server settings onto the full constructor; the
        /// authorize URL is AppUrl combined with a fixed path segment.
        /// </summary>
        public RenteviaAuthenticator(UserCredentials userCredentials, ApplicationServer applicationServer, bool runOffline) : this(userCredentials.RefreshToken, userCredentials.AccessToken, applicationServer.ClientId,
            applicationServer.ClientSecret, HttpUtils.UrlCombine(applicationServer.AppUrl, p.es(1621397829)), applicationServer.ApiUrl,
            applicationServer.WhisplyUrl, applicationServer.WhisplyClientId, userCredentials.ClientState, runOffline)
        {

        }

        [Obsolete("Test constructor. Use other constructor in production")]
        public RenteviaAuthenticator(string refreshToken, string accessToken, string clientId,
            string clientSecret, string authorizeUrl, string baseUrl, string whisplyUrl,
            string whisplyClientId, string clientState, bool runOffline)
        {
            _refreshToken = refreshToken;
            _accessToken = accessToken;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _authorizeUrl = authorizeUrl;
            _baseUrl = baseUrl;
            // The culture is read once here, so every later Accept-Language header carries the
            // language that was current at construction.
            _language = EnvironmentUtils.GetCurrentCulture().TwoLetterISOLanguageName;
            _client = HttpClientFactory.Create(null, runOffline);
            // The ETag cache is the process-wide SecEtagCache.Current instance, shared with
            // anything else that uses it.
            _client.ETagCache = SecEtagCache.Current;

            // Operator is built last, once the fields and the client are set, and is given this
            // authenticator and the same client instance.
            Operator = new RenteviaOperator(this, _authorizeUrl, _baseUrl, whisplyUrl, whisplyClientId, clientState, _client);
        }

        public RenteviaOperator Operator { get; private set; }

        /// <summary>
        /// Can only be set from outside; if it is left null, token changes are applied without
        /// notice, because RaiseTokensChanged uses a null-conditional call.
        /// </summary>
        public Action<String, String> OnTokensChanged { private get; set; }

        public void AddAuthorization(HttpRequest request)
        {
            // The access token is read at call time, so a request built after Refresh carries the
            // new token; a null token leaves only the fixed prefix.
            request.AddHeader(p.es(1621397871), p.es(1621397779) + _accessToken);
        }

        /// <exception cref="SecInternalException"></exception>
        public void Refresh(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Post, HttpUtils.UrlCombine(_baseUrl, p.es(1621397773)));
            request.AddParameter(p.es(1621397811), p.es(1621397792));
            request.AddParameter(p.es(1621397792), _refreshToken);
            request.AddParameter(p.es(1621397716), _clientId);
            request.AddParameter(p.es(1621397700), _clientSecret);
            request.AddHeader(HttpConstants.AcceptLanguage, _language);

            // Checked before Execute so that a cancelled call sends nothing to the server.
            cancellationToken.ThrowIfCancellationRequested();

            var response = _client.Execute(request, cancellationToken);

            // Checked again after the reply, so a response that arrives after cancellation never
            // replaces the stored tokens.
            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // The body must be StringContent, since the cast throws InvalidCastException for
                // any other content type; KeyServerAuthentication reads the new tokens from the
                // parsed dictionary.
                var authorization = new KeyServerAuthentication(JsonParser.Instance.ReadDictionary(((StringContent)response.Content).ContentString));
                _refreshToken = authorization.RefreshToken;
                _accessToken = authorization.AccessToken;
                // Raised only after both fields are assigned, so the listener gets the new access
                // and refresh tokens as a pair.
                RaiseTokensChanged(_accessToken, _refreshToken);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    // A 404 body is not parsed; the error and the description both become the text
                    // "NotFound".
                    throw new SecApiException(response.StatusCode, HttpStatusCode.NotFound.ToString(), HttpStatusCode.NotFound.ToString(), null);
                }

                // Every other non-200 status is parsed as a JSON error body, whose fields fill the
                // SecApiException.
                var error = new KeyServerError(JsonParser.Instance.ReadDictionary(((StringContent)response.Content).ContentString));
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        /// <exception cref="SecInternalException"></exception>
        public void Unlink(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Post, HttpUtils.UrlCombine(_baseUrl, p.es(1621397736)));
            request.AddParameter(p.es(1621397663), _refreshToken);
            request.AddParameter(p.es(1621397643), _clientId);
            request.AddParameter(p.es(1621397690), _clientSecret);
            request.AddHeader(HttpConstants.AcceptLanguage, _language);

            cancellationToken.ThrowIfCancellationRequested();

            var response = _client.Execute(request, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // Unlike Refresh, no OnTokensChanged call follows, so listeners keep the last pair
                // they were given.
                _accessToken = null;
                _refreshToken = null;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new SecApiException(response.StatusCode, HttpStatusCode.NotFound.ToString(), HttpStatusCode.NotFound.ToString(), null);
                }

                var error = new KeyServerError(JsonParser.Instance.ReadDictionary(((StringContent)response.Content).ContentString));
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        private void RaiseTokensChanged(string accessToken, string refreshToken)
        {
            OnTokensChanged?.Invoke(accessToken, refreshToken);
        }
    }
}
