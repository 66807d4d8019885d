/*
 * Runs an OAuth 2.0 authorization-code sign-in against a Microsoft Graph token endpoint and keeps
 * the resulting tokens and the chosen drive. Init raises a web-view event with callbacks. The web
 * view passes redirect URLs to them, CaptureCredentials exchanges the code in GetToken, and
 * GetDrive then picks a drive. Every endpoint, key and scope is chosen through UseDeApp, so once
 * ParametersCaptured sets AuthenticatorType to Graph_DE, all later calls use the DE values.
 */
using Rentevia.Core.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Implementation.Microsoft;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.Microsoft
{
    public partial class MicrosoftGraphStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        /// <summary>
        /// Set only by GetDrive after a successful token exchange, and serialized with the instance
        /// together with the root name and both tokens, so they persist across a save and reload.
        /// </summary>
        [JsonProperty("driveId")]
        private string _driveId;

        [JsonProperty("rootName")]
        private string _rootName;

        [Sensitive]
        [JsonProperty("refreshToken")]
        private string _refreshToken;

        [Sensitive]
        [JsonProperty("accessToken")]
        private string _accessToken;

        /// <summary>
        /// Public and serialized; through UseDeApp its value decides every endpoint and credential,
        /// and ParametersCaptured may change it to Graph_DE in the middle of a sign-in.
        /// </summary>
        [JsonProperty("authenticatorType")]
        public AuthenticatorType AuthenticatorType;

        /// <summary>
        /// Excluded from JSON and rebuilt for each instance: entries 0 and 1 of the key list fill
        /// the default app's id and secret, while _apiKeysDe below takes entries 2 and 3; both use
        /// the same redirect URL.
        /// </summary>
        [JsonIgnore]
        private readonly Dictionary<string, string> _apiKeys = new Dictionary<string, string>
        {
            [ApiKeyName] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[0],
            [ApiSecretName] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[1],
            [RedirectUriName] = Request.AuthenticationRedirectUrl
        };

        [JsonIgnore]
        private readonly Dictionary<string, string> _apiKeysDe = new Dictionary<string, string>
        {
            [ApiKeyName] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[2],
            [ApiSecretName] = ApiKeys.GetKey(typeof(MicrosoftGraphStorageAuthenticator))[3],
            [RedirectUriName] = Request.AuthenticationRedirectUrl
        };

        public MicrosoftGraphStorageAuthenticator(AuthenticatorType authenticatorType)
        {
            AuthenticatorType = authenticatorType;
        }

        /// <summary>
        /// These selectors read UseDeApp on every call instead of caching, so a change to
        /// AuthenticatorType applies from the next request on.
        /// </summary>
        private string ApiKey() => UseDeApp() ? _apiKeysDe[ApiKeyName] : _apiKeys[ApiKeyName];

        private string ApiSecret() => UseDeApp() ? _apiKeysDe[ApiSecretName] : _apiKeys[ApiSecretName];

        private string RedirectUri() => UseDeApp() ? _apiKeysDe[RedirectUriName] : _apiKeys[RedirectUriName];

        private string Scope() => UseDeApp() ? ScopesDe : Scopes;

        [NotNull]
        public string BaseUrl => UseDeApp() ? BaseUrlDe : BaseUrlDefault;

        public string DriveId => _driveId;

        public string RootName => _rootName;

        private string RequestAuthUrl() => UseDeApp() ? RequestAuthUrlDe : RequestAuthUrlDefault;

        private Uri RequestTokenUri() => UseDeApp() ? new Uri(RequestTokenUrlDe) : new Uri(RequestTokenUrlDefault);

        private bool UseDeApp() => AuthenticatorType == AuthenticatorType.Graph_DE;

        /// <summary>
        /// Returns a new operator on each read, each bound to this same instance, so all of them
        /// share its tokens and drive.
        /// </summary>
        [NotNull]
        public override IStorageOperator Operator => new MicrosoftGraphStorageOperator(this);

        /// <summary>
        /// Starts interactive sign-in: the client id, redirect URI and scope are passed as format
        /// arguments 0, 1 and 2 to the auth URL template.
        /// </summary>
        public override void Init(CancellationToken cancellationToken)
        {
            var url = string.Format(RequestAuthUrl(), ApiKey(), RedirectUri(), Scope());

            StorageEventBus.Instance.OnWebViewCredentials(new WebViewCredentialsArgs(AuthenticatorType.OneDriveBusiness, url,
                CanCaptureCredentialsCallback, ParametersCaptured, CaptureCredentials, OnAuthenticationCancelled));
        }

        /// <summary>
        /// Switches to the DE app only when it is not already in use and the URL contains
        /// login.microsoftonline.de, then rebuilds the auth URL from the DE values. Any other URL
        /// is returned unchanged; for example, one on login.microsoftonline.com leaves the type as
        /// it is.
        /// </summary>
        private string ParametersCaptured(string url)
        {
            var useDe = !UseDeApp() && url.Contains("login.microsoftonline.de");
            string authUrl;
            if (useDe)
            {
                AuthenticatorType = AuthenticatorType.Graph_DE;
                authUrl = string.Format(RequestAuthUrl(), ApiKey(), RedirectUri(), Scope());
            }
            else
            {
                authUrl = url;
            }
            return authUrl;
        }

        private bool CanCaptureCredentialsCallback([NotNull] string url)
        {
            var parameters = HttpUtils.UrlToParameterDictionary(url, true);
            var result = parameters.ContainsKey(MicrosoftAuthenticationResponseType.Code) || parameters.ContainsKey(MicrosoftAuthenticationResponseType.Error);

            return result;
        }

        /// <summary>
        /// A URL that carries both parameters is treated as a code, since the code check comes
        /// first; one with neither does nothing.
        /// </summary>
        private void CaptureCredentials(string url)
        {
            var parameters = HttpUtils.UrlToParameterDictionary(url, true);
            if (parameters.ContainsKey(MicrosoftAuthenticationResponseType.Code))
            {
                try
                {
                    // Failures in the token exchange or the drive lookup are reported through
                    // OnAuthenticationError instead of propagating to the caller of this callback.
                    GetToken(parameters.Get(MicrosoftAuthenticationResponseType.Code));
                }
                catch (Exception ex)
                {
                    OnAuthenticationError(ex);
                }
            }
            else if (parameters.ContainsKey(MicrosoftAuthenticationResponseType.Error))
            {
                OnAuthenticationError(new CloudStorageAuthException("Authorization to application was denied by user."));
            }
        }

        /// <summary>
        /// Locks on this instance while the access token is read into the header; a null token
        /// still yields "Bearer " with nothing after it.
        /// </summary>
        protected internal override void AddAuthorization(HttpRequest request)
        {
            lock (this)
            {
                request.AddHeader("Authorization", $"Bearer {_accessToken}");
            }
        }

        /// <summary>
        /// Exchanges the stored refresh token for a new access token. Any exception, including a
        /// failed cast or parse of the reply, falls back to Init and a fresh interactive sign-in
        /// instead of being thrown.
        /// </summary>
        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            try
            {
                var request = new HttpRequest(HttpMethod.POST, RequestTokenUri().ToString());
                request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);
                var parameters = new Dictionary<string, string>
                {
                    ["client_id"] = ApiKey(),
                    ["client_secret"] = ApiSecret(),
                    ["refresh_token"] = _refreshToken,
                    ["grant_type"] = "refresh_token"
                };

                // Only the DE endpoint receives the scope, sent as a "resource" form field.
                if (UseDeApp())
                {
                    parameters.Add("resource", Scope());
                }

                request.Content = new FormDataContent(parameters);

                var response = HttpClientFactory.Create().Execute(request);
                var result = (StringContent)response.Content;
                var authentication = JsonConvert.DeserializeObject<Authentication>(result.ContentString);

                _accessToken = authentication.AccessToken;
                // A reply without a refresh token keeps the old one, so only a missing access
                // token, or a refresh token that was never set, sends control back to Init.
                if (authentication.RefreshToken != null)
                {
                    _refreshToken = authentication.RefreshToken;
                }

                if (_accessToken == null || _refreshToken == null)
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
        /// Both tokens must be stored before GetDrive runs, because GetDrives signs its request
        /// with the new access token.
        /// </summary>
        private void GetToken([NotNull] string authorizationCode)
        {
            var request = new HttpRequest(HttpMethod.POST, RequestTokenUri().ToString());
            request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);
            var parameters = new Dictionary<string, string>
            {
                [MicrosoftAuthenticationResponseType.Code] = authorizationCode,
                ["client_id"] = ApiKey(),
                ["client_secret"] = ApiSecret(),
                ["grant_type"] = "authorization_code",
                ["redirect_uri"] = RedirectUri(),
            };

            if (UseDeApp())
            {
                parameters.Add("resource", Scope());
            }

            request.Content = new FormDataContent(parameters);

            var response = HttpClientFactory.Create().Execute(request);
            var result = (StringContent)response.Content;
            var authentication = JsonConvert.DeserializeObject<Authentication>(result.ContentString);

            // Unlike a refresh, both tokens are overwritten here, so a reply that lacks either one
            // ends the sign-in with an exception.
            _accessToken = authentication.AccessToken;
            _refreshToken = authentication.RefreshToken;

            if (_accessToken != null && _refreshToken != null)
            {
                GetDrive();
            }
            else
            {
                throw new CloudStorageAuthException("Error requesting access in fallback mode");
            }
        }

        /// <summary>
        /// Business drives win if any exist, otherwise document libraries, otherwise the list is
        /// kept as it is. For example, one Personal and one Business drive leave only the Business
        /// drive, which gets the name "OneDrive for Business".
        /// </summary>
        private void GetDrive()
        {
            var drives = new Dictionary<string, string>();
            var driveList = GetDrives();

            var businesses = driveList.Exists(it => it.DriveType == Json.DriveType.Business);
            if (businesses)
            {
                driveList = new List<Drive>(driveList.Where(it => it.DriveType == Json.DriveType.Business));
            }
            else
            {
                var lists = driveList.Exists(it => it.DriveType == Json.DriveType.DocumentLibrary);
                if (lists)
                {
                    driveList = new List<Drive>(driveList.Where(it => it.DriveType == Json.DriveType.DocumentLibrary));
                }
            }

            // Drive types other than these three are skipped, so a list made only of such drives
            // reaches the empty check and throws; Dictionary.Add also throws if two drives share
            // an id.
            foreach (var drive in driveList)
            {
                switch (drive.DriveType)
                {
                    case Json.DriveType.DocumentLibrary:
                        drives.Add(drive.Id, drive.Name);
                        break;
                    case Json.DriveType.Business:
                        drives.Add(drive.Id, "OneDrive for Business");
                        break;
                    case Json.DriveType.Personal:
                        drives.Add(drive.Id, "OneDrive");
                        break;
                }
            }

            if (drives.Count < 1)
            {
                throw new CloudStorageAuthException("Could not find an API drive that is compatible.");
            }

            // With several candidates the code only logs a warning and keeps the first entry the
            // dictionary enumerates; the user is offered no choice.
            if (drives.Count > 1)
            {
                Log.Core.Warn("User has multiple drives. Currently, the first from [selection] will be used.", driveList);
            }

            _driveId = drives.First().Key;
            _rootName = drives.First().Value;

            if (_driveId == null || _rootName == null)
            {
                throw new CloudStorageAuthException("Could not save the drive or root name after login");
            }

            OnAuthenticationSuccess();
        }

        /// <summary>
        /// Returns an empty list, never null, when the request throws, the status is not 200 OK, or
        /// the reply holds no drives; errors are logged as warnings and not rethrown.
        /// </summary>
        [NotNull]
        private List<Drive> GetDrives()
        {
            var result = new List<Drive>();
            DriveSet driveSet = null;

            try
            {
                var url = $"{BaseUrl}/drives";
                var request = new HttpRequest(HttpMethod.GET, url);
                AddAuthorization(request);
                var response = HttpClientFactory.Create().Execute(request, CancellationToken.None);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    return result;
                }
                var content = (StringContent)response.Content;
                driveSet = JsonConvert.DeserializeObject<DriveSet>(content.ContentString);
            }
            catch (Exception ex)
            {
                Log.Core.Warn("Get Drives result was not successful");
                Log.Core.Warn(ex);
            }

            if (driveSet?.Value != null && driveSet.Value.Length > 0)
            {
                result.AddRange(driveSet.Value);
            }
            return result;
        }
    }
}
