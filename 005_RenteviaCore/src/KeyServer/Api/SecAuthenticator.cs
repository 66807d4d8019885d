/*
 * Holds the access and refresh tokens for a key server and gets them by posting form grants
 * (password, client credentials or refresh token) to the server's /authentication endpoint. Every
 * request goes through one HTTP client built with host and thumbprint certificate checks and an
 * ETag cache. The lazily created SecOperator reuses that same client and calls back here to add
 * the bearer header and to refresh after a 401. Token, email and cache changes go out through
 * optional callbacks. Each endpoint maps 200 to success, 404 to a SecApiException named NotFound,
 * and any other status to a SecApiException built from the JSON error body.
 */
using Rentevia.Core.KeyServer.Json;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Rentevia.Core.KeyServer.Api
{
    public class SecAuthenticator
    {
        /// <summary>
        /// Replaced by each successful password login, client-credentials login or refresh, and set
        /// to null by Unlink. AddAuthorization reads it when a request is built, so requests built
        /// after a refresh carry the new token.
        /// </summary>
        private string accessToken;
        /// <summary>
        /// Sent by Refresh and Unlink; it changes alongside accessToken on the same three
        /// successful calls.
        /// </summary>
        private string refreshToken;

        private readonly string clientId;
        private readonly string clientSecret;
        private readonly string baseUrl;
        /// <summary>
        /// Shared with Operator, so both objects use the same certificate checks and the same ETag
        /// cache.
        /// </summary>
        private readonly IHttpClient httpClient;

        private SecOperator @operator;
        private Action<string> onEmailChanged;
        /// <summary>
        /// Write-only. The setter replaces any earlier handler, and null turns the notification off
        /// because EmailChanged checks for null.
        /// </summary>
        public Action<string> OnEmailChanged { set { this.onEmailChanged = value; } }

        private Action<string, string> onTokensChanged;
        /// <summary>
        /// Receives (access, refresh) in that order, only after a password login or a refresh,
        /// never after a client-credentials login or Unlink.
        /// </summary>
        public Action<string, string> OnTokensChanged { set { this.onTokensChanged = value; } }

        private Action<Dictionary<string, EtagCacheEntry>> onEtagCacheChanged;
        /// <summary>
        /// Gets the full entry dictionary whenever the ETag cache reports a change. The
        /// constructor's lambda reads this field at call time, so a handler set after construction
        /// still receives events.
        /// </summary>
        public Action<Dictionary<string, EtagCacheEntry>> OnEtagCacheChanged { set { this.onEtagCacheChanged = value; } }

        /// <summary>
        /// Created on first access and then reused, passing this instance so operator calls use the
        /// current token and can trigger Refresh.
        /// </summary>
        public SecOperator Operator { get { return this.@operator ?? (this.@operator = new SecOperator(this, this.baseUrl, this.httpClient)); } }

        public SecAuthenticator(string refreshToken, string accessToken, string clientId, string clientSecret, string baseUrl, string[] thumbprints, string[] hosts, Dictionary<string, EtagCacheEntry> etagCacheEntries)
        {
            this.refreshToken = refreshToken;
            this.accessToken = accessToken;
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.baseUrl = baseUrl;
            // Requests from this object and from Operator all go through the SSLVerifier built
            // from the given hosts and thumbprints.
            this.httpClient = HttpClientFactory.Create(new SSLVerifier(hosts, thumbprints), false);
            // Seeds the cache with the entries passed in and forwards every change to
            // OnEtagCacheChanged, so a caller can keep the entries and hand them back on a later
            // construction.
            this.httpClient.ETagCache = new RelaxedETagCache((etagCache) => { this.EtagCacheChanged(etagCache); }, etagCacheEntries);
        }

        public void AddAuthorization(HttpRequest request)
        {
            // After Unlink the token is null, and C# concatenation with null then yields just
            // "Bearer ".
            request.AddHeader("Authorization", "Bearer " + this.accessToken);
        }

        public void AuthenticatePassword(string username, string passphraseHash, DeviceInfo deviceInfo, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/authentication");
            request.AddParameter("grant_type", "password");
            request.AddParameter("username", username);
            request.AddParameter("password", passphraseHash);
            request.AddParameter("device_name", deviceInfo.DeviceName);
            request.AddParameter("hardware_id", deviceInfo.HardwareId);

            // Sent only when there is at least one legacy id, joined with commas; for example
            // ["a1","b2"] becomes "a1,b2".
            if (deviceInfo.LegacyHardwareIds.Count > 0)
            {
                request.AddParameter("legacy_hardware_ids", String.Join(",", deviceInfo.LegacyHardwareIds));
            }

            request.AddParameter("client_id", this.clientId);
            request.AddParameter("client_secret", this.clientSecret);

            cancellationToken.ThrowIfCancellationRequested();
            var response = this.httpClient.Execute(request, cancellationToken);
            // Checked again after the call, so a cancellation that arrives while the request is in
            // flight discards the response and leaves the stored tokens and callbacks untouched.
            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var keyServerAuthentication = JsonConvert.DeserializeObject<KeyServerAuthentication>(((StringContent)response.Content).ContentString);
                this.refreshToken = keyServerAuthentication.RefreshToken;
                this.accessToken = keyServerAuthentication.AccessToken;

                // Both callbacks fire only after the fields are updated, tokens before email, so
                // handlers see the new state.
                this.TokensChanged(this.accessToken, this.refreshToken);
                this.EmailChanged(username);
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                // A 404 body is not parsed: the error code and the description are both the
                // literal "NotFound".
                throw new SecApiException(response.StatusCode, HttpStatusCode.NotFound.ToString(), HttpStatusCode.NotFound.ToString());
            }
            else
            {
                // Any other status is treated as a JSON KeyServerError body, and its error,
                // description and additional information are copied into the exception.
                var error = JsonConvert.DeserializeObject<KeyServerError>(((StringContent)response.Content).ContentString);
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        /// <summary>
        /// Logs in as the client itself with the public scope. The new tokens are stored, but
        /// OnTokensChanged is not raised.
        /// </summary>
        public void AuthenticateClientCredentials(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/authentication");
            request.AddParameter("grant_type", "client_credentials");
            request.AddParameter("scope", "public");
            request.AddParameter("client_id", this.clientId);
            request.AddParameter("client_secret", this.clientSecret);

            cancellationToken.ThrowIfCancellationRequested();
            var response = this.httpClient.Execute(request, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var keyServerAuthentication = JsonConvert.DeserializeObject<KeyServerAuthentication>(((StringContent)response.Content).ContentString);
                this.refreshToken = keyServerAuthentication.RefreshToken;
                this.accessToken = keyServerAuthentication.AccessToken;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new SecApiException(response.StatusCode, HttpStatusCode.NotFound.ToString(), HttpStatusCode.NotFound.ToString());
            }
            else
            {
                var error = JsonConvert.DeserializeObject<KeyServerError>(((StringContent)response.Content).ContentString);
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        /// <summary>
        /// Trades the stored refresh token for a new pair and raises OnTokensChanged but not
        /// OnEmailChanged. SecOperator.Execute calls this on a 401 and then re-adds the
        /// Authorization header before resending.
        /// </summary>
        public void Refresh(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/authentication");
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("refresh_token", this.refreshToken);
            request.AddParameter("client_id", this.clientId);
            request.AddParameter("client_secret", this.clientSecret);

            cancellationToken.ThrowIfCancellationRequested();
            var response = this.httpClient.Execute(request, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var keyServerAuthentication = JsonConvert.DeserializeObject<KeyServerAuthentication>(((StringContent)response.Content).ContentString);
                this.refreshToken = keyServerAuthentication.RefreshToken;
                this.accessToken = keyServerAuthentication.AccessToken;

                this.TokensChanged(this.accessToken, this.refreshToken);
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new SecApiException(response.StatusCode, HttpStatusCode.NotFound.ToString(), HttpStatusCode.NotFound.ToString());
            }
            else
            {
                var error = JsonConvert.DeserializeObject<KeyServerError>(((StringContent)response.Content).ContentString);
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        /// <summary>
        /// Posts the refresh token to /authentication/unlink. On success it nulls both tokens
        /// locally without raising OnTokensChanged, so the handler's last copy stays as it was.
        /// </summary>
        public void Unlink(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/authentication/unlink");
            request.AddParameter("refresh_token", this.refreshToken);
            request.AddParameter("client_id", this.clientId);
            request.AddParameter("client_secret", this.clientSecret);

            cancellationToken.ThrowIfCancellationRequested();
            var response = this.httpClient.Execute(request, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                this.accessToken = null;
                this.refreshToken = null;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new SecApiException(response.StatusCode, HttpStatusCode.NotFound.ToString(), HttpStatusCode.NotFound.ToString());
            }
            else
            {
                var error = JsonConvert.DeserializeObject<KeyServerError>(((StringContent)response.Content).ContentString);
                throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
            }
        }

        private void EmailChanged(string email)
        {
            if (this.onEmailChanged != null)
            {
                this.onEmailChanged(email);
            }
        }

        private void TokensChanged(string accessToken, string refreshToken)
        {
            if (this.onTokensChanged != null)
            {
                this.onTokensChanged(accessToken, refreshToken);
            }
        }

        private void EtagCacheChanged(Dictionary<string, EtagCacheEntry> eTagCacheEntries)
        {
            if (this.onEtagCacheChanged != null)
            {
                this.onEtagCacheChanged(eTagCacheEntries);
            }
        }
    }
}
