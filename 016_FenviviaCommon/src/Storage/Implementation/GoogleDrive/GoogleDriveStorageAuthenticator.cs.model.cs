/*
 * Runs the Google OAuth2 authorization-code flow for Drive access through a local loopback
 * redirect. Init picks a free local port, builds the consent URL and hands it to the storage event
 * bus together with two callbacks. The browser's redirect URL comes back through ReceiveToken, and
 * RequestToken then swaps the code for an access and a refresh token. Later, RefreshAuthorization
 * uses the stored refresh token to get a new access token and falls back to a full Init when that
 * fails. The tokens are serialized as JSON, while the loopback URI and the cancellation token
 * exist only in memory for the current flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Helper;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class GoogleDriveStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        /// <summary>
        /// Set by Init and sent again as redirect_uri in RequestToken, because the code exchange
        /// has to use the same redirect value that the consent URL carried.
        /// </summary>
        private string loopbackUri;
        
        /// <summary>
        /// Captured in Init and checked later in ReceiveToken and RequestToken, which run from the
        /// browser callback long after Init has returned.
        /// </summary>
        private CancellationToken cancellationToken;

	    private IStorageOperator storageOperator;

        /// <summary>
        /// The client id and client secret come from entries 0 and 1 of the key array that ApiKeys
        /// returns for this type, and both static fields are shared by every instance.
        /// </summary>
        private static readonly string clientId = ApiKeys.GetKey(typeof(GoogleDriveStorageAuthenticator))[0];

        private static readonly string clientSecret = ApiKeys.GetKey(typeof(GoogleDriveStorageAuthenticator))[1];

        /// <summary>
        /// General OAuth2 refresh token.
        /// </summary>
        [JsonProperty("refreshToken")]
        [Sensitive]
        public string RefreshToken { get; set; }

        /// <summary>
        /// General OAuth2 access token.
        /// </summary>
        [JsonProperty("accessToken")]
        [Sensitive]
        public string AccessToken { get; set; }
        
        /// <summary>
        /// Created on first access and cached, so all callers share one operator bound to this
        /// authenticator; JsonIgnore keeps it out of the serialized token state.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => storageOperator ?? (storageOperator = new GoogleDriveStorageOperator(this));

        public override void Init(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;

            int port = Network.GetUnusedPort();
            this.loopbackUri = $"http://127.0.0.1:{port}";
            
            string authUri =
                $"https://accounts.google.com/o/oauth2/v2/auth?scope=https://www.googleapis.com/auth/drive.file&access_type=offline&redirect_uri={this.loopbackUri}&response_type=code&client_id={clientId}";

            // Init itself obtains no tokens: the outcome arrives later through ReceiveToken or
            // through OnAuthenticationCancelled.
            StorageEventBus.Instance.OnBrowserCredentials(
                new BrowserCredentialArgs(AuthenticatorType.GoogleDrive, authUri, port, ReceiveToken,
                    OnAuthenticationCancelled));
        }

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.AddHeader("Authorization", "Bearer " + this.AccessToken);
        }

        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            HttpRequest request = new HttpRequest(HttpMethod.POST, "https://www.googleapis.com/oauth2/v4/token");
            request.AddHeader("Host", "www.googleapis.com");
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");

            Dictionary<string, string> postParameters = new Dictionary<string, string>()
            {
                { "client_id", GoogleDriveStorageAuthenticator.clientId },
                { "client_secret", GoogleDriveStorageAuthenticator.clientSecret },
                { "grant_type", "refresh_token" },
                { "refresh_token", this.RefreshToken }
            };
            FormDataContent content = new FormDataContent(postParameters);
            request.Content = content;

            HttpResponse response = HttpClientFactory.Create().Execute(request);
            // The response content is cast to StringContent, so a response of any other content
            // type throws InvalidCastException here.
            Authentication auth = JsonConvert.DeserializeObject<Authentication>(((StringContent)response.Content).ContentString);
            // Only the access token is replaced; the existing RefreshToken stays as it is for the
            // next refresh.
            this.AccessToken = auth.AccessToken;

            // In this method the cancellationToken parameter hides the field, so a restarted Init
            // stores the token passed to the refresh call.
            if (this.AccessToken == null)
            {
                // Refreshing has failed -> restart authentication
                this.Init(cancellationToken);
            }
            else
            {
                this.OnAuthenticationRefreshed();
            }
        }

        /// <summary>
        /// Handles the redirect URL from the browser: a code parameter leads to the token exchange,
        /// and an error parameter leads to the cancel or error callbacks. A URL with neither
        /// parameter is ignored.
        /// </summary>
        private void ReceiveToken(string receivedUrl)
        {
            cancellationToken.ThrowIfCancellationRequested();

            Dictionary<string, string> authUrlParams = HttpUtils.UrlToParameterDictionary(receivedUrl, true);

            if (authUrlParams.ContainsKey("code"))
            {
                this.RequestToken(authUrlParams["code"]);
            }
            else if (authUrlParams.ContainsKey("error"))
            {
                string error;
                authUrlParams.TryGetValue("error", out error);
                // Treats a user who declines consent (access_denied) as a cancellation rather than
                // an error; any other or null error value is reported as a failure.
                if (error != null && error.Contains("access_denied"))
                {
                    OnAuthenticationCancelled();
                }
                else
                {
                    OnAuthenticationError(new CloudStorageAuthException("Unbekannter Fehler bei der Anmeldung"));
                }
            }
        }

        private void RequestToken(string code)
        {
            cancellationToken.ThrowIfCancellationRequested();

            HttpRequest request = new HttpRequest(HttpMethod.POST, "https://www.googleapis.com/oauth2/v4/token");
            request.AddHeader("Host", "www.googleapis.com");
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");

            Dictionary<string, string> postParameters = new Dictionary<string, string>()
            {
                { "code", code },
                { "client_id", GoogleDriveStorageAuthenticator.clientId },
                { "client_secret", GoogleDriveStorageAuthenticator.clientSecret },
                { "redirect_uri", this.loopbackUri },
                { "grant_type", "authorization_code" }
            };
            FormDataContent content = new FormDataContent(postParameters);
            request.Content = content;

            // Unlike the refresh request, this exchange passes the stored cancellation token to
            // Execute.
            HttpResponse response = HttpClientFactory.Create().Execute(request, this.cancellationToken);
            var auth = JsonConvert.DeserializeObject<Authentication>(((StringContent)response.Content).ContentString);

            // The access token and the refresh token are copied from the response.
            this.AccessToken = auth.AccessToken;
            // Both tokens are overwritten, so a response without a refresh token leaves
            // RefreshToken null.
            this.RefreshToken = auth.RefreshToken;

            if (this.AccessToken != null)
            {
                OnAuthenticationSuccess();
            }
            else
            {
                var ex = new CloudStorageAuthException("Verbindung konnte nicht hergestellt werden");
                this.OnAuthenticationError(ex);
                // The error is reported to listeners first and then thrown, so the callback's
                // caller sees the failure as well.
                throw ex;
            }
        }
    }
    
}
