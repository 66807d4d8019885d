/*
 * Wraps the key server's REST resources for users, key holders, groups, memberships, organizations
 * and invitations. Each method builds an HttpRequest with the bearer header from the shared
 * SecAuthenticator and a JSON body, then sends it through the private Execute. Execute is the
 * single gate. Under a lock it sends the request and, on a 401, refreshes once and resends. It
 * falls back to the client's cached response on timeouts, unknown hosts, an unexpected
 * X-Box-Server-Time header value and 5xx statuses. Any final status other than 200 or 304 becomes
 * a SecApiException. The statusChanged flag is set by mutating calls and consumed by RefreshUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Rentevia.Core.KeyServer.Json;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;

namespace Rentevia.Core.KeyServer.Api
{
    public class SecOperator
    {
        private readonly string baseUrl;
        private readonly IHttpClient httpClient;
        private readonly SecAuthenticator authenticator;
        /// <summary>
        /// Starts true and is set again by UpdateUser and by every group and membership create,
        /// update or delete. RefreshUser returns null and clears it whenever it is true.
        /// </summary>
        private bool statusChanged;
        /// <summary>
        /// Serializes the send and refresh-retry sequence in Execute, so concurrent calls cannot
        /// refresh the token at the same time. The cache fallbacks and error checks run outside it.
        /// </summary>
        private readonly object lockObject;

        public SecOperator(SecAuthenticator authenticator, string baseUrl, IHttpClient httpClient)
        {
            this.authenticator = authenticator;
            this.baseUrl = baseUrl;
            this.httpClient = httpClient;
            this.statusChanged = true;
            lockObject = new object();
        }

        public KeyServerUser CreateUser(KeyServerUser user, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/users");
            authenticator.AddAuthorization(request);

            // The body is the user's dictionary representation serialized to JSON, not the object
            // itself. The method returns the server's response parsed as a new KeyServerUser.
            var content = JsonConvert.SerializeObject(user.GetDictionaryRepresentation(false));
            request.Content = new StringContent(content);

            var response = this.Execute(request, cancellationToken);
            return JsonConvert.DeserializeObject<KeyServerUser>(((StringContent) response.Content).ContentString);
        }

        public KeyServerUser GetUser(string idOrEmail, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.GET, this.baseUrl + "/users/" + idOrEmail);
            request.AddParameter("includes", String.Join(",", new List<string>() { "keyHolder", "email" }));
            authenticator.AddAuthorization(request);
            var response = this.Execute(request, cancellationToken);
            return JsonConvert.DeserializeObject<KeyServerUser>(((StringContent) response.Content).ContentString);
        }

        /// <summary>
        /// Sends the same request as GetUser but can return null: on a 304, and on any call made
        /// while statusChanged is set.
        /// </summary>
        public KeyServerUser RefreshUser(string idOrEmail, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.GET, this.baseUrl + "/users/" + idOrEmail);
            request.AddParameter("includes", String.Join(",", new List<string>() { "keyHolder", "email" }));
            authenticator.AddAuthorization(request);
            var response = this.Execute(request, cancellationToken);

            // For example, after UpdateUser sets the flag, the next RefreshUser returns null even
            // on a 200 and resets the flag; the following call returns the parsed user on a 200.
            if ((response.StatusCode == HttpStatusCode.NotModified) || this.statusChanged)
            {
                this.statusChanged = false;
                return null;
            }

            return JsonConvert.DeserializeObject<KeyServerUser>(((StringContent) response.Content).ContentString);
        }

        public void UpdateUser(string idOrEmail, KeyServerObject diffUser, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.PATCH, this.baseUrl + "/users/" + idOrEmail);
            authenticator.AddAuthorization(request);

            // Ignoring nulls keeps unset diff properties out of the PATCH body. UpdateGroup and
            // UpdateGroupMembership use Newtonsoft's default settings, so their null properties
            // are sent as JSON null.
            var content = JsonConvert.SerializeObject(diffUser, new JsonSerializerSettings() {
                NullValueHandling = NullValueHandling.Ignore
            });

            request.Content = new StringContent(content);
            this.Execute(request, cancellationToken);
            this.statusChanged = true;
        }

        /// <summary>
        /// The body is parsed once as the base type only to read IsUser and IsGroup, then parsed
        /// again as KeyServerUser or KeyServerGroup so the caller can downcast the result. If both
        /// flags are set, IsUser wins.
        /// </summary>
        public KeyServerKeyHolder GetKeyHolder(string id, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.GET, this.baseUrl + "/keyholders/" + id);
            authenticator.AddAuthorization(request);
            var response = this.Execute(request, cancellationToken);
            var keyHolder = JsonConvert.DeserializeObject<KeyServerKeyHolder>(((StringContent) response.Content).ContentString);

            if (keyHolder.IsUser)
            {
                return JsonConvert.DeserializeObject<KeyServerUser>(((StringContent) response.Content).ContentString);
            }
            else if (keyHolder.IsGroup)
            {
                return JsonConvert.DeserializeObject<KeyServerGroup>(((StringContent) response.Content).ContentString);
            }
            else
            {
                return JsonConvert.DeserializeObject<KeyServerKeyHolder>(((StringContent) response.Content).ContentString);
            }
        }

        public KeyServerGroup CreateGroup(KeyServerGroup group, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/groups");
            authenticator.AddAuthorization(request);
            // Unlike CreateUser, group creation also sends includes=keyHolder,key, the same as
            // GetGroup.
            request.AddParameter("includes", String.Join(",", new List<string>() { "keyHolder", "key" }));

            var content = JsonConvert.SerializeObject(group.GetDictionaryRepresentation(false));
            request.Content = new StringContent(content);

            var response = this.Execute(request, cancellationToken);
            this.statusChanged = true;
            return JsonConvert.DeserializeObject<KeyServerGroup>(((StringContent)response.Content).ContentString);
        }

        public KeyServerGroup GetGroup(string id, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.GET, this.baseUrl + "/groups/" + id);
            request.AddParameter("includes", String.Join(",", new List<string>() { "keyHolder", "key" }));
            authenticator.AddAuthorization(request);
            var response = this.Execute(request, cancellationToken);
            return JsonConvert.DeserializeObject<KeyServerGroup>(((StringContent)response.Content).ContentString);
        }

        public void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.PATCH, this.baseUrl + "/groups/" + id);
            authenticator.AddAuthorization(request);

            var content = JsonConvert.SerializeObject(diffGroup);
            request.Content = new StringContent(content);
            this.Execute(request, cancellationToken);
            this.statusChanged = true;
        }

        public void DeleteGroup(string id, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.DELETE, this.baseUrl + "/groups/" + id);
            authenticator.AddAuthorization(request);

            this.Execute(request, cancellationToken);
            this.statusChanged = true;
        }

        public KeyServerMembership CreateGroupMembership(KeyServerMembership groupMembership, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/memberships");
            authenticator.AddAuthorization(request);

            var content = JsonConvert.SerializeObject(groupMembership.GetDictionaryRepresentation(false));
            request.Content = new StringContent(content);

            var response = this.Execute(request, cancellationToken);
            this.statusChanged = true;
            return JsonConvert.DeserializeObject<KeyServerMembership>(((StringContent)response.Content).ContentString);
        }

        public void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.PATCH, this.baseUrl + "/memberships/" + id);
            authenticator.AddAuthorization(request);
            var content = JsonConvert.SerializeObject(diffGroupMembership);
            request.Content = new StringContent(content);
            this.Execute(request, cancellationToken);
            this.statusChanged = true;
        }

        public void DeleteGroupMembership(string id, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.DELETE, this.baseUrl + "/memberships/" + id);
            authenticator.AddAuthorization(request);

            this.Execute(request, cancellationToken);
            this.statusChanged = true;
        }

        public KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.GET, this.baseUrl + "/organizations/" + id);
            authenticator.AddAuthorization(request);
            var response = this.Execute(request, cancellationToken);
            return JsonConvert.DeserializeObject<KeyServerOrganization>(((StringContent)response.Content).ContentString);
        }

        /// <summary>
        /// Unlike the group and membership mutations, this call leaves statusChanged alone and
        /// discards the response body.
        /// </summary>
        public void Invite(KeyServerInvitation invitation, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.POST, this.baseUrl + "/invitations");
            this.authenticator.AddAuthorization(request);

            var content = JsonConvert.SerializeObject(invitation, new JsonSerializerSettings() {
                NullValueHandling = NullValueHandling.Ignore
            });

            request.Content = new StringContent(content);
            this.Execute(request, cancellationToken);
        }

        /// <summary>
        /// Returns only a 200 or 304 response, either live or from the client's cache; every other
        /// outcome ends in an exception.
        /// </summary>
        private HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken)
        {
            // Checked up front, so a call that is already cancelled never takes the lock or
            // touches the network.
            cancellationToken.ThrowIfCancellationRequested();
            HttpResponse response;

            try
            {
                lock (lockObject)
                {
                    response = this.httpClient.Execute(request, cancellationToken);
                    // A 401 triggers exactly one refresh and one resend of the same request. A
                    // second 401 is not retried and falls through to the error handling below. If
                    // Refresh itself fails, its SecApiException leaves Execute uncaught.
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        this.authenticator.Refresh(cancellationToken);
                        this.authenticator.AddAuthorization(request);

                        cancellationToken.ThrowIfCancellationRequested();
                        response = this.httpClient.Execute(request, cancellationToken);
                    }
                }
            }
            catch (TimeoutException)
            {
                // On a timeout the cached response for this request stands in. With no cached
                // copy, the original exception is rethrown by throw; with its stack intact.
                response = this.httpClient.TryGetCachedResponse(request);

                if (response == null)
                {
                    throw;
                }
            }
            catch (UnknownHostException)
            {
                // An unknown host is handled like a timeout: use the cached copy, or rethrow when
                // there is none.
                response = this.httpClient.TryGetCachedResponse(request);

                if (response == null)
                {
                    throw;
                }
            }

            string serverTime;
            // The header value must be exactly "True" or "False". TryGetValue leaves serverTime
            // null when the header is absent, and that also fails the test. Cached responses from
            // the catch blocks face the same check.
            response.Headers.TryGetValue("X-Box-Server-Time", out serverTime);
            if (!Equals("True", serverTime) && !Equals("False", serverTime))
            {
                // A response without an accepted header value is replaced by the cached one, which
                // must pass the same test. If there is no cached copy, or it also fails,
                // UnknownHostException is thrown.
                response = this.httpClient.TryGetCachedResponse(request);
                if (response == null) { throw new UnknownHostException(); }
                serverTime = null;
                response.Headers.TryGetValue("X-Box-Server-Time", out serverTime);
                if (!Equals("True", serverTime) && !Equals("False", serverTime))
                {
                    throw new UnknownHostException();
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            var status = response.StatusCode;
            // For these 5xx statuses a cached copy is used when one exists; otherwise the error
            // response continues to the checks below.
            if (status == HttpStatusCode.InternalServerError ||
                status == HttpStatusCode.NotImplemented ||
                status == HttpStatusCode.BadGateway ||
                status == HttpStatusCode.ServiceUnavailable ||
                status == HttpStatusCode.GatewayTimeout ||
                status == HttpStatusCode.HttpVersionNotSupported)
            {
                var cachedResponse = this.httpClient.TryGetCachedResponse(request);
                if (cachedResponse != null)
                {
                    response = cachedResponse;
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Only 200 and 304 count as success. Any other status, including other 2xx codes,
            // reaches the error path.
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NotModified)
            {
                return response;
            }

            // These marker strings are searched for in the raw body in this order, before any JSON
            // parsing. A body containing invitation_not_active wins even if it also names the
            // others, and the exception uses the marker as both error and description.
            if (((StringContent)response.Content).ContentString.Contains("invitation_not_active"))
            {
                throw new SecApiException(response.StatusCode, "invitation_not_active", "invitation_not_active");
            }

            if (((StringContent)response.Content).ContentString.Contains("invitation_not_found"))
            {
                throw new SecApiException(response.StatusCode, "invitation_not_found", "invitation_not_found");
            }

            if (((StringContent)response.Content).ContentString.Contains("organization_locked"))
            {
                throw new SecApiException(response.StatusCode, "organization_locked", "organization_locked");
            }

            // Any other failure is parsed as a KeyServerError JSON body and copied into the
            // exception, the same way SecAuthenticator handles its errors.
            var error = JsonConvert.DeserializeObject<KeyServerError>(((StringContent) response.Content).ContentString);
            throw new SecApiException(response.StatusCode, error.Error, error.Description, error.AdditionalInformation);
        }
    }
}
