/*
 * Runs an OAuth authorization-code sign-in through a web view raised on StorageEventBus, exchanges
 * the returned code for access and refresh tokens, then picks one drive from /me/drives and
 * records its id and root name before signalling success. AuthenticatorType chooses between two
 * client credential sets, authorize and token URLs and the base URL, and HandleDefaultUrl may
 * switch it to Graph_DE mid-flow, so each credential property is read fresh on every use. Tokens,
 * drive id, root name and type carry JsonProperty attributes, and RefreshAuthorization renews the
 * tokens later or restarts Init when renewal fails. MicrosoftGraphStorageOperator reads DriveId,
 * RootName and BaseUrl from this object.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Implementation.Microsoft.Json;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.Microsoft
{
    public class MicrosoftGraphStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        /// <summary>
        /// Display name of the chosen drive, set only by GetDriveInfo and exposed through RootName.
        /// </summary>
        [JsonProperty("rootName")]
        private string rootName { get; set; }

        /// <summary>
        /// Graph_DE makes IsIncompatibleScopes true; HandleDefaultUrl can overwrite this value
        /// during sign-in.
        /// </summary>
        [JsonProperty("authenticatorType")]
        public AuthenticatorType AuthenticatorType;

        [JsonProperty("accessToken")]
        [Sensitive]
        public string AccessToken { get; set; }

        /// <summary>
        /// Kept across refreshes when the token reply omits a new one, but replaced outright after
        /// a code exchange.
        /// </summary>
        [JsonProperty("refreshToken")]
        [Sensitive]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Id of the drive GetDriveInfo selected; the operator uses it for account info and path
        /// lookups.
        /// </summary>
        [JsonProperty("driveId")]
        public string DriveId { get; set; }
        /// <summary>
        /// Held only while AddAuthorization reads AccessToken into a request header.
        /// </summary>
        private readonly object                     @lock                           = new object();
        [JsonIgnore]
        private readonly Dictionary<string, string> compatibleScopes = new Dictionary<string, string>
            {
                ["client_id"] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[0],
                ["client_secret"] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[1],
                ["redirect_uri"] = Constants.RedirectUri
            };

        [JsonIgnore]
        private readonly Dictionary<string, string> incompatibleScopes = new Dictionary<string, string>
            {
                ["client_id"] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[2],
                ["client_secret"] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[3],
                ["redirect_uri"] = Constants.RedirectUri
            };


        /// <summary>
        /// This and the next three properties pick their value from the set chosen by
        /// IsIncompatibleScopes at each read, so they follow a switch of AuthenticatorType at once.
        /// </summary>
        [JsonIgnore]
        private string ClientSecret
        {
            get => IsIncompatibleScopes() ? incompatibleScopes["client_secret"] : compatibleScopes["client_secret"];
        }

        [JsonIgnore]
        private string ClientId
        {
            get => IsIncompatibleScopes() ? incompatibleScopes["client_id"] : compatibleScopes["client_id"];
        }

        [JsonIgnore]
        private string RedirectUri
        {
            get => IsIncompatibleScopes() ? incompatibleScopes["redirect_uri"] : compatibleScopes["redirect_uri"];
        }

        [JsonIgnore]
        private string Scopes
        {
            get => IsIncompatibleScopes() ? "openid Files.ReadWrite" : "openid Files.ReadWrite";
        }

        public MicrosoftGraphStorageAuthenticator(AuthenticatorType authenticatorType)
        {
            AuthenticatorType = authenticatorType;
        }

        public string BaseUrl => IsIncompatibleScopes() ? Constants.GraphRestIncompatibleEndpointUrl : Constants.GraphRestEndpointUrl;

        public string RootName => rootName;

        /* -------------------------------------------------------------- */
        private string GetAuthenticationFormatUrl()
        {
            return IsIncompatibleScopes() ? Constants.GraphOauthFormatUrlIncompatible : Constants.GraphOauthFormatUrl;
        }

        /* -------------------------------------------------------------- */
        private Uri GetTokenUriToRequestForRefresh()
        {
            return IsIncompatibleScopes() ? Constants.GraphTokenUrlIncompatibleUri : Constants.GraphTokenUriUri;
        }

        private bool IsIncompatibleScopes()
        {
            return AuthenticatorType == AuthenticatorType.Graph_DE;
        }

        /* -------------------------------------------------------------- */
        public override IStorageOperator Operator => new MicrosoftGraphStorageOperator(this);

        /* -------------------------------------------------------------- */
        public override void Init(CancellationToken cancellationToken)
        {      
            var authenticationUrl = String.Format(GetAuthenticationFormatUrl(), ClientId, RedirectUri, Scopes);

            // CanProcess tells the web view when a redirect carries a result, HandleDefaultUrl may
            // replace the URL, and OnAuthenticationSuccessCallback finishes sign-in; cancelling
            // calls OnAuthenticationCancelled.
            var args = new WebViewCredentialsArgs(AuthenticatorType.Graph, authenticationUrl, CanProcess, HandleDefaultUrl, OnAuthenticationSuccessCallback,
                () => OnAuthenticationCancelled());
            StorageEventBus.Instance.OnWebViewCredentials(args);
        }

        /// <summary>
        /// When the type is not yet Graph_DE and the URL contains DefaultRedirectUri, switches to
        /// Graph_DE and returns a fresh authorize URL built from the second credential set; any
        /// other URL, including every URL after the switch, comes back unchanged.
        /// </summary>
        private string HandleDefaultUrl(string url)
        {
            if (!IsIncompatibleScopes() && url.Contains(Constants.DefaultRedirectUri))
            {
                // Must be set before the format call, because ClientId, RedirectUri and the format
                // string are all chosen by the type.
                AuthenticatorType = AuthenticatorType.Graph_DE;
                return String.Format(GetAuthenticationFormatUrl(), ClientId, RedirectUri, Scopes);
            }

            return url;
        }

        //We handle the OAuth redirect and look for an access token or a code that we can exchange for an access token.
        // So long as we get either we continue, else we fail authentication
        private bool CanProcess(string url)
        {
            var parameter = HttpUtils.UrlToParameterDictionary(url, true);

            return parameter.ContainsKey("code") || parameter.ContainsKey("access_token");
        }

        /// <summary>
        /// Exchanges a code for tokens and reports any exception through OnAuthenticationError
        /// instead of throwing; an access_token redirect is reported as an error too, and a URL
        /// with neither key does nothing.
        /// </summary>
        private void OnAuthenticationSuccessCallback(string url)
        {
            var parameter = HttpUtils.UrlToParameterDictionary(url, true);

            if (parameter.ContainsKey("code"))
            {
                try
                {
                    LogInWithWebAccessToken(parameter.Get("code"));
                }
                catch (Exception e)
                {
                    OnAuthenticationError(e);
                }
            }
            else if (parameter.ContainsKey("access_token"))
            {
                OnAuthenticationError(new CloudStorageAuthException("undefined found."));
            }
        }

        /* -------------------------------------------------------------- */
        protected internal override void AddAuthorization(HttpRequest request)
        {
            lock (@lock)
            {
                request.AddHeader(HttpConstants.Authorization,
                                  Constants.AuthorizationSchemeBearer + AccessToken);
            }
        }

        /// <summary>
        /// Posts a refresh_token grant to the token URL chosen by the type. If the reply leaves a
        /// token missing, or any step throws, such as bad JSON or content that is not
        /// StringContent, it falls back to Init for a full interactive sign-in; the HTTP call
        /// itself runs with CancellationToken.None.
        /// </summary>
        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            try
            {
                var request = new HttpRequest(HttpMethod.POST, GetTokenUriToRequestForRefresh().ToString());
                request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);
                var parameters = new Dictionary<string, string>
                    {
                        ["client_id"] = ClientId,
                        ["client_secret"] = ClientSecret,
                        ["refresh_token"] = RefreshToken,
                        ["grant_type"] = "refresh_token"
                    };
                // The scope parameter is sent only for Graph_DE.
                if (IsIncompatibleScopes())
                {
                    parameters.Add("scope", Scopes);
                }
                request.Content = new FormDataContent(parameters);

                var response = new HttpClient(null, false).Execute(request, CancellationToken.None);
                var authentication = JsonConvert.DeserializeObject<Authentication>(((StringContent) response.Content).ContentString);

                AccessToken = authentication.AccessToken;
                // A reply without a refresh token keeps the stored one, so Init follows only a
                // missing access token or a refresh token that was never stored.
                if (authentication.RefreshToken != null)
                    RefreshToken = authentication.RefreshToken;

                if (AccessToken == null || RefreshToken == null)
                    Init(cancellationToken);
                else
                    OnAuthenticationRefreshed();
            }
            catch (Exception)
            {
                Init(cancellationToken);
            }
        }

        /* -------------------------------------------------------------- */
        private void LogInWithWebAccessToken(string authorizationCode)
        {
            var request = new HttpRequest(HttpMethod.POST, GetTokenUriToRequestForRefresh().ToString());
            request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);
            var parameters = new Dictionary<string, string>
                {
                    ["code"] = authorizationCode,
                    ["client_id"] = ClientId,
                    ["client_secret"] = ClientSecret,
                    ["grant_type"] = "authorization_code",
                    ["redirect_uri"] = RedirectUri
                };
            if (IsIncompatibleScopes())
            {
                parameters.Add("scope", Scopes);
            }
            request.Content = new FormDataContent(parameters);

            var response = new HttpClient(null, false).Execute(request, CancellationToken.None);
            var authentication = JsonConvert.DeserializeObject<Authentication>(((StringContent) response.Content).ContentString);

            AccessToken = authentication.AccessToken;
            RefreshToken = authentication.RefreshToken;

            if (AccessToken != null && RefreshToken != null)
            {
                GetDriveInfo();
            }
            else
            {
                throw new CloudStorageAuthException(@"Authentication failed.");
            }
        }

        /* -------------------------------------------------------------- */
        private void GetDriveInfo()
        {
            //check for existing drive objects, the drive object received here is the default one  personal or business
            var errorLogs = new Dictionary<string, string>();
            var drives    = GetDriveObjects();

            //check if only OD 4 Biz drives are not filtered out
            if (drives.Exists(x => (x.WebUrl ?? string.Empty).ToLower().Contains("sharepoint.com")))
            {
                drives = new List<Drive>(drives.Where(x => (x.WebUrl ?? string.Empty).ToLower().Contains("my.sharepoint.com")));
            }
            else if (drives.Exists(x => (x.WebUrl ?? string.Empty).ToLower().Contains("my.sharepoint.de")))
            {
                // Reached only when no URL contains sharepoint.com; keeps drives whose URL
                // contains my.sharepoint.com or my.sharepoint.de.
                drives = new List<Drive>(drives.Where(x => (x.WebUrl ?? string.Empty).ToLower().Contains("my.sharepoint.com") || (x.WebUrl ?? string.Empty).ToLower().Contains("my.sharepoint.de")));
            }

            // errorLogs maps each drive id to a display name: a document library keeps its own
            // name, business and personal drives get fixed labels, and other drive types are
            // skipped. A repeated or null drive id makes Dictionary.Add throw.
            foreach (var drive in drives)
            {
                switch (drive.DriveType)
                {
                    case DriveType.DocumentLibrary:
                        errorLogs.Add(drive.Id, drive.Name);
                        break;
                    case DriveType.Business:
                        errorLogs.Add(drive.Id, "OneDrive 4 Business");
                        break;
                    case DriveType.Personal:
                        errorLogs.Add(drive.Id, "Microsoft OneDrive");
                        break;
                }
            }

            // No usable drive fails sign-in; several drives only log a warning, and the first
            // entry the dictionary enumerates is used.
            if (errorLogs.Count < 1)
            {
                throw new CloudStorageAuthException("No drive objects found.");
            }
            if (errorLogs.Count > 1)
            {
                Log.Core.Warn(@"More than one drive object located.", drives);
            }

            DriveId  = errorLogs.First().Key;
            rootName = errorLogs.First().Value;

            // A document library with no name leaves rootName null and fails here.
            if (DriveId == null || rootName == null)
                throw new CloudStorageAuthException("Authentication failed");

            // Success is signalled only after DriveId and rootName are stored.
            OnAuthenticationSuccess();
        }

        /* -------------------------------------------------------------- */
        private List<Drive> GetDriveObjects()
        {
            var ret = new List<Drive>();
            DriveSet result = null;

            try
            {
                var url = BaseUrl + "/me/drives";
                var request = new HttpRequest(HttpMethod.GET, url);
                AddAuthorization(request);

                var response = new HttpClient(null, false).Execute(request, CancellationToken.None);

                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    return ret;

                result = JsonConvert.DeserializeObject<DriveSet>(((StringContent) response.Content).ContentString);
            }
            catch (Exception e)
            {
                Log.Core.Warn("Request for drive failed", e);
            }

            if (result?.Value != null && result.Value.Length > 0)
            {
                ret.AddRange(result.Value);
            }

            return ret;
        }
    }
}
