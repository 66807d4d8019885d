/*
 * Issues authenticated JSON calls to the key server's REST API for users, key holders, groups,
 * memberships, organizations, invitations and the OAuth authorization code. Calls flow through the
 * Request overloads, which build the URL, query parameters and JSON body, and then through
 * Execute. Execute can serve cached responses and turns failures into exceptions. Underneath,
 * ExecuteWithTokenRefresh attaches the client-state and bearer headers under a lock and retries
 * once after a token refresh. ClientState holds the server-reported state; GetUser updates it and
 * raises OnClientStateChanged, while IsRefreshUserRequired compares it with a live server value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net;
using System.Threading;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Serialization;
using static Fenvivia.Common.Http.HttpUtils;
using static Fenvivia.Common.Helpers.EnvironmentUtils;

namespace Rentevia.Core.KeyServer.Api
{
    public class RenteviaOperator
    {
        private readonly string _authorizeUrl;
        private readonly string _baseUrl;
        private readonly string _whisplyUrl;
        private readonly string _whisplyClientId;
        private readonly IHttpClient _httpClient;
        private readonly RenteviaAuthenticator _authenticator;
        /// <summary>
        /// Serializes ExecuteWithTokenRefresh, so one request and any token refresh it triggers run
        /// at a time per operator.
        /// </summary>
        private readonly object _syncObj;
        /// <summary>
        /// The same parser instance both writes request payloads and reads every response body.
        /// </summary>
        private readonly ReferenceAwareJsonParser _parser;

        /// <summary>
        /// Sent as a header on each request while non-null. It is compared with the server's value
        /// to detect that the user's data changed.
        /// </summary>
        public string ClientState;
        private Action<string> _clientStateChangedAction;

        public RenteviaOperator(RenteviaAuthenticator authenticator, string authorizeUrl, string baseUrl, string whisplyUrl, string whisplyClientId, string clientState, IHttpClient httpClient)
        {
            _authenticator = authenticator;
            _authorizeUrl = authorizeUrl;
            _baseUrl = baseUrl;
            _whisplyUrl = whisplyUrl;
            _whisplyClientId = whisplyClientId;
            _httpClient = httpClient;
            _syncObj = new object();
            _parser = new ReferenceAwareJsonParser();

            ClientState = clientState;
        }

        public Action<string> OnClientStateChanged { set => _clientStateChangedAction = value; }

        public KeyServerUser GetUser(bool preferCache, CancellationToken cancellationToken)
        {
            // Because nested equals include, the query value is the list twice, for example
            // "organization,...,sponsorship,organization,...,sponsorship".
            const string include = "organization,entitlement,keys,policies,publickeys,sponsorship";
            const string nested = include;
            var parameters = new Dictionary<string, string> { { "include", include + "," + nested } };

            var request = Request(HttpMethod.GET, Settings.ApiUsers, Settings.UserMe, parameters, null);
            var response = Execute(request, preferCache, cancellationToken);

            // A header on the user response takes precedence. Without one, a second GET fetches
            // the state, and its cached flag is discarded.
            var clientState = response.Headers[Settings.ClientStateHeader] ?? GetClientStateFromIsLastClientState(cancellationToken, out _);
            // A cached response may carry an old state, so only a fresh response can update
            // ClientState. The callback fires only when the value actually differs.
            if (!response.Cached && !Object.Equals(clientState, ClientState))
            {
                ClientState = clientState;
                ClientStateChanged(ClientState);
            }

            // Unlike Request(request, token), this parses the body directly, so no cached flag is
            // added to the user data.
            return new KeyServerUser(_parser.ReadDictionary(((StringContent)response.Content).ContentString));
        }

        public List<KeyServerUser> GetUsers(List<string> ids, bool preferCache, CancellationToken cancellationToken)
        {
            const string list = Settings.KeyServerList;
            var parameters = new Dictionary<string, string> {
                {"ids", string.Join(",", ids) },
                { "include", list },
            };

            // An empty entity path still takes the non-null branch in Request, producing the users
            // path with a trailing slash. Each id in the list is joined with commas into one query
            // value.
            var request = Request(HttpMethod.GET, Settings.ApiUsers, string.Empty, parameters, null);

            var response = Execute(request, preferCache, cancellationToken);

            // The body must hold a Users list whose entries are dictionaries; otherwise the casts
            // throw.
            return ((List<object>)_parser.ReadDictionary(((StringContent)response.Content).ContentString)[Settings.Users]).Select(kU => new KeyServerUser((Dictionary<string, object>)kU)).ToList();
        }

        /// <summary>
        /// Returns true when the live server state differs from the held one. A state that came
        /// from the cache throws ServerNotAvailableException instead of being trusted.
        /// </summary>
        public bool IsRefreshUserRequired(CancellationToken cancellationToken)
        {
            var clientState = GetClientStateFromIsLastClientState(cancellationToken, out var error);
            if (error)
                throw new ServerNotAvailableException();

            return !Object.Equals(clientState, ClientState);
        }

        /// <summary>
        /// Returns the client state reported by the KeyServer. The error
        /// out parameter is set to true if the response was served from
        /// the cache instead of the server.
        /// </summary>
        string GetClientStateFromIsLastClientState(CancellationToken cancellationToken, out bool error)
        {
            // Settings.ClientStateKey serves both as the path segment and as the response key read
            // below. With no entity path, the URL is the base plus that key.
            var request = Request(HttpMethod.GET, Settings.ClientStateKey, null, null, null);

            var content = Request(request, cancellationToken);
            error = (bool)content[Settings.CachedKey];

            return (string)content[Settings.ClientStateKey];
        }

        public void UpdateUser(string id, KeyServerObject diffUser, CancellationToken cancellationToken)
        {
            var request = Request(HttpMethod.PUT, Settings.ApiUsers, id, null, diffUser);
            Execute(request, cancellationToken);
        }

        public KeyServerKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken)
        {
            // The id or e-mail is appended as a path segment under the key holders path.
            var request = Request(HttpMethod.GET, Settings.ApiKeyHolders, idOrEmail, null, null);
            var data = Request(request, cancellationToken);
            var type = (string)data.Get(Settings.Type);
            // The type is matched by substring in the order users, groups, organizations, and the
            // first match wins. Any other type throws.
            if (type.Contains(Settings.ApiUsers))
            {
                return new KeyServerUser(data);
            }

            if (type.Contains(Settings.ApiGroups))
            {
                return new KeyServerGroup(data);
            }

            if (type.Contains(Settings.ApiOrganizations))
            {
                return new KeyServerOrganization(data);
            }

            throw new Exception("Unknown KeyHolder type: ");
        }

        public KeyServerGroup CreateGroup(KeyServerGroup group, CancellationToken cancellationToken)
        {
            const string include = Settings.KeyServerList;
            const string nested = include;
            // The same doubled include list as in GetUser, here built from the shared list
            // constant.
            var parameters = new Dictionary<string, string> { { "include", include + "," + nested } };

            var payload = group.GetDictionaryRepresentation(false);
            var request = Request(HttpMethod.POST, Settings.ApiGroups, null, parameters, payload);
            // The parsed dictionary handed to KeyServerGroup also contains the injected cached
            // flag.
            return new KeyServerGroup(Request(request, cancellationToken));
        }

        public void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken)
        {
            var request = Request(HttpMethod.PUT, Settings.ApiGroups, id, null, diffGroup);
            Execute(request, cancellationToken);
        }

        public KeyServerMembership GetGroupMembership(string id, CancellationToken cancellationToken)
        {
            var parameters = new Dictionary<string, string> { { "include", Settings.ApiKeyHolders } };
            var request = Request(HttpMethod.GET, Settings.ApiMemberships, id, parameters, null);
            return new KeyServerMembership(Request(request, cancellationToken));
        }

        public void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken)
        {
            var request = Request(HttpMethod.PUT, Settings.ApiMemberships, id, null, diffGroupMembership);
            Execute(request, cancellationToken);
        }

        public KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken)
        {
            const string nested = "members,keys,policies,publickeys,sponsorship";
            // Also sends cache=off, and since preferCache is false here the network is always
            // tried before any cache fallback.
            var parameters = new Dictionary<string, string> { { "include", nested }, { "cache", "off" } };

            var request = Request(HttpMethod.GET, Settings.ApiOrganizations, id, parameters, null);
            return new KeyServerOrganization(Request(request, cancellationToken));
        }

        public void Invite(KeyServerInvitation invitation, CancellationToken cancellationToken)
        {
            var payload = invitation.GetDictionaryRepresentation(false);

            var request = Request(HttpMethod.POST, Settings.ApiInvitations, null, null, payload);
            Execute(request, cancellationToken);
        }


        public string GetAuthorizationCode(CancellationToken cancellationToken)
        {
            var urlParameter = new Dictionary<string, string>()
            {
                { Settings.ResponseType, Settings.ResponseTypeCode },
                { Settings.RedirectUri, UrlCombine(_whisplyUrl, Settings.RedirectPath)},
                { Settings.ClientId, _whisplyClientId }
            };

            // The authorize URL is absolute, so this overload is used without the base URL.
            // Turning off auto-redirect keeps the 302 visible so its Location can be read.
            var request = Request(HttpMethod.GET, _authorizeUrl, urlParameter);
            request.AllowAutoRedirect = false;
            // Calls ExecuteWithTokenRefresh directly, skipping Execute's cache fallbacks and error
            // mapping. Any non-302 answer becomes a KeyServerException.
            var response = ExecuteWithTokenRefresh(request, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            if (response.StatusCode != HttpStatusCode.Found)
            {
                throw new KeyServerException(string.Format(Settings.LocationGetRequestFailed, response.StatusCode), null);
            }

            if (!response.Headers.ContainsKey(Settings.Location))
            {
                throw new KeyServerException(Settings.LocationHeaderMissing, null);
            }

            // The code is taken from the Location parameter whose name equals
            // Settings.ResponseTypeCode. A missing parameter throws.
            var parameters = UrlToParameterDictionary(response.Headers.Get(Settings.Location), true);
            var code = parameters.ContainsKey(Settings.ResponseTypeCode) ? parameters[Settings.ResponseTypeCode] : null;

            if (code == null)
            {
                throw new KeyServerException(Settings.CodeMissingInLocation, null);
            }

            return code;
        }

        private HttpRequest Request(HttpMethod httpMethod, string apiPath, string entityPath, Dictionary<string, string> parameters, Dictionary<string, object> payload)
        {
            // A null entity path gives just the API path. Otherwise the two are joined with one
            // slash, so an entity path of "me" yields the API path + "/" + "me".
            var relativeUrl = entityPath != null ? apiPath + "/" + entityPath : apiPath;

            var request = Request(httpMethod, UrlCombine(_baseUrl, relativeUrl), parameters);
            // The JSON content type is set even on GETs that carry no body.
            request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationJson);

            if (payload != null)
            {
                var content = _parser.WriteAsString(payload);
                request.Content = new StringContent(content);
            }

            return request;
        }

        /// <summary>
        /// Parameters become request parameters, and a null dictionary adds none. The language is
        /// read on every call, so it follows the current culture.
        /// </summary>
        private HttpRequest Request(HttpMethod httpMethod, string url, Dictionary<string, string> parameters)
        {
            var request = new HttpRequest(httpMethod, url);
            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    request.AddParameter(param.Key, param.Value);
                }
            }

            request.AddHeader(HttpConstants.AcceptLanguage, CurrentCulture.TwoLetterISOLanguageName);
            request.AddHeader(HttpConstants.UserAgent, GetRenteviaUserAgent());

            return request;
        }

        private Dictionary<string, object> Request(HttpRequest request, CancellationToken cancellationToken)
        {
            var response = Execute(request, cancellationToken);

            // Storing the cached flag in the parsed body lets callers tell a cached answer from a
            // live one. It overwrites any server field with the same key.
            var data = _parser.ReadDictionary(((StringContent)response.Content).ContentString);
            data[Settings.CachedKey] = response.Cached;
            return data;
        }

        /// <summary>
        /// Executes single request while handling our custom exceptions
        /// thrown if the server responded with an error. In case the response
        /// was successfull we will continue to check and handle the internal
        /// response from the KeyServer. 
        /// </summary>
        private HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken)
        {
            return Execute(request, false, cancellationToken);
        }
        /// <summary>
        /// Order of fallbacks: cache-first when preferred, then network, then the cache on timeout
        /// or unknown host, then a status-header check, then a cached copy for some 5xx codes, then
        /// mapping of any other non-success status to exceptions.
        /// </summary>
        private HttpResponse Execute(HttpRequest request, bool preferCache, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // With preferCache, a cache hit skips the network entirely, but it still goes through
            // the status-header and status-code checks below.
            var response = preferCache ? _httpClient.TryGetCachedResponse(request) : null;
            if (response == null)
            {
                try
                {
                    response = ExecuteWithTokenRefresh(request, cancellationToken);
                }
                catch (TimeoutException)
                {
                    // A timeout is tolerated only when a cached copy exists. Otherwise the
                    // original TimeoutException is rethrown.
                    response = _httpClient.TryGetCachedResponse(request);
                    if (response == null)
                    {
                        throw;
                    }
                }
                catch (UnknownHostException)
                {
                    // Handled the same way as a timeout: use the cached copy if there is one,
                    // otherwise rethrow.
                    response = _httpClient.TryGetCachedResponse(request);
                    if (response == null)
                    {
                        throw;
                    }
                }
            }

            // A response whose status header is missing or is neither active nor prepare is
            // replaced by the cached copy. That copy must itself carry an accepted value;
            // otherwise the server is treated as unreachable via UnknownHostException.
            response.Headers.TryGetValue(HttpConstants.BcStatus, out var statusHeader);

            if (!Object.Equals(HttpConstants.BcStatusValueActive, statusHeader) && !Object.Equals(HttpConstants.BcStatusValuePrepare, statusHeader))
            {
                response = _httpClient.TryGetCachedResponse(request);

                if (response == null)
                {
                    throw new UnknownHostException();
                }

                response.Headers.TryGetValue(HttpConstants.BcStatus, out statusHeader);

                if (!Object.Equals(HttpConstants.BcStatusValueActive, statusHeader) && !Object.Equals(HttpConstants.BcStatusValuePrepare, statusHeader))
                {
                    throw new UnknownHostException();
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            var status = response.StatusCode;
            // For these server errors, a cached copy replaces the response when one exists.
            // Otherwise the error continues to the mapping below.
            if (status == System.Net.HttpStatusCode.InternalServerError ||
                status == System.Net.HttpStatusCode.NotImplemented ||
                status == System.Net.HttpStatusCode.BadGateway ||
                status == System.Net.HttpStatusCode.ServiceUnavailable ||
                status == System.Net.HttpStatusCode.GatewayTimeout ||
                status == System.Net.HttpStatusCode.HttpVersionNotSupported)
            {
                var cachedResponse = _httpClient.TryGetCachedResponse(request);
                if (cachedResponse != null)
                {
                    response = cachedResponse;
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Only 302, 200 and 304 count as success and are returned unchanged.
            if (response.StatusCode == System.Net.HttpStatusCode.Found ||
                response.StatusCode == System.Net.HttpStatusCode.OK ||
                response.StatusCode == System.Net.HttpStatusCode.NotModified)
            {
                return response;
            }

            // The body is checked for known error codes in this fixed order, and the first match
            // wins. The matched code is used as both error and description.
            if (((StringContent)response.Content).ContentString.Contains(Settings.ErrorEmailTaken))
            {
                throw new SecApiException(response.StatusCode, Settings.ErrorEmailTaken, Settings.ErrorEmailTaken, null);
            }
            if (((StringContent)response.Content).ContentString.Contains(Settings.ErrorDuplicateChallenge))
            {
                throw new SecApiException(response.StatusCode, Settings.ErrorDuplicateChallenge, Settings.ErrorDuplicateChallenge, null);
            }
            if (((StringContent)response.Content).ContentString.Contains(Settings.ErrorDto))
            {
                throw new SecApiException(response.StatusCode, Settings.ErrorDto, Settings.ErrorDto, null);
            }

            // Any other failure must have a JSON error body, which is parsed for the error,
            // description and extra information.
            var error = new KeyServerError(_parser.ReadDictionary(((StringContent)response.Content).ContentString));
            throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
        }

        private HttpResponse ExecuteWithTokenRefresh(HttpRequest request, CancellationToken cancellationToken)
        {
            // The lock spans both network calls and the refresh, so concurrent callers wait. A 401
            // therefore triggers at most one refresh at a time.
            lock (_syncObj)
            {
                if (ClientState != null)
                {
                    // The request object is changed in place, so the retry below reuses these
                    // headers.
                    request.AddHeader(Settings.ClientStateHeader, ClientState);
                }

                _authenticator.AddAuthorization(request);
                var response = _httpClient.Execute(request, cancellationToken);

                // Only 401 triggers a refresh, and there is exactly one retry. A second 401 is
                // returned to Execute, which maps it to an exception.
                if (response.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {
                    return response;
                }
                else
                {
                    // A failed refresh throws out of Grant, so the retry never runs.
                    _authenticator.Refresh(cancellationToken);

                    // Re-adding authorization picks up the token that Refresh just stored.
                    _authenticator.AddAuthorization(request);
                    cancellationToken.ThrowIfCancellationRequested();
                    return _httpClient.Execute(request, cancellationToken);
                }
            }
        }

        private void ClientStateChanged(string clientState)
        {
            _clientStateChangedAction?.Invoke(clientState);
        }
    }
}
