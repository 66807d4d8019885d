using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Common;
using Rentevia.Core;
using Rentevia.Common.Tracing;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.Storage;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Rentevia.Resources.Exceptions;

namespace Rentevia.KeyServer.Api
{
    public abstract class ApiBase
    {
        #region Events

        /// <summary>
        /// Called oif authorization details were changed
        /// </summary>
        public event AuthDetailsChanged AuthDetailsChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Email to be used to authorize the Api, if the OAuth Token expired.
        /// </summary>
        public string CachedEmail { get; set; }

        /// <summary>
        /// Password to be used to authorize the Api, if the OAuth Token expired.
        /// </summary>
        public string CachedPassword { get; set; }

        /// <summary>
        /// Indicates what should be done with the Password.
        /// </summary>
        public bool CachedStorePassword { get; set; }

        #endregion

        #region Protected And Private Properties

        /// <summary>
        /// Auth Details, which describe all needed information to send authenticated requests.
        /// </summary>
        private AuthDetails AuthDetails { get; set; }

        /// <summary>
        /// Base Url which is used to send all requests.
        /// </summary>
        private string BaseUrl { get; set; }

        /// <summary>
        /// Client id.
        /// </summary>
        private string ClientId { get; set; }

        /// <summary>
        /// Client secret.
        /// </summary>
        private string ClientSecret { get; set; }

        /// <summary>
        /// Indicates, if credentials should be persisted or not.
        /// </summary>
        private bool PersistAuth { get; set; }

