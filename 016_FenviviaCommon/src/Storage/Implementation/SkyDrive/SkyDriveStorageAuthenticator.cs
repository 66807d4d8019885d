using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Implementation.GDrive;

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    /// <summary>
    /// Signs in through a browser window with the authorization-code flow, then keeps the access
    /// and refresh tokens. Both tokens are serialized, so a saved authenticator can be restored
    /// without a new sign-in.
    /// </summary>
    public class SkyDriveStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        # region Properties

        /// <summary>
        /// Entry 0 of the key pair is the client id and entry 1 is the secret.
        /// </summary>
        private static readonly string ClientId = ApiKeys.GetKey(typeof(SkyDriveStorageAuthenticator))[0];
        private static readonly string ClientSecret = ApiKeys.GetKey(typeof(SkyDriveStorageAuthenticator))[1];

        private string refreshToken;
        private string accessToken;
        private IStorageOperator operatorObj;

        [JsonProperty("refreshToken")]
        public string RefreshToken
        {
            get { return refreshToken; }
            set { refreshToken = value; }
        }

        [JsonProperty("accessToken")]
        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        public AuthenticatorType Type => AuthenticatorType.SkyDrive;

        /// <summary>
        /// Created on first use and then reused. The property is left out of the JSON so that
        /// serializing does not loop back to this object.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => operatorObj ?? (operatorObj = new SkyDriveStorageOperator(this));

        // fields
        private CancellationToken cancellationToken;

        #endregion

        public override void Init(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;

            // The offline access scope is what makes the token endpoint return a refresh token.
            // Without it, the null check after exchange reports an error. The redirect address
            // must match the one sent in GetAccessToken.
            var url = string.Format(
                "https://oauth.live.com/authorize?client_id={0}&scope={1}&response_type=code&redirect_uri={2}", ClientId,
                     "wl.skydrive_update wl.offline_access", "https://login.live.com/oauth20_desktop.srf");

            // The browser window stops on the first address the intercept callback accepts, and
            // that address is then passed to GetToken.
            StorageService.StorageAuthCredentialsDelegate.ShowWebView(
                url,
                this.MyWebViewInterceptCallback,
                this.GetToken
            );
        }

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.AddHeader("Authorization", "Bearer " + AccessToken);
        }

        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, string.Format("https://login.live.com/oauth20_token.srf"));
            request.Content = new FormDataContent(new Dictionary<string, string> {
                    { "client_id", ClientId },
                    { "client_secret", ClientSecret}, 
                    { "refresh_token", RefreshToken}, 
                    { "grant_type", "refresh_token" },
            });

            // The token is checked on both sides of the blocking call, so a cancel that happens
            // during the request is still seen before the tokens are changed.
            cancellationToken.ThrowIfCancellationRequested();
            var response = HttpClientFactory.Create().Execute(request, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            // The cast assumes that the reply body is text. Both tokens are overwritten even when
            // the reply lacks them.
            var result = JsonConvert.DeserializeObject<Authentication>(((StringContent)response.Content).ContentString);
            AccessToken = result.AccessToken;
            RefreshToken = result.RefreshToken;

            // If either token is missing, the refresh failed, so the code falls back to a full
            // interactive sign-in.
            if (AccessToken == null || RefreshToken == null)
            {
                Init(cancellationToken);
            }
            else
            {
                OnAuthenticationSuccess();
            }
        }

        /// <summary>
        /// Returns true once the redirect carries either a code or an error, so that the browser
        /// stops there. Every other address is let through.
        /// </summary>
        private bool MyWebViewInterceptCallback(string url)
        {
            this.cancellationToken.ThrowIfCancellationRequested();
            var urlDictionary = HttpUtils.UrlToParameterDictionary(url);
            
            if (urlDictionary.ContainsKey("code"))
            {
                return true;
            }

            if (urlDictionary.ContainsKey("error"))
            { 
                return true;
            }

            return false;
        }

        private void GetToken(string url)
        {
            this.cancellationToken.ThrowIfCancellationRequested();

            var urlDictionary = HttpUtils.UrlToParameterDictionary(url);

            if (urlDictionary.ContainsKey("code"))
            {
                string code = urlDictionary["code"];
                this.GetAccessToken(code);
            }
            else if (urlDictionary.ContainsKey("error"))
            {
                // A description containing "denied" means the user refused access. That case is
                // reported as a cancel, not as an error.
                if (urlDictionary.ContainsKey("error_description"))
                {
                    string description;
                    urlDictionary.TryGetValue("error_description", out description);
                    if (description != null && description.Contains("denied"))
                    {
                        this.OnAuthenticationCancelled();
                        return;
                    }    
                }
                
                // Any other error, including one without a description, is reported as an
                // authentication error.
                this.OnAuthenticationError();
            }
        }

        /// <summary>
        /// Exchanges the one-time code for tokens. The redirect address has to be the same one used
        /// in the authorize request.
        /// </summary>
        private void GetAccessToken(string code)
        {
            HttpRequest request = new HttpRequest(HttpMethod.POST, "https://login.live.com/oauth20_token.srf");
            request.Content = new FormDataContent(new Dictionary<string, string> {
                    { "code", code },
                    { "client_id", ClientId },
                    { "client_secret", ClientSecret}, 
                    { "redirect_uri", "https://login.live.com/oauth20_desktop.srf" },
                    { "grant_type", "authorization_code" },
            });

            this.cancellationToken.ThrowIfCancellationRequested();
            var response = HttpClientFactory.Create().Execute(request, this.cancellationToken);
            this.cancellationToken.ThrowIfCancellationRequested();

            var result = JsonConvert.DeserializeObject<Authentication>(((StringContent)response.Content).ContentString);
            AccessToken = result.AccessToken;
            RefreshToken = result.RefreshToken;

            // Unlike a refresh, a failed exchange does not restart sign-in. It only reports an
            // error.
            if (AccessToken == null || RefreshToken == null)
            {
                this.OnAuthenticationError();
            }
            else
            {
                this.OnAuthenticationSuccess();
            }
        }
    }
}
