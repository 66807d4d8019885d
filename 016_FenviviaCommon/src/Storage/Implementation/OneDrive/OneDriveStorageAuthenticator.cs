/*
 * Signs in to a personal OneDrive through the Microsoft account OAuth authorization-code flow,
 * shown in a web view and using the desktop redirect URI. Init publishes the authorize URL on the
 * storage event bus; the web view uses IsAuthorizationResponse to recognize the redirect and
 * passes it to GetAccessTokenFromResponseUrl. That method either treats the result as cancelled or
 * failed, or exchanges the code in RetrieveTokensFromServer and then requests drives from the
 * fixed API base URL. RefreshAuthorization trades the stored refresh token for new tokens and
 * falls back to Init when that fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive
{
    public class OneDriveStorageAuthenticator : AbstractOneDriveAuthenticator
    {
        #region Constants

        /// <summary>
        /// Index 0 and index 1 of the key pair registered for this type, resolved once when the
        /// class is first used.
        /// </summary>
        private static readonly string ClientId = ApiKeys.GetKey(typeof(OneDriveStorageAuthenticator))[0];
        private static readonly string ClientSecret = ApiKeys.GetKey(typeof(OneDriveStorageAuthenticator))[1];

        #endregion

        #region Public Members

        /// <summary>
        /// <see cref="IAuthenticator.Operator"/>
        /// </summary>
        public override IStorageOperator Operator => _operator ?? (_operator = new OneDriveStorageOperator(this, OneDriveConstants.ApiBaseUrl));

        /// <summary>
        /// <see cref="AbstractOneDriveAuthenticator.RefreshAuthorization"/>
        /// </summary>
        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            // Any exception in the refresh, whether network, cast or deserialization, restarts the
            // interactive login through Init.
            try
            {
                // Fancy new Request

                HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "https://login.live.com/oauth20_token.srf")
                {
                    Content = new FormDataContent(new Dictionary<string, string>
                    {
                        ["client_id"] = ClientId,
                        ["client_secret"] = ClientSecret,
                        ["refresh_token"] = RefreshToken,
                        ["grant_type"] = "refresh_token"
                    })
                };

                httpRequest.AddHeader
                (
                    HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded
                );

                HttpResponse httpResponse = HttpClientFactory
                    .Create(determineRedirect: false)
                    .Execute(httpRequest);
                // The cast assumes a string body; otherwise InvalidCastException is thrown and
                // caught below.
                StringContent replyContent = (StringContent)httpResponse.Content;

                Json.Authentication authentication = JsonConvert.DeserializeObject<Json.Authentication>
                (
                    replyContent.ContentString
                );
                AccessToken = authentication.AccessToken;
                // Unlike the business authenticator, the refresh token is replaced even when the
                // reply omits it, and that null then forces Init.
                RefreshToken = authentication.RefreshToken;

                // Both tokens are required; if either is missing after the refresh, the user has
                // to log in again.
                if (AccessToken == null || RefreshToken == null)
                {
                    Init(cancellationToken);
                }
                else
                {
                    OnAuthenticationRefreshed();
                }
            }
            catch (Exception)
            {
                Init(cancellationToken);
            }
        }

        /// <summary>
        /// <see cref="IAuthenticator.Init"/>
        /// </summary>
        public override void Init(CancellationToken cancellationToken)
        {
            // The redirect URI here must equal the one sent in RetrieveTokensFromServer; the
            // scopes ask for update access and, through wl.offline_access, a refresh token.
            string authorizationUrl = string.Format
            (
                "https://login.live.com/oauth20_authorize.srf?client_id={0}&scope={1}&response_type=code&redirect_uri={2}",
                ClientId,
                "wl.skydrive_update wl.offline_access",
                "https://login.live.com/oauth20_desktop.srf"
            );

            // Passes the URL, the redirect test, an identity function that returns its string
            // unchanged, the completion handler and the cancel handler to the web-view subscriber.
            StorageEventBus.Instance.OnWebViewCredentials
                (
                    new WebViewCredentialsArgs
                        (
                            AuthenticatorType.OneDrive,
                            authorizationUrl,
                            IsAuthorizationResponse,
                            s => s,
                            GetAccessTokenFromResponseUrl,
                            OnAuthenticationCancelled
                        )
                );
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true when the URL carries a code or error parameter; for example "...?code=abc"
        /// gives true.
        /// </summary>
        private static bool IsAuthorizationResponse(string url)
        {
            Dictionary<string, string> parameterSet = HttpUtils.UrlToParameterDictionary(url, true);

            return parameterSet.ContainsKey("code") || parameterSet.ContainsKey("error");
        }

        private void GetAccessTokenFromResponseUrl(string responseUrl)
        {
            // If the URL does not contain the code we have an error ;)

            Dictionary<string, string> parameterSet = HttpUtils.UrlToParameterDictionary(responseUrl, true);

            // A code means the user granted access; the token exchange and all its error reporting
            // happen inside RetrieveTokensFromServer.
            if (parameterSet.ContainsKey("code"))
            {
                RetrieveTokensFromServer(parameterSet["code"]);
            }
            else if (parameterSet.ContainsKey("error"))
            {
                // A cancel is recognized only when the error is access_denied and the URL-decoded
                // error_description contains that phrase; any other error, including access_denied
                // without the phrase, is reported as a failure.
                if (parameterSet["error"] == "access_denied"
                    && parameterSet.TryGetValue("error_description", out string errorDescription)
                    && HttpUtils.UrlDecode(errorDescription).Contains("cancelled the authentication flow"))
                {
                    // The user aborted the auth-process. Inform our calling code

                    OnAuthenticationCancelled();
                }
                else
                {
                    // This exception carries only a fixed message and no inner exception or error
                    // details.
                    OnAuthenticationError
                    (
                        new CloudStorageAuthException
                            (
                                "The authentication with OneDrive could not succeed. Please see innner exception for detailed information!"
                            )
                    );
                }
            }
        }

        /// <summary>
        /// Exchanges the authorization code for tokens and then continues to drive selection;
        /// failures are reported through OnAuthenticationError and never thrown.
        /// </summary>
        private void RetrieveTokensFromServer(string code)
        {
            try
            {
                // This request sets no explicit content-type header, unlike the other token
                // requests here.
                HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "https://login.live.com/oauth20_token.srf")
                {
                    Content = new FormDataContent
                        (new Dictionary<string, string>
                        {
                            ["code"] = code,
                            ["client_id"] = ClientId,
                            ["client_secret"] = ClientSecret,
                            ["redirect_uri"] = "https://login.live.com/oauth20_desktop.srf",
                            ["grant_type"] = "authorization_code",
                        })
                };

                HttpResponse httpResponse = HttpClientFactory
                    .Create(determineRedirect: false)
                    .Execute(httpRequest);
                StringContent replyContent = (StringContent)httpResponse.Content;

                Json.Authentication authentication = JsonConvert.DeserializeObject<Json.Authentication>
                (
                    replyContent.ContentString
                );
                // Retrieve the data

                AccessToken = authentication.AccessToken;
                RefreshToken = authentication.RefreshToken;

                // RequestDrives is only reached when both tokens are present, because later API
                // calls and refreshes depend on them.
                if (AccessToken != null && RefreshToken != null)
                {
                    // Drives are listed from the fixed consumer API base URL, which is also the
                    // URL the operator uses.
                    RequestDrives(OneDriveConstants.ApiBaseUrl);
                }
                else
                {
                    OnAuthenticationError
                    (
                        new CloudStorageAuthException
                            (
                                "The authentication with OneDrive could not succeed. Access- or Refresh-Token were null and no further information/exception is available."
                            )
                    );
                }
            }
            catch (Exception ex)
            {
                // Covers HTTP, cast and deserialization failures, as well as anything thrown by
                // RequestDrives.
                OnAuthenticationError(ex);
            }
        }

        #endregion
    }
}
