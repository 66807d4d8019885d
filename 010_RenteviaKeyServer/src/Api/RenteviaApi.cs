/*
 * Wraps a REST key server's HTTP API for key holders, users, groups, group memberships,
 * organizations and invitations. Each public method builds a RestSharp RestRequest for a path
 * template, fills the {id} segment, adds any expand or body, and hands it to the inherited
 * Execute. HandleErrorCodes overrides the ApiBase hook and turns the HTTP method, resource path,
 * status code and JSON error body into typed exceptions. Group membership reads can mark each
 * membership's group as modified by comparing its etag with the one ApiCache holds, and then add
 * the memberships to the cache. Constructing an instance installs a static certificate callback
 * that accepts a TLS server only when its chain has no policy errors and contains one of four
 * pinned thumbprints.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Security;
using Rentevia.KeyServer.Api.Model;
using Rentevia.Resources.Exceptions;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Rentevia.KeyServer.Api.Model.Body;
using Rentevia.Common;
using Rentevia.Common.Parsing;
using Rentevia.Common.Tracing;
using Rentevia.Core.IKeyServer;

namespace Rentevia.KeyServer.Api
{
    /// <summary>
    /// Keeps no per-call state besides gmLock; the base URL, client credentials, optional
    /// AuthDetails and the REST client factory all go to ApiBase through the constructor.
    /// </summary>
    public class RenteviaApi : ApiBase
    {
        /// <summary>
        /// Shared by both group-membership wrappers. Because C# forbids await inside a lock, those
        /// wrappers return the Task directly, so the lock is held only while GetGroupsMemberships
        /// runs up to its first await that does not complete at once.
        /// </summary>
        private readonly object gmLock = new object();

        public RenteviaApi(IRestClientFactory restClientFactory, string baseUrl, string clientId, string clientSecret, AuthDetails authDetails = null)
            : base(restClientFactory, baseUrl, clientId, clientSecret, authDetails)
        {
            // The callback is added to the process-wide ServicePointManager, so it applies to
            // every HTTPS connection in the process. It is static and taken off before it is
            // added, so any number of instances leave one handler that holds none of them.
            ServicePointManager.ServerCertificateValidationCallback -= ServerCertificateValidationCallback;
            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
        }

        /// <summary>
        /// Rejects at once when the platform reports any SslPolicyErrors, so a matching thumbprint
        /// never overrides a name mismatch or chain error. Otherwise it walks every chain element
        /// and accepts on the first whose lowercased thumbprint equals one of the four fixed
        /// values.
        /// </summary>
        private static bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if(sslPolicyErrors != SslPolicyErrors.None)
            {
                TraceConfig.Default.TraceWarning("SSL Policy Errors: " + sslPolicyErrors);
                return false;
            }

            // thumbprints from intermediate and root certificate
            X509ChainElementEnumerator enumerator = chain.ChainElements.GetEnumerator();
            // X509Chain lists elements from the server's own certificate up to the root, so the
            // leaf is traced and compared first.
            while(enumerator.MoveNext())
            {
                X509ChainElement element = enumerator.Current;

                TraceConfig.Default.TraceVerbose(element.Certificate.ToString());
                TraceConfig.Default.TraceVerbose("Serial Number: " + element.Certificate.SerialNumber);
                TraceConfig.Default.TraceVerbose("Thumbprint: " + element.Certificate.Thumbprint);

                // Intermediate
                if(element.Certificate.Thumbprint.ToLowerInvariant() == "16d9946f0b2c496a14be01f7b8f54dd956a9f8a3")
                    return true;

                // Thumbprint is upper-case hex, so it is lowered before it meets these values.
                if(element.Certificate.Thumbprint.ToLowerInvariant() == "2a562ba916072ee5eb7f5a33b09c23edeb1d5510")
                    return true;

                if(element.Certificate.Thumbprint.ToLowerInvariant() == "dd54191fb56cc7761edbfd9f2829623f3d3a97f7")
                    return true;

                if(element.Certificate.Thumbprint.ToLowerInvariant() == "6e965c76311a476dca8ebb40cf22e874d521cb17")
                    return true;
            }

            // we expect the rentevia server certificate thumbprint
            TraceConfig.Default.TraceInformation("No rentevia certificate found.");
            // Reached when no element carries a listed thumbprint, including when the chain has no
            // elements at all.
            return false;
        }

        /// <summary>
        /// With preferCache false, or on a cache miss, the request goes through Execute with its
        /// default options and the user is expanded in the reply.
        /// </summary>
        public async Task<object> GetKeyHolder(string id, CancellationToken cancellationToken, bool preferCache = false)
        {
            RestRequest req = new RestRequest("keyholder/{id}");
            req.AddParameter("id", id, ParameterType.UrlSegment);
            req.AddParameter(ApiConstants.QUERY_EXPAND, "user");

            // try to get cached resource if preferred
            if(preferCache)
            {
                // This client is used only for the cache lookup; the network request below goes
                // through Execute instead.
                IRestClient client = RestClientFactory.CreateRestClient();
                object resource;
                if(TryToGetCachedResource(req, client, out resource))
                    return resource;
            }

            return await Execute(req, cancellationToken);
        }

        /// <summary>
        /// Looks a key holder up by address rather than by id; a 404 on this path contains
        /// "keyholder", so HandleErrorCodes can raise KeyHolderNotFoundException.
        /// </summary>
        public async Task<object> GetKeyHolderByEmail(string email, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("keyholders");
            // "email" is sent as a query parameter on "keyholders".
            req.AddParameter("email", email);
            req.AddParameter(ApiConstants.QUERY_EXPAND, "user");

            return await Execute(req, cancellationToken);
        }

        /// <summary>
        /// A 400 reply to this POST hits the 'users' branch of HandleErrorCodes, which yields
        /// EmailAlreadyRegisteredException or ConflictException.
        /// </summary>
        public async Task<object> CreateUser(dynamic user, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("users", Method.POST);
            req.RequestFormat = DataFormat.Json;
            req.AddBody(user);

            return await Execute(req, cancellationToken);
        }

        /// <summary>
        /// An id and an email fill the same {id} segment, so both lookups share one path. When
        /// throwOnModified is true, a GET answered with 304 surfaces through HandleErrorCodes as
        /// ResourceNotModifedException.
        /// </summary>
        public async Task<object> GetUser(object idOrEmail, CancellationToken cancellationToken, bool throwOnModified = false, bool preferCache = false)
        {
            // The scope wraps the whole request, so every trace line written during Execute falls
            // under this logical operation.
            using(TraceLogicalOperationScope scope = new TraceLogicalOperationScope("RenteviaApi", "GetUser"))
            {
                TraceConfig.Default.TraceVerbose("Get User with id or email: {0} ", idOrEmail, throwOnModified);
                RestRequest req = new RestRequest("users/{id}");
                req.AddParameter("id", idOrEmail, ParameterType.UrlSegment);
                req.AddParameter(ApiConstants.QUERY_EXPAND, "user");

                // throwOnModifiedSinceLastCheck follows the throwOnModified the caller passes;
                // caching and modified marking are always on.
                object resource = await Execute(req, cancellationToken, throwOnModifiedSinceLastCheck: throwOnModified, cacheResource: true, setModfied: true, preferCache: preferCache);

                return resource;
            }
        }

        public Task<object> GetUserById(string id, CancellationToken cancellationToken, bool preferCache = false)
        {
            return GetUser(id, cancellationToken, throwOnModified: false, preferCache: preferCache);
        }

        public Task<object> GetUserByEmail(string email, CancellationToken cancellationToken, bool preferCache = false)
        {
            return GetUser(email, cancellationToken, throwOnModified: false, preferCache: preferCache);
        }

        /// <summary>
        /// The only wrapper that passes throwOnModified true. It always passes preferCache false,
        /// while GetUserById and GetUserByEmail let the caller choose.
        /// </summary>
        public Task<object> GetModifiedUserById(string id, CancellationToken cancellationToken)
        {
            return GetUser(id, cancellationToken, throwOnModified: true, preferCache: false);
        }

        /// <summary>
        /// PUT sends the serialized user to users/{id}; the reply is awaited only so that error
        /// codes raise exceptions, and it is not returned.
        /// </summary>
        public async Task UpdateUser(string id, object user, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("users/{id}", Method.PUT);
            req.RequestFormat = DataFormat.Json;
            req.AddParameter("id", id, ParameterType.UrlSegment);
            req.AddBody(user);

            await Execute(req, cancellationToken);
        }

        /// <summary>
        /// Same pattern as UpdateUser for groups/{id}; a 404 here contains "groups" and maps to
        /// GroupNotFoundException.
        /// </summary>
        public async Task UpdateGroup(string id, object group, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("groups/{id}", Method.PUT);
            req.RequestFormat = DataFormat.Json;            
            req.AddParameter("id", id, ParameterType.UrlSegment);
            req.AddBody(group);

            await Execute(req, cancellationToken);
        }

        public async Task<object> CreateGroup(object group, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("groups", Method.POST);
            req.RequestFormat = DataFormat.Json;
            req.AddBody(group);

            return await Execute(req, cancellationToken);
        }
        
        /// <summary>
        /// A 400 reply to this POST falls through the POST branch, because "groupmemberships"
        /// contains neither "users" nor equals "tokens", and ends as BadRequestException or
        /// KeyExpiredException.
        /// </summary>
        public async Task<object> CreateGroupMemberShip(object groupMembership, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("groupmemberships", Method.POST);
            req.RequestFormat = DataFormat.Json;
            req.AddBody(groupMembership);

            return await Execute(req, cancellationToken);
        }

        /// <summary>
        /// resource is "users" or "groups"; the id fills the {id} placeholder in the path.
        /// </summary>
        public async Task<object> GetGroupsMemberships(string userId, string resource, CancellationToken cancellationToken, bool cacheResource = true, bool setModfied = false, bool preferCache = false)
        {
            // For example, resource "users" and userId "42" give users/42/groupmemberships, with
            // the QUERY_EXPAND parameter set to group so that each membership carries its group
            // object.
            RestRequest req = new RestRequest(resource + "/{id}/groupmemberships");
            req.AddParameter("id", userId, ParameterType.UrlSegment);
            req.AddParameter(ApiConstants.QUERY_EXPAND, "group");

            // Execute always receives cacheResource and setModfied as true. This method's own
            // flags only decide the extra per-membership steps below.
            dynamic results = await Execute(req, cancellationToken, throwOnModifiedSinceLastCheck: false, cacheResource: true, setModfied: true, preferCache: preferCache);

            // Flags are set before the memberships are cached, so the etag comparison uses
            // whatever ApiCache held before this call.
            if(setModfied)
                AddModifiedFlagToGroupMemberships(results);

            // Each membership goes to AddToCache one at a time, not as a single collection.
            if(cacheResource)
                AddGroupMembershipsToCache(results);

            return results;
        }

        public Task<object> GetGroupsMembershipsForUser(string userId, CancellationToken cancellationToken, bool cacheResource = true, bool setModfied = false, bool preferCache = false)
        {
            // Returns the unawaited task, as the lock statement requires, so the caller awaits the
            // request outside the lock.
            lock(gmLock)
            {
                return GetGroupsMemberships(userId, "users", cancellationToken, cacheResource, setModfied, preferCache);
            }
        }

        public Task<object> GetGroupsMembershipsForGroup(string groupId, CancellationToken cancellationToken, bool cacheResource = true, bool setModfied = false, bool preferCache = false)
        {
            lock(gmLock)
            {
                return GetGroupsMemberships(groupId, "groups", cancellationToken, cacheResource, setModfied, preferCache);
            }
        }

        public async Task<object> GetGroupMembers(string groupId, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("groups/{id}");
            req.AddParameter("id", groupId, ParameterType.UrlSegment);
            req.AddParameter(ApiConstants.QUERY_EXPAND, "members");

            // Expanding members returns the group together with its members. The four booleans are
            // passed positionally to Execute, which differs from the defaults used by the other
            // getters.
            object results = await Execute(req, cancellationToken, false, true, false, false);

            return results;
        }

        public async Task UpdateGroupMembership(string groupMembershipId, object groupMembership, CancellationToken ctoken)
        {
            RestRequest req = new RestRequest("groupmemberships/{id}", Method.PUT);
            req.RequestFormat = DataFormat.Json;
            req.AddParameter("id", groupMembershipId, ParameterType.UrlSegment);
            req.AddBody(groupMembership);

            // The reply is discarded; only the exceptions raised by HandleErrorCodes reach the
            // caller.
            await Execute(req, ctoken);
        }

        public async Task DeleteGroupMemberShip(string groupMemberShipId, CancellationToken cancellationToken)
        {
            // RequestFormat is set although no body is added; the id in the path alone identifies
            // the membership to delete.
            RestRequest req = new RestRequest("groupmemberships/{id}", Method.DELETE);
            req.RequestFormat = DataFormat.Json;
            req.AddParameter("id", groupMemberShipId, ParameterType.UrlSegment);

            await Execute(req, cancellationToken);
        }

        public async Task DeleteGroup(string groupId, CancellationToken ctoken)
        {
            RestRequest req = new RestRequest("groups/{id}", Method.DELETE);
            req.RequestFormat = DataFormat.Json;
            req.AddParameter("id", groupId, ParameterType.UrlSegment);

            await Execute(req, ctoken);
        }

        /// <summary>
        /// When expand is false, no expand parameter is sent, so the organization comes back
        /// without the user expansion.
        /// </summary>
        public async Task<object> GetOrganization(string id, bool expand, CancellationToken cancellationToken)
        {
            RestRequest req = new RestRequest("organizations/{id}");
            // The id fills the {id} placeholder in the path.
            req.AddParameter("id", id, ParameterType.UrlSegment);
            if(expand)
                req.AddParameter(ApiConstants.QUERY_EXPAND, "user");

            return await Execute(req, cancellationToken);
        }

        /// <summary>
        /// Expects results to be enumerable; each element is whatever dynamic item Execute produced
        /// for one membership.
        /// </summary>
        private void AddGroupMembershipsToCache(dynamic results)
        {
            foreach(dynamic membership in results)
            {
                AddToCache(membership);
            }
        }

        /// <summary>
        /// Writes RESOURCE_MODIFIED into each membership's group object in place. For example, a
        /// cached etag "a" and a group etag "a" give false, "a" and "b" give true, and a group id
        /// with no cached etag gives true.
        /// </summary>
        private void AddModifiedFlagToGroupMemberships(dynamic results)
        {
            foreach(dynamic membership in results)
            {
                // The group is taken as a JObject so that a property can be added to it; each
                // membership must carry a group object for this to work.
                JObject m = membership.group;

                string key = membership.group.id;
                string etag;
                // A group never seen before counts as modified, and the loop moves straight to the
                // next membership.
                if(!ApiCache.TryGetEtag(key, out etag))
                {
                    m.Add(ApiConstants.RESOURCE_MODIFIED, true);
                    continue;
                }

                string headEtag = membership.group.etag;
                m.Add(ApiConstants.RESOURCE_MODIFIED, etag != headEtag);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: GET 304 first, then the POST-specific cases, then a switch
        /// for all methods. A case in the POST block that does not throw falls through to the
        /// general switch. For example, a POST 401 to a resource other than tokens ends as
        /// AuthRequiredException.
        /// </summary>
        public override void HandleErrorCodes(Method method, string resource, HttpStatusCode statusCode, string content)
        {
            if(method == Method.GET)
            {
                switch(statusCode)
                {
                    case HttpStatusCode.NotModified:
                        throw new ResourceNotModifedException();
                }
            }

            if(method == Method.POST)
            {
                switch(statusCode)
                {
                    case HttpStatusCode.BadRequest:

                        // On a 400 from tokens, only the error "invalid_client" gives
                        // InvalidClientIdException. Every other error value gives
                        // InvalidGrantException.
                        if(resource == "tokens")
                        {
                            dynamic json = JToken.Parse(content);
                            if(json.error == "invalid_client")
                            {
                                throw new InvalidClientIdException();
                            }

                            throw new InvalidGrantException();
                        }

                        // Every path in this try ends in an exception.
                        // EmailAlreadyRegisteredException is rethrown as is. The ConflictException
                        // thrown inside the try is caught by the general catch, traced, and
                        // replaced by a new ConflictException with the same content. A body that
                        // fails to parse also ends as ConflictException.
                        if(resource.Contains("users"))
                        {
                            try
                            {
                                dynamic content1 = JToken.Parse(content);
                                dynamic errors = content1.__errors;
                                foreach(dynamic error in errors)
                                {
                                    string problem = error.error;
                                    string mail = error.key;

                                    if(problem == "EmailAlreadyRegistered")
                                    {
                                        throw new EmailAlreadyRegisteredException();
                                    }
                                }
                                throw new ConflictException(content);
                            }
                            catch(EmailAlreadyRegisteredException)
                            {
                                throw;
                            }
                            catch(Exception ex)
                            {
                                TraceConfig.Default.TraceWarning(ex);
                                throw new ConflictException(content);
                            }
                        }

                        break;
                    case HttpStatusCode.Unauthorized:

                        // check if it's a request on '/tokens'
                        if(resource == "tokens")
                        {
                            throw new InvalidGrantException();
                        }

                        break;
                    // A 429 on any resource other than tokens reaches the default case below,
                    // where it becomes InternalServerException only if HttpUtils.Is5XX accepts it,
                    // and ServerNotAvailableException otherwise.
                    case (HttpStatusCode)429:

                        if(resource == "tokens")
                        {
                            throw new TooManyInvalidRequestsException();
                        }

                        break;

                }
            }

            switch(statusCode)
            {
                // A 403 from tokens is matched against five error values. Any other value, or any
                // 403 whose resource lacks "users" or whose error is not "not_verified", ends as
                // ServerNotAvailableException.
                case HttpStatusCode.Forbidden:

                    if(resource == "tokens")
                    {
                        dynamic json = JToken.Parse(content);
                        if(json.error == "too_many_devices")
                        {
                            throw new TooManyDevicesException();
                        }

                        if(json.error == "not_verified")
                        {
                            throw new AccountNotVerifiedException();
                        }

                        if(json.error == "locked")
                        {
                            throw new AccountLockedException();
                        }

                        if(json.error == "disabled")
                        {
                            throw new AccountDisabledException();
                        }

                        if(json.error == "expired")
                        {
                            throw new AccountExpiredException();
                        }
                    }

                    if(resource.Contains("users"))
                    {
                        dynamic json = JToken.Parse(content);
                        if(json.error == "not_verified")
                        {
                            throw new AccountNotVerifiedException();
                        }
                    }

                    throw new ServerNotAvailableException();

                // A 401 outside tokens means the caller must authenticate. On tokens, a POST 401
                // was already turned into InvalidGrantException, so this branch only sees non-POST
                // token requests.
                case HttpStatusCode.Unauthorized:
                    if(resource != "tokens")
                        throw new AuthRequiredException();
                    throw new ServerNotAvailableException();

                case HttpStatusCode.NotFound:
                    // Order matters because one path can hold several names. A path containing
                    // both "users" and "groupmemberships" yields UserNotFoundException, since the
                    // users check comes first. Each typed exception needs a body that
                    // IsRentevia404 recognizes; any other 404 means ServerNotAvailableException.
                    if(resource.Contains("keyholder") && IsRentevia404(content))
                        throw new KeyHolderNotFoundException();

                    if(resource.Contains("users") && IsRentevia404(content))
                        throw new UserNotFoundException();

                    if(resource.Contains("groups") && IsRentevia404(content))
                        throw new GroupNotFoundException();

                    if(resource.Contains("groupmemberships") && IsRentevia404(content))
                        throw new GroupMembershipNotFoundException();

                    if(resource.Contains("organizations") && IsRentevia404(content))
                        throw new OrganizationNotFoundException();

                    if(IsRentevia404(content))
                        throw new ResourceNotFoundException();

                    throw new ServerNotAvailableException();

                case (HttpStatusCode)408:
                    throw new RequestTimedOutException();

                // Reached for 400 replies on every method except a POST to tokens or to resources
                // containing "users".
                case HttpStatusCode.BadRequest:
                    try
                    {
                        dynamic json = JToken.Parse(content);
                        foreach(dynamic error in json.__errors)
                        {
                            string error2 = error.error;

                            string key = error.key;

                            // KeyExpiredException is not caught by the two catch clauses below, so
                            // it escapes the try. Any other listed error leaves the loop and ends
                            // as BadRequestException.
                            if(error2 == "KeyExpired")
                                throw new KeyExpiredException();
                        }

                    }
                    catch(JsonReaderException)
                    {
                        // body is empty or not JSON, should throw an bad request exception
                    }
                    catch(RuntimeBinderException)
                    {
                        // no __errors present, should throw an bad request exception 

                        // for example DELETE request with wrong parameters
                    }

                    throw new BadRequestException(content);

                case HttpStatusCode.BadGateway:
                // A status of 0 carries no HTTP response code and is treated the same as a bad
                // gateway.
                case 0:
                    throw new ServerNotAvailableException();

                default:
                    if(HttpUtils.Is5XX(statusCode))
                        throw new InternalServerException();

                    throw new ServerNotAvailableException();
            }
        }

        /// <summary>
        /// Returns true only when the body parses as JSON and its __errors array holds an entry
        /// whose error is "NotFoundException". An empty body, a body that is not JSON, or one
        /// without __errors gives false, because any exception is swallowed.
        /// </summary>
        private bool IsRentevia404(string content)
        {
            try
            {
                dynamic json = JToken.Parse(content);
                foreach(dynamic error in json.__errors)
                {
                    string problem = error.error;
                    string key = error.key;

                    if(problem == "NotFoundException")
                        return true;
                }
            }
            catch(Exception)
            { }

            return false;
        }

        /// <summary>
        /// The positional booleans passed to Execute differ from its defaults, and the reply is not
        /// returned, so only the exceptions raised by HandleErrorCodes reach the caller.
        /// </summary>
        public async Task InviteUser(object body, CancellationToken token)
        {
            RestRequest request = new RestRequest("invitations", Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.AddBody(body);

            // the POST .../invitations returns a content of some kind that is causing an exception when RestSharp deserializes it.
            // => DynamicJson requires at least on character.
            // => affects Azure only as far as we know.
            await Execute(request, token, false, true, false, false);
        }
    }
}