        /// <summary>
        /// IRestClientFactory.
        /// </summary>
        public IRestClientFactory RestClientFactory { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseUrl">
        /// Base Url in form of "Protocol://Host:Port/" (e.g. <c>http://keys.example:8765/</c>).
        /// </param>
        /// <param name="clientId">Client ID.</param>
        /// <param name="clientSecret">Client Secret.</param>
        /// <param name="authDetails">Optinal Auth Details.</param>
        protected ApiBase(IRestClientFactory restClientFactory, string baseUrl, string clientId, string clientSecret, AuthDetails authDetails = null)
        {
            RestClientFactory = restClientFactory;
            BaseUrl = baseUrl;
            ClientId = clientId;
            ClientSecret = clientSecret;
            AuthDetails = authDetails;
            // Details passed in at construction are assumed to come from storage, so later changes
            // are reported as persistable until a sign-in changes PersistAuth.
            PersistAuth = !(authDetails == null);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Authorizes asynchronously.
        /// </summary>
        /// <param name="email">Email</param>
        /// <param name="password">Password</param>
        /// <param name="storePassword">If <c>true</c>, password will be stored.</param>
        /// <returns><c>Task</c></returns>
        public virtual async Task Auth(string email, string password, bool storePassword, CancellationToken cancellationToken)
        {
            // Set before the request is sent, so the AuthDetailsChanged event raised inside
            // SetAuthDetails carries this choice.
            PersistAuth = storePassword;

            // no longer oauth, but more simple

            var request = new RestRequest(OAuth.AUTH_RESOURCE, Method.POST);
            request.AddParameter(OAuth.GRANT_TYPE, OAuth.GRANT_TYPE_PASSWORD);
            request.AddParameter(OAuth.USERNAME, email);
            request.AddParameter(OAuth.PASSWORD, password);
            request.AddParameter(OAuth.CLIENT_ID, ClientId);
            request.AddParameter(OAuth.CLIENT_SECRET, ClientSecret);
            request.AddParameter(OAuth.CLIENT_DEVICE_NAME, Environment.MachineName);
            request.AddParameter(OAuth.CLIENT_DEVICE_ID, EnvironmentUtils.GetHardwareId());

            var client = RestClientFactory.CreateRestClient();
            client.BaseUrl = BaseUrl;

            try
            {
                dynamic result = await ExecuteRequest(client, request, cancellationToken);
                // Each successful sign-in or refresh overwrites all four token fields and raises
                // AuthDetailsChanged. Listeners receive the PersistAuth value that was current at
                // that moment.
                SetAuthDetails(result);

                // After a successful sign-in the cached credentials are cleared, so Execute does
                // not attempt the sign-in again.
                UnsetCachedInputs();
            }
            catch(Exception e) when (e is ServerNotAvailableException || e is RequestTimedOutException)
            {
                e.TraceWarning();

                // Only connectivity failures are caught: the server is not available, so the
                // credentials are cached to retry later. A rejected password reaches the caller
                // and is not cached.
                SetCachedAuthInputs(email, password, storePassword);
            }
        }

        /// <summary>
        /// Authorizes asynchronously without an user.
        /// </summary>
        /// <returns><c>Task</c></returns>
        public async Task ClientAuth(CancellationToken cancellationToken)
        {
            // Client-only tokens are never flagged for persistence.
            PersistAuth = false;

            // no longer oauth, but more simple

            var request = new RestRequest(OAuth.AUTH_RESOURCE, Method.POST);
            request.AddParameter(OAuth.GRANT_TYPE, OAuth.GRANT_TYPE_CLIENT_CREDENTIALS);
            request.AddParameter(OAuth.SCOPE, OAuth.CLIENT_REFRESH_TOKEN);
            request.AddParameter(OAuth.CLIENT_ID, ClientId);
            request.AddParameter(OAuth.CLIENT_SECRET, ClientSecret);

            var client = RestClientFactory.CreateRestClient();
            client.BaseUrl = BaseUrl;

            dynamic result = await ExecuteRequest(client, request, cancellationToken);
            SetAuthDetails(result);
        }

        /// <summary>
        /// Refreshes the token with a refresh token asynchronously.
        /// </summary>
        /// <param name="refreshToken">Refresh Token</param>
        /// <returns><c>Task</c></returns>
        public async Task RefreshAuth(string refreshToken, CancellationToken cancellationToken)
        {
            var request = new RestRequest(OAuth.AUTH_RESOURCE, Method.POST);
            request.AddParameter(OAuth.GRANT_TYPE, OAuth.GRANT_TYPE_TOKEN);
            request.AddParameter(OAuth.GRANT_TYPE_TOKEN, refreshToken);
            request.AddParameter(OAuth.CLIENT_ID, ClientId);
            request.AddParameter(OAuth.CLIENT_SECRET, ClientSecret);

            var client = RestClientFactory.CreateRestClient();
            client.BaseUrl = BaseUrl;
            dynamic result = await ExecuteRequest(client, request, cancellationToken);

            SetAuthDetails(result);
        }

        /// <summary>
        /// Unlinks the device asynchronously.
        /// </summary>
        /// <returns><c>Task</c></returns>
        public async Task UnlinkDevice(CancellationToken cancellationToken)
        {
            // Without a token there is nothing to revoke, so the call does nothing.
            if (AuthDetails != null)
            {
                var request = new RestRequest(OAuth.UNLINK_RESOURCE, Method.POST);
                request.AddParameter(OAuth.CLIENT_REFRESH_TOKEN, AuthDetails.RefreshToken);
                request.AddParameter(OAuth.CLIENT_ID, ClientId);
                request.AddParameter(OAuth.CLIENT_SECRET, ClientSecret);

                var client = RestClientFactory.CreateRestClient();
                client.BaseUrl = BaseUrl;

                await ExecuteRequest(client, request, cancellationToken);

                // Cleared only after the server accepted the unlink. If the request throws, the
                // local token is kept.
                AuthDetails = null;
                RaiseAuthDetailsChanged(null);
            }
        }

        #endregion

        #region Protected And Private Methods

        /// <summary>
        /// Handles the error codes.
        /// </summary>
        /// <param name="resource">Resource</param>
        /// <param name="statusCode">Status Code</param>
        /// <param name="content">Content</param>
        /// <param name="method">Method</param>
        public abstract void HandleErrorCodes(Method method, string resource, HttpStatusCode statusCode, string content);

        /// <summary>
        /// Executes a request.
        /// </summary>
        /// <param name="request">Request</param>
        /// <param name="useAuth">Use auth.</param>
        /// <param name="useCache">Use cache.</param>
        /// <param name="preferCache">Prefer cache.</param>
        public async Task<object> Execute(IRestRequest request, CancellationToken cancellationToken, bool throwOnModified = false, bool useAuth = true, bool useCache = true, bool preferCache = false)
        {
            // construct client
            var client = RestClientFactory.CreateRestClient();
            client.BaseUrl = BaseUrl;

            // check auth if necessary
            if(useAuth && AuthDetails == null)
            {
                try
                {
                    // try to restore access using cached credentials
                    if(CachedEmail != null)
                    {
                        await Auth(CachedEmail, CachedPassword, CachedStorePassword, cancellationToken);
                    }
                }
                catch (ServerNotAvailableException)
                {
                    // server is not available; serve cached resource if possible, rethrow otherwise
                    object cachedResult;
                    if (TryToGetCachedResource(request, client, out cachedResult))
                    {
                        return cachedResult;
                    }

                    throw;
                }
            }

            // check if cache should be preferred over resource modification validation
            object cachedResult2;
            // preferCache skips the network entirely when a cached copy exists, so the entity-tag
            // check and the poll-interval update do not happen on this path.
            if (preferCache && TryToGetCachedResource(request, client, out cachedResult2))
            {
                return cachedResult2;
            }

            if(useAuth && AuthDetails != null)
            {
                // add authorization header
                request.AddHeader("Authorization", "Bearer " + AuthDetails.AccessToken);
            }
            if (useCache)
            {
                // add etag to header if possible
                AddEtagToHeaderIfPossible(request, client);
            }

            try
            {
                // execute request
                dynamic result = await ExecuteRequest(client, request, cancellationToken);

                // Every successful response is cached under the full request URI, including its
                // form parameters. TryToGetCachedResource and AddEtagToHeaderIfPossible look it up
                // by that same key.
                AddResourceToCacheIfEtagAndHref(client, request, result);

                // return result
                return result;
            }
            catch(Exception e)
            {
                e.TraceWarning();

                // One retry only. The access token is refreshed with the stored refresh token, and
                // the same request object is sent again.
                if(e is AuthRequiredException && AuthDetails != null)
                {
                    // auth token seems to be expired
                    // get a new token using the refresh token
                    await RefreshAuth(AuthDetails.RefreshToken, cancellationToken);

                    // The bearer header was added to this request before the first attempt, so its
                    // value is replaced in place. Adding a second Authorization header would send
                    // both.
                    var authHeader = request.Parameters.SingleOrDefault(s => s.Name == "Authorization");
                    if (authHeader != null)
                    {
                        authHeader.Value = "Bearer " + AuthDetails.AccessToken;
                    }

                    try
                    {
                        // now execute request again using the new auth token
                        var result = await ExecuteRequest(client, request, cancellationToken);

                        // return result
                        return result;
                    }
                    catch (Exception retryException)
                    {
                        retryException.TraceWarning();
                        // From here on the retry's exception replaces the original, so the cache
                        // and rethrow checks below judge the second attempt.
                        e = retryException;
                    }
                }

                // A 304 means the server confirmed the cached copy is current. If throwOnModified
                // is set, the 304 is propagated instead so the caller can tell "unchanged" from
                // "fresh".
                if((e is ResourceNotModifedException && !throwOnModified) || (e is ServerNotAvailableException))
                {
                    // resource was not modified or server is not available, serve cache if possible
                    object cachedResult;
                    if (TryToGetCachedResource(request, client, out cachedResult))
                    {
                        return cachedResult;
                    }
                }

                // Reaching here with an auth error means either the refresh retry was rejected as
                // well, or the request went out without a token because the cached sign-in could
                // not reach the server. InvalidGrantException is raised in both cases.
                if (e is AuthRequiredException && useAuth)
                {
                    // we got here bc server was not reachable earlier
                    // now throw and use this as an opportunity to unset AuthDetails
                    throw new InvalidGrantException();
                }

                throw e;
            }
        }
        /// <summary>
        /// Execute the request asynchronously.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<object> ExecuteRequest(IRestClient client, IRestRequest request, CancellationToken cancellationToken)
        {
            var response = await ExecuteTaskAsync(client, request, cancellationToken);
            try
            {
                // Only a 304 response carries the polling hints. Any missing header, wrong type or
                // parse failure is swallowed by the empty catch below, so a malformed hint leaves
                // the poll interval unchanged and never fails the request.
                if (response.StatusCode == HttpStatusCode.NotModified)
                {
                    // update poll interval
                    var header1 = response.Headers.SingleOrDefault(h => h.Name == "X-System-Time");
                    var header2 = response.Headers.SingleOrDefault(h => h.Name == "X-Next-Poll-At");

                    if (header1 != null && header1.Value != null && header1.Value is string && header2 != null &&
                        header2.Value != null && header2.Value is string)
                    {
                        // Both headers are read in the RFC 1123 style with the invariant culture
                        // and treated as UTC, so the difference does not depend on the local time
                        // zone or locale.
                        var systemTime = DateTime.ParseExact((string)header1.Value, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);
                        var nextPollTime = DateTime.ParseExact((string)header2.Value, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);

                        // The interval is the server's own next-poll time minus its own clock, so
                        // the local clock's offset from the server never enters the result.
                        var diff = nextPollTime.Subtract(systemTime);
                        // Clamps the server's suggested delay to between 15 seconds and 3 hours
                        // (10800 s). For example, headers 10 s apart give 15 s, 90 s apart give 90
                        // s, and 5 hours apart give 10800 s. A next-poll time earlier than the
                        // system time gives a negative difference, which also becomes 15 s.
                        var seconds = Math.Min(Math.Max(diff.TotalSeconds, 15), 10800);

                        Repeat.PollInterval = TimeSpan.FromSeconds(seconds);
                    }
                }
            }
            catch (Exception) { }

            if (response.ResponseStatus == ResponseStatus.Aborted)
            {
                throw new RequestAbortedException();
            }
            if (response.ResponseStatus == ResponseStatus.TimedOut)
            {
                throw new RequestTimedOutException();
            }
            if (response.ResponseStatus == ResponseStatus.Error)
            {
                // Only a TLS authentication failure is mapped here. Other transport errors fall
                // through to the status code check, where the status code is typically 0.
                var innerException = response.ErrorException.InnerException;

                // SslInvalidException
                if(innerException is AuthenticationException)
                {
                    throw new SslInvalidException();
                }
            }
            // HandleErrorCodes is expected to throw for every non-2xx status, a 304 included.
            // Execute relies on that to turn a 304 into ResourceNotModifedException and serve the
            // cached copy.
            if (!response.StatusCode.Is2XX())
            {
                HandleErrorCodes(request.Method, request.Resource, response.StatusCode, response.Content);

                // shouldn't reach end of this method
            }

            // An empty or whitespace body becomes an empty string rather than a JToken. Callers
            // using dynamic member access on the result must allow for this.
            if (string.IsNullOrWhiteSpace(response.Content))
            {
                return string.Empty;
            }

            try
            {
                "Parsing ...".TraceVerbose();
                return JToken.Parse(response.Content);
            }
            catch (Exception e)
            {
                e.TraceWarning();
                throw new JsonParseException(response.Content);
            }
        }

        protected bool TryToGetCachedResource(IRestRequest request, IRestClient client, out object result)
        {
            var uri = BuildUri(client, request);
            string jsonString;
            if (ApiCache.TryGetResource(uri.ToString(), out jsonString))
            {
                "Restored form cache:".TraceVerbose();
                jsonString.TraceVerbose();
                result = JToken.Parse(jsonString);
                return true;
            }
            result = null;
            return false;
        }

        protected void AddResourceToCacheIfEtagAndHref(dynamic result)
        {
            // add resource to cache if possible
            try
            {
                // Used for resources obtained outside Execute. The cache key is the resource's own
                // "self" link rather than a request URI. A result without "self" or "etag" is
                // silently not cached.
                var href = (string)result.self;
                var jsonString = JsonConvert.SerializeObject(result, Formatting.None);
                var etag = (string)result.etag;
                ApiCache.AddResource(href, jsonString, etag);
            }
            catch (RuntimeBinderException) { }
        }

        private void AddResourceToCacheIfEtagAndHref(IRestClient client, IRestRequest request, dynamic result)
        {
            // add resource to cache if possible
            var uri = BuildUri(client, request).ToString();
            try
            {
                var etag = (string)result.etag;
                var jsonString = JsonConvert.SerializeObject(result, Formatting.None);
                ApiCache.AddResource(uri, jsonString, etag);
            }
            catch (RuntimeBinderException ex)
            {
                // no etag available, cache the resource without one
                var jsonString = JsonConvert.SerializeObject(result, Formatting.None);
                ApiCache.AddResource(uri, jsonString, "");
                ex.TraceWarning();
            }
        }

        /// <summary>
        /// Executes the request asynchronously.
        /// </summary>
        /// <param name="client">Client</param>
        /// <param name="request">Request</param>
        /// <returns>IRestResponse</returns>
        private static async Task<IRestResponse> ExecuteTaskAsync(IRestClient client, IRestRequest request, CancellationToken cancellationToken)
        {
            try
            {
                var tcs = new TaskCompletionSource<IRestResponse>();

                // The RestSharp callback completes the task even for network errors and aborts.
                // Failures therefore show up as ResponseStatus values inspected by ExecuteRequest,
                // not as exceptions here.
                var requestHandle = client.ExecuteAsync(request, r => tcs.SetResult(r));
                // Cancelling aborts the underlying HTTP request. The registration is disposed once
                // the response arrives, so a late cancellation has no effect.
                using (cancellationToken.Register(() => requestHandle.Abort()))
                {
                    return await tcs.Task;          
                }
            }
            catch (Exception e)
            {
                e.TraceWarning();
                throw e;
            }
        }

        private void AddEtagToHeaderIfPossible(IRestRequest request, IRestClient client)
        {
            var uri = BuildUri(client, request);
            string etag;
            if (!ApiCache.TryGetEtag(uri.ToString(), out etag))
            {
                return;
            }

            // An empty etag marks a resource cached without one. It is skipped so the server
            // always returns a full body for it.
            if (etag != string.Empty)
            {
                request.AddHeader("If-None-Match", etag);
            }
        }

        private Uri BuildUri(IRestClient client, IRestRequest request)
        {
            var uri = client.BuildUri(request);
            // For GET and DELETE, RestSharp already places the parameters in the URI. For PUT,
            // POST and PATCH they go in the body, so they are appended here to keep cache keys
            // distinct for each parameter set.
            if (request.Method != Method.PUT &&
                request.Method != Method.POST &&
                request.Method != Method.PATCH)
            {
                return uri;
            }

            // because of the issue to read the URL parameters of a request later on, we are doing it by ourselves
            // RestSharp version 105.2 changed the behaviour that at any request and not only for GETs and DELETEs,
            // the URL parameters are ignored and only used in the URL of the request.
            var urlParameters = request.Parameters
                .Where(p => p.Type == RestSharp.ParameterType.GetOrPost)
                .Select(p => String.Format("{0}={1}", Uri.EscapeDataString(p.Name), Uri.EscapeDataString(p.Value.ToString())))
                .ToList<string>();
            if (!ListHelpers.HasElements(urlParameters))
            {
                return uri;
            }

            // Parameters are joined with "?", so a base URI that already has a query string would
            // end up with two "?" characters. Trimming "/" keeps "res/" and "res" from producing
            // different keys.
            var url = uri.OriginalString.TrimEnd('/');
            var concatenatedUrlParameters = string.Join("&", urlParameters);
            return new Uri(url + "?" + concatenatedUrlParameters);
        }

        /// <summary>
        /// Handles the AuthDetailsChanged event.
        /// </summary>
        /// <param name="details">Authentication Details</param>
        private void RaiseAuthDetailsChanged(AuthDetails details)
        {
            if (AuthDetailsChanged != null)
            {
                AuthDetailsChanged(
                    this,
                    new AuthDetailsEventArgs(details, PersistAuth));
            }
        }

        /// <summary>
        /// Sets the auth details using a JSON string.
        /// </summary>
        /// <param name="authDetails">JSON String</param>
        private void SetAuthDetails(dynamic authDetails)
        {
            // The existing instance is updated in place, so anyone holding a reference to
            // AuthDetails sees the new tokens.
            if (AuthDetails == null)
            {
                AuthDetails = new AuthDetails();
            }
            // The fields are bound dynamically. A response missing access_token, for example,
            // throws RuntimeBinderException to the caller.
            AuthDetails.AccessToken = authDetails.access_token;
            AuthDetails.ExpiresIn = authDetails.expires_in;
            AuthDetails.RefreshToken = authDetails.refresh_token;
            AuthDetails.TokenType = authDetails.token_type;

            RaiseAuthDetailsChanged(AuthDetails);
        }

        /// <summary>
        /// Set the Auth Inputs to auto auth, once needed.
        /// </summary>
        /// <param name="email">Email</param>
        /// <param name="password">Password</param>
        /// <param name="storePassword">Store password</param>
        private void SetCachedAuthInputs(string email, string password, bool storePassword)
        {
            CachedEmail = email;
            CachedPassword = password;
            CachedStorePassword = storePassword;
        }

        /// <summary>
        /// Unsets the Auth Inputs to auto auth in order to prevent unnecassary requests.
        /// </summary>
        private void UnsetCachedInputs()
        {
            CachedEmail = null;
            CachedPassword = null;
            CachedStorePassword = false;
        }

        #endregion
    }
}
