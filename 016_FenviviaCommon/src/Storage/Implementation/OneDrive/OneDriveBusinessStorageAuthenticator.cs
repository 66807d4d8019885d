/*
 * Signs in to OneDrive for Business through an OAuth authorization-code flow that runs in a web
 * view, then discovers which files service and resource the account uses. Init publishes the
 * authorize URL on the storage event bus; the web view uses IsAuthorizationResponse to spot the
 * redirect and hands it to GetAccessTokenFromResponseUrl. On a first login the code is exchanged
 * for discovery tokens, the discovery service supplies the MyFiles endpoint and resource ID, and
 * the refresh token is traded for tokens on that resource before drives are requested. Endpoint
 * and resource ID are stored as JSON fields, so a later login with them already set skips
 * discovery. RefreshAuthorization falls back to the interactive Init whenever refreshing fails.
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
    public class OneDriveBusinessStorageAuthenticator : AbstractOneDriveAuthenticator
    {
        #region Constants

        /// <summary>
        /// Index 0 and index 1 of the key pair registered for this type; both are resolved once,
        /// when the class is first used.
        /// </summary>
        private static readonly string ClientId = ApiKeys.GetKey(typeof(OneDriveBusinessStorageAuthenticator))[0];
        private static readonly string ClientSecret = ApiKeys.GetKey(typeof(OneDriveBusinessStorageAuthenticator))[1];
        /// <summary>
        /// Must be the same value in the authorize URL and in every token request below, since all
        /// of them send it as redirect_uri.
        /// </summary>
        private static readonly string RedirectUri = ApiKeys.GetRedirectUri("onedrive");

        #endregion

        #region Constructors

        /// <summary>
        /// Empty Constructor, needed for JSON deserialization
        /// </summary>
        public OneDriveBusinessStorageAuthenticator()
        {
        }

        #endregion

        #region Json Fields

        /// <summary>
        /// Base URL of the discovered MyFiles service with "/_api/v2.0" removed; null until
        /// discovery succeeds, and used both for the operator and for RequestDrives.
        /// </summary>
        [JsonProperty("serviceEndpointUri")]
        private volatile string ServiceEndPointUri;

        /// <summary>
        /// Resource ID of the discovered files service, sent as "resource" in refresh requests and
        /// in code exchanges once it is known.
        /// </summary>
        [JsonProperty("serviceResourceId")]
        private volatile string ServiceResourceId;

        #endregion

        #region Public Members

        /// <summary>
        /// <see cref="IAuthenticator.Operator" />
        /// </summary>
        public override IStorageOperator Operator => _operator ?? (_operator = new OneDriveStorageOperator(this, ServiceEndPointUri));

        /// <summary>
        /// <see cref="AbstractOneDriveAuthenticator.RefreshAuthorization" />
        /// </summary>
        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            // Any failure in this block, whether HTTP, cast or deserialization, lands in the catch
            // and restarts the interactive login through Init.
            try
            {
                // Fancy new Request

                HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "https://login.microsoftonline.com/common/oauth2/token")
                {
                    Content = new FormDataContent(new Dictionary<string, string>
                    {
                        ["client_id"] = ClientId,
                        ["client_secret"] = ClientSecret,
                        ["refresh_token"] = RefreshToken,
                        ["grant_type"] = "refresh_token",
                        ["redirect_uri"] = RedirectUri,
                        ["resource"] = ServiceResourceId
                    })
                };

                // The token endpoint expects a form-encoded body, so the content type is set to
                // match FormDataContent.
                httpRequest.AddHeader
                (
                    HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded
                );

                HttpResponse httpResponse = HttpClientFactory
                    .Create(determineRedirect: false)
                    .Execute(httpRequest);

                // The cast assumes a string body; any other content type throws
                // InvalidCastException, which the catch turns into a new Init.
                StringContent replyContent = (StringContent)httpResponse.Content;
                Json.Authentication authentication = JsonConvert.DeserializeObject<Json.Authentication>
                (
                    replyContent.ContentString
                );
                AccessToken = authentication.AccessToken;
                // When the reply carries no new refresh token, the old one is kept, so only a
                // missing access token forces Init on this path.
                if (authentication.RefreshToken != null)
                {
                    RefreshToken = authentication.RefreshToken;
                }

                // Both tokens are needed for later calls and refreshes; if either is missing, the
                // user is sent through the full login again.
                if (AccessToken == null || RefreshToken == null)
                {
                    Init(cancellationToken);
                }
                else
                {
                    // The refresh succeeded, so listeners are told the tokens changed.
                    OnAuthenticationRefreshed();
                }
            }
            catch (Exception)
            {
                Init(cancellationToken);
            }
        }

        /// <summary>
        /// <see cref="IAuthenticator.Init" />
        /// </summary>
        public override void Init(CancellationToken cancellationToken)
        {
            // This first authorization targets the discovery resource, which matches the resource
            // used in the first RequestAccessToken call of the discovery path.
            string authorizationUrl = string.Format
            (
                "https://login.microsoftonline.com/common/oauth2/authorize?client_id={0}&scope=https://api.office.com/discovery/v2.0/me/services&response_type=code&client_secret=&redirect_uri={1}&resource=https%3A%2F%2Fapi.office.com%2Fdiscovery%2F",
                ClientId,
                RedirectUri
            );
            // Hands the URL and callbacks to whoever shows the web view: the URL test, an identity
            // function that returns its string unchanged, the completion handler and the cancel
            // handler.
            StorageEventBus.Instance.OnWebViewCredentials
                (
                    new WebViewCredentialsArgs
                        (
                            AuthenticatorType.OneDriveBusiness,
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
        /// gives true and a plain navigation URL gives false.
        /// </summary>
        private static bool IsAuthorizationResponse(string url)
        {
            Dictionary<string, string> parameterSet = HttpUtils.UrlToParameterDictionary(url, true);

            return parameterSet.ContainsKey("code") || parameterSet.ContainsKey("error");
        }

        /// <summary>
        /// Completes the web-view login from the redirect URL; any failure is reported through
        /// OnAuthenticationError, never thrown.
        /// </summary>
        private void GetAccessTokenFromResponseUrl(string responseUrl)
        {
            // If the URL does not contain the code we have an error ;)

            Dictionary<string, string> parameterSet = HttpUtils.UrlToParameterDictionary(responseUrl, true);

            // A URL with neither a code nor an error parameter is ignored, because
            // IsAuthorizationResponse should not have passed it.
            if (parameterSet.ContainsKey("code"))
            {
                try
                {
                    // The discovery path runs when either discovered value is missing, which is
                    // the case on the first login of a new instance.
                    if (ServiceEndPointUri == null || ServiceResourceId == null)
                    {
                        // 1. Step let us request some informations and set some necessary stuff

                        RequestAccessToken(parameterSet["code"], "https://api.office.com/discovery/");
                        // Runs after the code exchange has set AccessToken for the discovery
                        // resource, which AddAuthorization then attaches to the discovery request.
                        GetDiscoveryInformations();
                        // Needs ServiceResourceId, which only GetDiscoveryInformations fills, so
                        // these three calls cannot be reordered.
                        RequestSessionId();

                        // Drives are requested only when no drive has been chosen yet, and always
                        // against the endpoint that was just discovered.
                        if (DriveId == null)
                        {
                            RequestDrives(ServiceEndPointUri);
                        }
                    }
                    else
                    {
                        // With the resource already known, the code is exchanged directly for that
                        // resource and discovery is skipped.
                        RequestAccessToken(parameterSet["code"], ServiceResourceId);
                        OnAuthenticationSuccess();
                    }
                }
                catch (Exception ex)
                {
                    // Covers HTTP failures, bad casts, missing tokens and a discovery reply with
                    // no matching service.
                    OnAuthenticationError(ex);
                }
            }
            else if (parameterSet.ContainsKey("error"))
            {
                // The redirect carried an error parameter; the exception created here has no inner
                // exception attached.
                OnAuthenticationError
                (
                    new CloudStorageAuthException
                        (
                            "The authentication with OneDrive could not succeed. Please see innner exception for detailed information!"
                        )
                );
            }
        }

        /// <summary>
        /// Queries the discovery service with the current token and stores the endpoint and
        /// resource ID of the MyFiles v2.0 service.
        /// </summary>
        private void GetDiscoveryInformations()
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.GET, "https://api.office.com/discovery/v2.0/me/services");

            AddAuthorization(httpRequest);

            HttpResponse httpResponse = HttpClientFactory
                .Create(determineRedirect: false)
                .Execute(httpRequest);
            StringContent replyContent = (StringContent)httpResponse.Content;

            BusinessServiceSet businessServiceSet = JsonConvert.DeserializeObject<BusinessServiceSet>(replyContent.ContentString);
            // Every entry is checked, so when several entries match, the last one sets both
            // fields.
            foreach (BusinessService businessService in businessServiceSet.Value)
            {
                if (businessService.Capability == "MyFiles" && businessService.ServiceApiVersion == "v2.0")
                {
                    ServiceEndPointUri = businessService.ServiceEndpointUri.Replace("/_api/v2.0", string.Empty);
                    ServiceResourceId = businessService.ServiceResourceId;
                }
            }

            // If no entry matched, both fields stay null and the login fails here instead of
            // sending requests to a null endpoint.
            if (ServiceEndPointUri == null || ServiceResourceId == null)
            {
                throw new CloudStorageAuthException("The authentication with your OneDrive Business storage could not succeed due an invalid discovery service!");
            }
        }

        /// <summary>
        /// Exchanges an authorization code for tokens scoped to serviceResourceId and overwrites
        /// both stored tokens, even with null values.
        /// </summary>
        private void RequestAccessToken(string responseCode, string serviceResourceId)
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "https://login.microsoftonline.com/common/oauth2/token")
            {
                Content = new FormDataContent(new Dictionary<string, string>
                {
                    ["code"] = responseCode,
                    ["client_id"] = ClientId,
                    ["client_secret"] = ClientSecret,
                    ["grant_type"] = "authorization_code",
                    ["redirect_uri"] = RedirectUri,
                    ["resource"] = serviceResourceId
                })
            };
            httpRequest.AddHeader
            (
                HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded
            );

            HttpResponse httpResponse = HttpClientFactory
                .Create(determineRedirect: false)
                .Execute(httpRequest);
            StringContent replyContent = (StringContent)httpResponse.Content;
            Json.Authentication authentication = JsonConvert.DeserializeObject<Json.Authentication>(replyContent.ContentString);
            AccessToken = authentication.AccessToken;
            RefreshToken = authentication.RefreshToken;

            // Throws instead of falling back to Init, so the caller's catch reports the failure as
            // an authentication error.
            if (AccessToken == null || RefreshToken == null)
            {
                throw new CloudStorageAuthException
                    (
                        "The authentication with your OneDrive Business storage could not succeed due an empty access- and refresh-token!"
                    );
            }
        }

        /// <summary>
        /// Uses the refresh token from the discovery code exchange to obtain tokens for the newly
        /// discovered ServiceResourceId.
        /// </summary>
        private void RequestSessionId()
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "https://login.microsoftonline.com/common/oauth2/token")
            {
                Content = new FormDataContent(new Dictionary<string, string>
                {
                    ["client_id"] = ClientId,
                    ["client_secret"] = ClientSecret,
                    ["refresh_token"] = RefreshToken,
                    ["grant_type"] = "refresh_token",
                    ["redirect_uri"] = RedirectUri,
                    ["resource"] = ServiceResourceId
                })
            };
            httpRequest.AddHeader
            (
                HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded
            );

            HttpResponse httpResponse = HttpClientFactory
                .Create(determineRedirect: false)
                .Execute(httpRequest);
            StringContent replyContent = (StringContent)httpResponse.Content;
            // Unlike RefreshAuthorization, both tokens are replaced unconditionally, and a missing
            // one throws below.
            Json.Authentication authentication = JsonConvert.DeserializeObject<Json.Authentication>(replyContent.ContentString);
            AccessToken = authentication.AccessToken;
            RefreshToken = authentication.RefreshToken;

            if (AccessToken == null || RefreshToken == null)
            {
                throw new CloudStorageAuthException
                    (
                        "The authentication with your OneDrive Business storage could not succeed due an empty access- and refresh-token!"
                    );
            }
        }

        #endregion
    }
}
