/*
 * Talks to the key server's REST API for users, groups, memberships, organizations, invitations
 * and the authorization code. Requests are built by the CreateHttpRequest overloads and sent
 * through Execute, which can use cached responses, falls back to the cache on timeouts, unknown
 * hosts, unexpected Server headers and 5xx codes, and turns unaccepted statuses into
 * SecApiException. SignAndExecute does the actual send under a lock: it adds the client state
 * header and authorization, and on 401 it refreshes the tokens and sends once more. ClientState is
 * shared between these paths: it is sent with each signed request and is replaced by GetUser,
 * which notifies OnClientStateChanged when the value differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Rentevia.Core.Annotations;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Resources;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;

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
        /// Makes SignAndExecute run for one request at a time, so the client state header, the
        /// authorization and a possible token refresh of one request never interleave with
        /// another's.
        /// </summary>
        private readonly object _executeLock;
        private readonly ReferenceAwareJsonParser _jsonParser;
        /// <summary>
        /// When null, no client state header is sent. GetUser overwrites it when the server reports
        /// a different value.
        /// </summary>
        public string ClientState;

        /// <summary>
        /// Can only be set from outside. Notify calls it, and only GetUser triggers Notify;
        /// IsRefreshUserRequired compares but never updates or notifies.
        /// </summary>
        public Action<string> OnClientStateChanged { set; private get; }

        public RenteviaOperator(RenteviaAuthenticator authenticator, string authorizeUrl, string baseUrl, string whisplyUrl, string whisplyClientId, string clientState, IHttpClient httpClient)
        {
            _authenticator = authenticator;
            _authorizeUrl = authorizeUrl;
            _baseUrl = baseUrl;
            _whisplyUrl = whisplyUrl;
            _whisplyClientId = whisplyClientId;
            _httpClient = httpClient;
            _executeLock = new object();
            _jsonParser = new ReferenceAwareJsonParser();
            ClientState = clientState;
        }

        /// <summary>
        /// The options value is structure + "/" + fields, here Organizations and Groups. With
        /// preferCache set, a stored response may be returned without a network call. This method
        /// reads the raw response rather than going through ExecuteAndParse, so the cached flag is
        /// not added to the user's dictionary.
        /// </summary>
        public KeyServerUser GetUser(string idOrEmail, bool preferCache, CancellationToken cancellationToken)
        {
            // HttpRequest

            var structure = KeyServerEndpoint.Organizations;
            var fields = Api.Structure.Groups;
            var options = new Dictionary<string, string> { { Api.Query.Options, structure + "/" + fields } };
            var httpRequest = CreateHttpRequest(HttpMethod.GET, KeyServerEndpoint.Users, idOrEmail, options);
            var httpResponse = Execute(httpRequest, preferCache, cancellationToken);
            bool cached;
            var clientState = httpResponse.Headers[ApiHeaderKey.ClientStateResponse];

            // check if clientState is sent
            if (clientState == null)
            {
                // If the response has no client state header, a separate canary request supplies
                // it. The cached flag it reports is not checked here.
                clientState = GetClientState(cancellationToken, out cached);
            }

            // The static Equals compares strings by value and treats two nulls as equal, so only a
            // real change updates the field and fires the callback.
            if (!Equals(clientState, ClientState))
            {
                ClientState = clientState;
                Notify(ClientState);
            }

            // dictionary representation

            var dictionaryRepresentation = _jsonParser.ReadDictionary(((StringContent)httpResponse.Content).ContentString);
            return new KeyServerUser(dictionaryRepresentation);
        }

        /// <summary>
        /// Returns true when the canary's client state differs from the stored one. The stored
        /// value is left as it is, so the caller decides whether to refetch the user, for example
        /// through GetUser.
        /// </summary>
        public bool IsRefreshUserRequired(CancellationToken cancellationToken)
        {
            bool cached;
            var clientState = GetClientState(cancellationToken, out cached);

            // A cached canary answer only repeats an old state, so instead of comparing against it
            // the method reports that the server could not be reached.
            if (cached)
            {
                throw new ServerNotAvailableException();
            }

            return !Equals(clientState, ClientState);
        }

        private string GetClientState(CancellationToken cancellationToken, out bool cached)
        {
            const HttpMethod httpMethod = HttpMethod.GET;

            var httpRequest = CreateHttpRequest(httpMethod, KeyServerEndpoint.Canary);

            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // The cast relies on ExecuteAndParse having added the cached entry to every parsed
            // result.
            cached = (bool) result[RenteviaConstants.ApiResultCached];
            return (string)result[KeyServerEndpoint.Canary];
        }

        /// <summary>
        /// The diff object is serialized as the JSON body of a PATCH. The response body is ignored,
        /// and failures arrive as exceptions from Execute.
        /// </summary>
        public void UpdateUser(string id, KeyServerObject diffUser, CancellationToken cancellationToken)
        {
            var httpRequest = CreateHttpRequest(HttpMethod.PATCH, KeyServerEndpoint.Users, id, null, diffUser);
            Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// The sign-up: a new user with its keys and password hash. It is sent before the user has
        /// tokens, so it carries none.
        /// </summary>
        public KeyServerUser CreateUser(KeyServerUser user, CancellationToken cancellationToken)
        {
            // HttpRequest

            var dictionaryRepresentation = user.GetDictionaryRepresentation(false);
            // Both query parameters and id are null, so the POST goes to the users endpoint
            // itself.
            var httpRequest = CreateHttpRequest(HttpMethod.POST, KeyServerEndpoint.Users, null, null, dictionaryRepresentation);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var newUser = new KeyServerUser(result);
            // The user is rebuilt from the server's reply, which also contains the cached entry
            // that ExecuteAndParse added.
            return newUser;
        }

        public KeyServerKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken)
        {
            // HttpRequest

            var httpRequest = CreateHttpRequest(HttpMethod.GET, KeyServerEndpoint.KeyHolder, idOrEmail);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var type = (string) result.Get(Api.Result.Type);
            KeyServerKeyHolder keyHolder;

            // The Type value is tested by substring in this order: users, then groups, then
            // organizations. The first match wins, and any other value throws with the localized
            // invalid-response message.
            if (type.Contains(KeyServerEndpoint.Users))
            {
                keyHolder = new KeyServerUser(result);
            }
            else if (type.Contains(KeyServerEndpoint.Groups))
            {
                keyHolder = new KeyServerGroup(result);
            }
            else if (type.Contains(KeyServerEndpoint.Organizations))
            {
                keyHolder = new KeyServerOrganization(result);
            }
            else
            {
                throw new Exception(RenteviaLocalization.Errors.InvalidResponse);
            }

            return keyHolder;
        }

        public KeyServerGroup GetGroup(string id, CancellationToken cancellationToken)
        {
            // HttpRequest

            var structure = Api.Structure.Users;
            // Users/Options asks the server to include the group's users in the reply.
            var fields = Api.Structure.Options;
            var options = new Dictionary<string, string> { { Api.Query.Options, structure + "/" + fields } };
            var httpRequest = CreateHttpRequest(HttpMethod.GET, KeyServerEndpoint.Groups, id, options);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var group = new KeyServerGroup(result);
            return group;
        }

        public KeyServerGroup CreateGroup(KeyServerGroup group, CancellationToken cancellationToken)
        {
            // HttpRequest

            var structure = Api.Structure.Users;
            var fields = Api.Structure.Options;
            // These are the same options as in GetGroup, so a new group comes back in the same
            // shape as a fetched one.
            var options = new Dictionary<string, string> { { Api.Query.Options, structure + "/" + fields } };
            var dictionaryRepresentation = group.GetDictionaryRepresentation(false);
            var httpRequest = CreateHttpRequest(HttpMethod.POST, KeyServerEndpoint.Groups, null, options, dictionaryRepresentation);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var newGroup = new KeyServerGroup(result);
            return newGroup;
        }

        public void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken)
        {
            // HttpRequest

            var httpRequest = CreateHttpRequest(HttpMethod.PATCH, KeyServerEndpoint.Groups, id, null, diffGroup);
            Execute(httpRequest, cancellationToken);
        }

        public void DeleteGroup(string id, CancellationToken cancellationToken)
        {
            // HttpRequest

            var httpRequest = CreateHttpRequest(HttpMethod.DELETE, KeyServerEndpoint.Groups, id);
            Execute(httpRequest, cancellationToken);
        }

        public KeyServerMembership GetGroupMembership(string id, CancellationToken cancellationToken)
        {
            // HttpRequest

            var options = new Dictionary<string, string> { { Api.Query.Options, KeyServerEndpoint.KeyHolder } };
            var httpRequest = CreateHttpRequest(HttpMethod.GET, KeyServerEndpoint.Memberships, id, options);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var groupMembership = new KeyServerMembership(result);
            return groupMembership;
        }

        public KeyServerMembership CreateGroupMembership(KeyServerMembership groupMembership, CancellationToken cancellationToken)
        {
            // HttpRequest

            var dictionaryRepresentation = groupMembership.GetDictionaryRepresentation(false);
            var httpRequest = CreateHttpRequest(HttpMethod.POST, KeyServerEndpoint.Memberships, null, null, dictionaryRepresentation);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var newGroupMembership = new KeyServerMembership(result);
            return newGroupMembership;
        }

        public void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken)
        {
            // HttpRequest

            var httpRequest = CreateHttpRequest(HttpMethod.PATCH, KeyServerEndpoint.Memberships, id, null, diffGroupMembership);
            Execute(httpRequest, cancellationToken);
        }

        public void DeleteGroupMembership(string id, CancellationToken cancellationToken)
        {
            // HttpRequest

            var httpRequest = CreateHttpRequest(HttpMethod.DELETE, KeyServerEndpoint.Memberships, id);
            Execute(httpRequest, cancellationToken);
        }

        public KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken)
        {
            // HttpRequest

            var httpRequest = CreateHttpRequest(HttpMethod.GET, KeyServerEndpoint.Organizations, id);
            var result = ExecuteAndParse(httpRequest, cancellationToken);

            // convert

            var organization = new KeyServerOrganization(result);
            return organization;
        }

        public void Invite(KeyServerInvitation invitation, CancellationToken cancellationToken)
        {
            // The invitation is posted as JSON, and any reply body is discarded.
            var dictionaryRepresentation = invitation.GetDictionaryRepresentation(false);
            var httpRequest = CreateHttpRequest(HttpMethod.POST, KeyServerEndpoint.Invitations, null, null, dictionaryRepresentation);
            Execute(httpRequest, cancellationToken);
        }

        [NotNull]
        public string GetAuthorizationCode(CancellationToken cancellationToken)
        {
            // HttpRequest

            var urlParameters = new Dictionary<string, string>
            {
                {AuthorizeQuery.ReponseType, AuthorizeQuery.CodeFlow},
                {AuthorizeQuery.RedirectUri,  HttpUtils.UrlCombine(_whisplyUrl, HttpUtils.CallbackPath)},
                {AuthorizeQuery.ClientId, _whisplyClientId}
            };

            // This uses the full authorize URL instead of _baseUrl and the three-argument
            // overload, so no Content-Type header is added.
            var httpRequest = CreateHttpRequest(HttpMethod.GET, _authorizeUrl, urlParameters);
            // Auto-redirect must be off, or the client would follow the 302 and its Location
            // header, which holds the code, would be lost.
            httpRequest.AllowAutoRedirect = false;
            // The request goes straight to SignAndExecute, skipping Execute's cache fallback,
            // Server-header check and error mapping, so the status is checked below instead.
            var httpResponse = SignAndExecute(httpRequest, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // result

            if (httpResponse.StatusCode != HttpStatusCode.Found)
            {
                throw new KeyServerException(string.Format(RenteviaConstants.ErrorSecApiUnknownHttpStatusCode, httpResponse.StatusCode), null);
            }

            if (!httpResponse.Headers.ContainsKey(HttpHeaderKey.Location))
            {
                throw new KeyServerException(RenteviaConstants.ErrorSecApiArtifactLocationMissing, null);
            }

            var location = httpResponse.Headers.Get(HttpHeaderKey.Location);
            var artifactParameterDictionary = HttpUtils.UrlToParameterDictionary(location, true);
            // The code is taken from the query parameters of the redirect target; if it is absent,
            // code stays null and the method throws.
            var code = artifactParameterDictionary.ContainsKey(AuthorizeCallbackQuery.Code) ? artifactParameterDictionary[AuthorizeCallbackQuery.Code] : null;

            if (code == null)
            {
                throw new KeyServerException("Error: No artifact code was received.", null);
            }

            return code;
        }

        private HttpRequest CreateHttpRequest(HttpMethod httpMethod, string endpoint, string subEndpoint = null, Dictionary<string, string> parameters = null, Dictionary<string, object> body = null)
        {
            // For example, endpoint E with sub-endpoint 42 gives E/42, which is then joined to
            // _baseUrl.
            var uri = subEndpoint == null ? endpoint : endpoint + "/" + subEndpoint;
            var httpRequest = CreateHttpRequest(httpMethod, HttpUtils.UrlCombine(_baseUrl, uri), parameters);
            // The JSON content type is set even on requests without a body.
            httpRequest.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationJson);

            if (body != null)
            {
                // The body is written with the same parser that reads replies.
                var json = _jsonParser.WriteAsString(body);
                httpRequest.Content = new StringContent(json);
            }

            return httpRequest;
        }

        private HttpRequest CreateHttpRequest(HttpMethod httpMethod, string url, Dictionary<string, string> parameters)
        {
            var httpRequest = new HttpRequest(httpMethod, url);

            if (parameters != null)
            {
                foreach (var pair in parameters)
                {
                    httpRequest.AddParameter(pair.Key, pair.Value);
                }
            }

            // Sends the two-letter language code of the current culture, for example "de" for
            // German cultures.
            httpRequest.AddHeader(HttpConstants.AcceptLanguage, EnvironmentUtils.GetCurrentCulture().TwoLetterISOLanguageName);
            httpRequest.AddHeader(ApiHeaderKey.UserAgent, HttpUtils.GetRenteviaUserAgent());
            return httpRequest;
        }

        [NotNull]
        private Dictionary<string, object> ExecuteAndParse(HttpRequest httpRequest, CancellationToken cancellationToken)
        {
            var httpResponse = Execute(httpRequest, cancellationToken);

            // Only StringContent is expected; other content types would make this cast throw.
            var result = _jsonParser.ReadDictionary(((StringContent) httpResponse.Content).ContentString);
            // Adds the response's Cached flag to the parsed dictionary, so callers such as
            // GetClientState can tell a cached answer from a live one.
            result[RenteviaConstants.ApiResultCached] = httpResponse.Cached;
            return result;
        }

        [NotNull]
        private HttpResponse Execute(HttpRequest httpRequest, CancellationToken cancellationToken)
        {
            // Without preferCache, the cache is used only as a fallback on failure.
            var httpResponse = Execute(httpRequest, false, cancellationToken);
            return httpResponse;
        }

        [NotNull]
        private HttpResponse Execute(HttpRequest httpRequest, bool preferCache, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // With preferCache, a stored response is tried first and the network is used only when
            // none is found.
            var httpResponse = preferCache ? _httpClient.TryGetCachedResponse(httpRequest) : null;

            if (httpResponse == null)
            {
                try
                {
                    httpResponse = SignAndExecute(httpRequest, cancellationToken);
                }
                catch (TimeoutException)
                {
                    // If there is no cached copy, the bare throw re-raises the original timeout
                    // with its stack trace.
                    httpResponse = _httpClient.TryGetCachedResponse(httpRequest);
                    if (httpResponse == null)
                    {
                        throw;
                    }
                }
                catch (UnknownHostException)
                {
                    httpResponse = _httpClient.TryGetCachedResponse(httpRequest);
                    if (httpResponse == null)
                    {
                        throw;
                    }
                }
            }

            // captive portal detection

            string value;
            // TryGetValue leaves value null when the Server header is missing.
            httpResponse.Headers.TryGetValue(HttpHeaderKey.Server, out value);
            // Any Server value other than the two expected constants is treated as an answer from
            // something other than the key server. This check also covers responses taken from the
            // cache.
            var captivePortalDetected = !Equals(RenteviaConstants.KestrelHttpServer, value) &&
                !Equals(RenteviaConstants.UnknownHttpServer, value);

            if (captivePortalDetected)
            {
                // The suspect response is replaced by a cached copy, and that copy is checked the
                // same way. UnknownHostException is thrown when there is no cached copy or when
                // the copy fails the check too.
                httpResponse = _httpClient.TryGetCachedResponse(httpRequest);
                if (httpResponse == null)
                {
                    throw new UnknownHostException();
                }

                value = null;
                httpResponse.Headers.TryGetValue(HttpHeaderKey.Server, out value);
                captivePortalDetected = !Equals(RenteviaConstants.KestrelHttpServer, value) &&
                    !Equals(RenteviaConstants.UnknownHttpServer, value);

                if (captivePortalDetected)
                {
                    throw new UnknownHostException();
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            // detect server errors / use the cache if available

            switch (httpResponse.StatusCode)
            {
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.NotImplemented:
                case HttpStatusCode.BadGateway:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.GatewayTimeout:
                case HttpStatusCode.HttpVersionNotSupported:

                    // For these 5xx codes a cached copy replaces the error response if one exists.
                    // Otherwise the error response goes on to the error mapping below.
                    var cachedHttpResponse = _httpClient.TryGetCachedResponse(httpRequest);

                    if (cachedHttpResponse != null)
                    {
                        httpResponse = cachedHttpResponse;
                    }

                    break;
            }

            cancellationToken.ThrowIfCancellationRequested();

            // handle only valid responses

            if ((httpResponse.StatusCode == HttpStatusCode.Found) ||
                (httpResponse.StatusCode == HttpStatusCode.OK) ||
                (httpResponse.StatusCode == HttpStatusCode.NotModified))
            {
                // Only 302, 200 and 304 are returned to callers; every other status ends in an
                // exception.
                return httpResponse;
            }

            // handle unauthorized as special case
            var result = ((StringContent) httpResponse.Content).ContentString;
            // The raw body is searched for three known error markers in this order, and the first
            // match decides the exception. Any other body is parsed as a KeyServerError, and its
            // fields go into the SecApiException. A 401 that survives the retry in SignAndExecute
            // also ends up here.
            if (result.Contains(ApiError.Unauthorized))
            {
                throw new SecApiException(httpResponse.StatusCode, ApiError.UnauthorizedDescription, ApiError.UnauthorizedDescription, null);
            }

            if (result.Contains(ApiError.WhisplyServiceUnavailable))
            {
                throw new SecApiException(httpResponse.StatusCode, ApiError.WhisplyServiceUnavailableDescription, ApiError.WhisplyServiceUnavailableDescription, null);
            }

            if (result.Contains(ApiError.CheckoutNotActiveProduct))
            {
                throw new SecApiException(httpResponse.StatusCode, ApiError.CheckoutNotActiveProductDescription, ApiError.CheckoutNotActiveProductDescription, null);
            }

            var error = new KeyServerError((Dictionary<string, object>) _jsonParser.ReadDictionary(((StringContent) httpResponse.Content).ContentString));
            throw new SecApiException(httpResponse.StatusCode, error.Error, error.Description, error.AdditionalInformation);
        }

        [NotNull]
        private HttpResponse SignAndExecute(HttpRequest httpRequest, CancellationToken cancellationToken)
        {
            lock (_executeLock)
            {
                // The current client state goes with each signed request whenever one is known.
                if (ClientState != null)
                {
                    httpRequest.AddHeader(ApiHeaderKey.ClientState, ClientState);
                }

                _authenticator.AddAuthorization(httpRequest);
                var response = _httpClient.Execute(httpRequest, cancellationToken);

                // Every status other than 401, errors included, is returned unchanged for Execute
                // to classify.
                if (response.StatusCode != HttpStatusCode.Unauthorized)
                {
                    return response;
                }

                // After a 401, the tokens are refreshed and authorization is added again, and the
                // request is sent exactly once more; that second response is returned whatever its
                // status. The lock is held during the network calls and the refresh, so other
                // requests on this instance wait.
                _authenticator.Refresh(cancellationToken);
                _authenticator.AddAuthorization(httpRequest);
                cancellationToken.ThrowIfCancellationRequested();
                return _httpClient.Execute(httpRequest, cancellationToken);
            }
        }

        private void Notify(string clientState)
        {
            // Does nothing when no callback has been set.
            if (OnClientStateChanged != null)
            {
                OnClientStateChanged(clientState);
            }
        }
    }
}
