// Stands in for the key server (sign-in and key storage), an outside service. A loopback HTTP
// server (127.0.0.1, on a port the caller picks) that answers what the key-server client sends
// (RenteviaAuthenticator, RenteviaOperator): the OAuth token grant, refresh and unlink, the sign-up,
// users (also "me"), keyholders, groups (a change may add members), memberships (deleted by the
// group's owner, or by the member itself), organizations, invitations, the client-state canary and
// the authorize redirect. Records are kept in memory, access tokens expire after
// TokenLifetime, and a GET whose ETag the client sends back unchanged gets 304.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentevia.Stubs.KeyServer
{
    public sealed class KeyServerStandIn : LoopbackServer
    {
        private const string Users = "users", Groups = "groups", Memberships = "memberships", Organizations = "organizations";

        private readonly string _clientId, _clientSecret;
        private readonly Dictionary<string, Dictionary<string, JObject>> _records = new[] { Users, Groups, Memberships, Organizations }.ToDictionary(c => c, c => new Dictionary<string, JObject>());
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
        private readonly Dictionary<string, Tuple<string, string, DateTime>> _accessTokens = new Dictionary<string, Tuple<string, string, DateTime>>();
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();
        private int _clientState = 1;
        private int _references;

        public KeyServerStandIn(int port, string clientId, string clientSecret)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            AppUrl = $"http://127.0.0.1:{port}/";
            Listen(AppUrl);
        }

        public string AppUrl { get; }

        public string ApiUrl => AppUrl + "api/v1";

        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);

        public List<string> Invitations { get; } = new List<string>();

        /// <summary>
        /// Every request as "METHOD path status", for tests that look at the traffic.
        /// </summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>
        /// Stores an account, as the sign-up would; the password is what the grant must send.
        /// </summary>
        public string AddUser(JObject user, string password)
        {
            lock (_lock)
            {
                var id = Store(Users, user);
                _passwords[id] = password;
                return id;
            }
        }

        public string AddOrganization(JObject organization)
        {
            lock (_lock)
            {
                return Store(Organizations, organization);
            }
        }

        protected override void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            _references = 0;
            int status;
            try
            {
                if (path[0] == "authorize")
                {
                    status = Authorize(context);
                }
                else if (path.Length >= 3 && path[2] == "authentication")
                {
                    var form = body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                        .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
                    status = path.Length == 4 ? Unlink(context, form) : Token(context, form);
                }
                else
                {
                    status = Api(context, path.Skip(2).ToArray(), body);
                }
            }
            catch (Exception e)
            {
                status = Error(context, 500, "server_error", e.Message);
            }

            Requests.Add($"{request.HttpMethod} {request.Url.AbsolutePath} {status}");
            context.Response.Close();
        }

        private int Token(HttpListenerContext context, Dictionary<string, string> form)
        {
            if (Get(form, "client_id") != _clientId || Get(form, "client_secret") != _clientSecret)
                return Error(context, 401, "invalid_client", "Client authentication failed.");

            string userId;
            switch (Get(form, "grant_type"))
            {
                case "password":
                    userId = Find(Users, Get(form, "username"));
                    if (userId == null || _passwords[userId] != Get(form, "password"))
                        return Error(context, 400, "invalid_grant", "The user credentials were incorrect.");
                    break;
                case "refresh_token":
                    if (Get(form, "refresh_token") == null || !_refreshTokens.TryGetValue(Get(form, "refresh_token"), out userId))
                        return Error(context, 400, "invalid_grant", "The provided token does not match a valid refresh token.");
                    Revoke(Get(form, "refresh_token"));
                    break;
                default:
                    return Error(context, 400, "unsupported_grant_type", "The grant type is not supported.");
            }

            var accessToken = NewId();
            var refreshToken = NewId();
            _refreshTokens[refreshToken] = userId;
            _accessTokens[accessToken] = Tuple.Create(userId, refreshToken, DateTime.UtcNow + TokenLifetime);
            return Write(context, 200, new JObject
            {
                ["access_token"] = accessToken,
                ["token_type"] = "bearer",
                ["expires_in"] = (int)TokenLifetime.TotalSeconds,
                ["refresh_token"] = refreshToken
            });
        }

        private int Unlink(HttpListenerContext context, Dictionary<string, string> form)
        {
            if (Get(form, "refresh_token") == null || !_refreshTokens.ContainsKey(Get(form, "refresh_token")))
                return Error(context, 400, "invalid_grant", "The provided token does not match a valid refresh token.");

            Revoke(Get(form, "refresh_token"));
            return Write(context, 200, new JObject());
        }

        private int Authorize(HttpListenerContext context)
        {
            if (SignedInUser(context.Request) == null)
                return Error(context, 401, "invalid_token", "Unauthorized");

            var query = context.Request.QueryString;
            context.Response.RedirectLocation = query["redirect_uri"] + "?code=" + NewId();
            return Write(context, 302, new JObject());
        }

        private int Api(HttpListenerContext context, string[] path, string body)
        {
            if (path.Length == 1 && path[0] == Users && context.Request.HttpMethod == "POST")
                return SignUp(context, JObject.Parse(body));

            var userId = SignedInUser(context.Request);
            if (userId == null)
                return Error(context, 401, "invalid_token", "Unauthorized");

            var method = context.Request.HttpMethod;
            var collection = path.Length > 0 ? path[0] : null;
            var key = path.Length > 1 ? path[1] : null;

            if (collection == "canary" && method == "GET")
                return Write(context, 200, new JObject { ["canary"] = _clientState.ToString() });

            if (collection == "invitations" && method == "POST")
            {
                Invitations.Add((string)JObject.Parse(body)["email"]);
                return Changed(context, new JObject());
            }

            if (collection == "keyholders" && method == "GET")
            {
                var holderId = Find(Users, key) ?? Find(Groups, key);
                return holderId == null ? NotFound(context) : Write(context, 200, Render(_records[Users].ContainsKey(holderId) ? Users : Groups, holderId));
            }

            if (!_records.ContainsKey(collection ?? ""))
                return NotFound(context);

            var id = key == "me" && collection == Users ? userId : Find(collection, key);
            if (key != null && id == null)
                return NotFound(context);

            switch (method)
            {
                case "GET":
                    return Write(context, 200, Render(collection, id));
                case "PATCH":
                    var patch = JObject.Parse(body);
                    // New members of a group become its memberships.
                    if (collection == Groups && patch["groupMembers"] is JArray added)
                        added.Cast<JObject>().ToList().ForEach(m => AddMembership(m, id));
                    patch.Remove("groupMembers");
                    _records[collection][id].Merge(patch);
                    return Changed(context, new JObject());
                case "DELETE" when collection == Groups || collection == Memberships:
                    // A group's owner deletes it or any membership in it; a member deletes only its own.
                    var groupOf = collection == Groups ? id : (string)_records[Memberships][id]["groupId"];
                    var ownsGroup = _records[Memberships].Values.Any(m => (string)m["groupId"] == groupOf && (string)m["keyHolderId"] == userId && (string)m["type"] == "OWNER");
                    if (!ownsGroup && (collection == Groups || (string)_records[Memberships][id]["keyHolderId"] != userId))
                        return Error(context, 403, "forbidden", "Only an owner of the group may do this.");
                    _records[collection].Remove(id);
                    foreach (var membership in _records[Memberships].Where(m => (string)m.Value["groupId"] == id || (string)m.Value["keyHolderId"] == id).ToList())
                        _records[Memberships].Remove(membership.Key);
                    return Changed(context, new JObject());
                case "POST" when key == null && (collection == Groups || collection == Memberships):
                    var record = JObject.Parse(body);
                    var members = record["groupMembers"] as JArray;
                    record.Remove("groupMembers");
                    if (collection == Memberships)
                    {
                        var membershipId = AddMembership(record, (string)record["group"]);
                        return membershipId == null ? NotFound(context) : Changed(context, Render(Memberships, membershipId));
                    }

                    var memberList = (members ?? new JArray()).Cast<JObject>().ToList();
                    if (memberList.Any(m => HolderId(m) == null))
                        return NotFound(context);

                    var groupId = Store(Groups, record);
                    memberList.ForEach(m => AddMembership(m, groupId));
                    return Changed(context, Render(Groups, groupId));
                default:
                    return Error(context, 405, "invalid_request", "The method is not allowed here.");
            }
        }

        /// <summary>
        /// The sign-up, the one call without a signed-in user: the account gets a new id, and the
        /// password it sends is what the grant must send. An e-mail already held is refused.
        /// </summary>
        private int SignUp(HttpListenerContext context, JObject user)
        {
            if (Find(Users, (string)user["username"]) != null)
                return Error(context, 409, "already_exists", "An account with this e-mail already exists.");

            user.Remove("id");
            var id = AddUser(user, (string)user["password"]);
            return Changed(context, Render(Users, id));
        }

        /// <summary>
        /// Stores a membership as flat ids; it is nested again when rendered.
        /// </summary>
        private string AddMembership(JObject membership, string groupId)
        {
            var holderId = HolderId(membership);
            if (Find(Groups, groupId) == null || holderId == null)
                return null;

            var kind = membership["keyHolderUser"] != null ? Users : Groups;
            foreach (var name in new[] { "group", "keyHolderUser", "keyHolderGroup" })
                membership.Remove(name);
            membership["groupId"] = groupId;
            membership["keyHolderId"] = holderId;
            membership["keyHolderKind"] = kind;
            return Store(Memberships, membership);
        }

        private string HolderId(JObject membership)
        {
            var userId = (string)membership["keyHolderUser"];
            return userId != null ? Find(Users, userId) : Find(Groups, (string)membership["keyHolderGroup"]);
        }

        private JObject Render(string collection, string id, bool nested = true)
        {
            var record = (JObject)_records[collection][id].DeepClone();
            record.Remove("password");
            record["href"] = $"{ApiUrl}/{collection}/{id}";
            // A record written out in full carries a reference number ("$id"), as the key server's
            // serializer writes it: the client takes only such records as expanded.
            record["$id"] = ++_references;
            if (collection == Users || collection == Groups && record["type"] == null)
                record["type"] = collection;

            if (!nested)
                return record;

            var memberships = _records[Memberships].Values;
            switch (collection)
            {
                case Users:
                    record["groupMemberships"] = new JArray(memberships.Where(m => (string)m["keyHolderId"] == id).Select(m => RenderMembership(m, true)));
                    var organizationId = (string)record["organization"]?["id"];
                    if (organizationId != null && _records[Organizations].ContainsKey(organizationId))
                        record["organization"] = Render(Organizations, organizationId, false);
                    break;
                case Groups:
                    record["groupMembers"] = new JArray(memberships.Where(m => (string)m["groupId"] == id).Select(m => RenderMembership(m, false)));
                    break;
                case Memberships:
                    return RenderMembership(record, true, true);
                case Organizations:
                    record["users"] = new JArray(_records[Users].Where(u => (string)u.Value["organization"]?["id"] == id).Select(u => Render(Users, u.Key, false)));
                    break;
            }

            return record;
        }

        /// <summary>
        /// The key holder is written out in full only when the membership itself is asked for;
        /// in a user's or a group's reply it is named by its id.
        /// </summary>
        private JObject RenderMembership(JObject membership, bool withGroup, bool withKeyHolder = false)
        {
            var result = (JObject)membership.DeepClone();
            foreach (var name in new[] { "groupId", "keyHolderId", "keyHolderKind" })
                result.Remove(name);
            result["$id"] = ++_references;
            var kind = (string)membership["keyHolderKind"];
            var holderId = (string)membership["keyHolderId"];
            result["keyHolder"] = withKeyHolder ? Render(kind, holderId, false) : new JObject { ["id"] = holderId, ["href"] = $"{ApiUrl}/{kind}/{holderId}", ["type"] = kind };
            if (withGroup)
                result["group"] = Render(Groups, (string)membership["groupId"]);
            else
                result["groupId"] = membership["groupId"];
            return result;
        }

        private string SignedInUser(HttpListenerRequest request)
        {
            var authorization = request.Headers["Authorization"] ?? "";
            var token = authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
            if (token == null || !_accessTokens.TryGetValue(token, out var entry))
                return null;

            return entry.Item3 > DateTime.UtcNow ? entry.Item1 : null;
        }

        private void Revoke(string refreshToken)
        {
            _refreshTokens.Remove(refreshToken);
            foreach (var access in _accessTokens.Where(t => t.Value.Item2 == refreshToken).Select(t => t.Key).ToList())
                _accessTokens.Remove(access);
        }

        private string Find(string collection, string idOrEmail)
        {
            if (idOrEmail == null)
                return null;
            if (_records[collection].ContainsKey(idOrEmail))
                return idOrEmail;
            return _records[collection].FirstOrDefault(r => string.Equals((string)r.Value["username"], idOrEmail, StringComparison.OrdinalIgnoreCase)).Key;
        }

        private string Store(string collection, JObject record)
        {
            var id = (string)record["id"] ?? NewId();
            record["id"] = id;
            _records[collection][id] = record;
            return id;
        }

        private static string Get(Dictionary<string, string> form, string name) => form.TryGetValue(name, out var value) ? value : null;

        private static string NewId() => Guid.NewGuid().ToString("N");

        private int Changed(HttpListenerContext context, JObject body)
        {
            _clientState++;
            return Write(context, 200, body);
        }

        private int NotFound(HttpListenerContext context) => Error(context, 404, "not_found", "The resource was not found.");

        private int Error(HttpListenerContext context, int status, string error, string description)
        {
            return Write(context, status, new JObject { ["error"] = error, ["error_description"] = description });
        }

        private int Write(HttpListenerContext context, int status, JObject body)
        {
            var response = context.Response;
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.Headers["Server"] = "Kestrel";
            response.Headers["X-Client-State"] = _clientState.ToString();
            if (context.Request.HttpMethod == "GET" && status == 200)
            {
                var etag = "\"" + Convert.ToBase64String(SHA1.Create().ComputeHash(bytes)) + "\"";
                response.Headers["ETag"] = etag;
                if (context.Request.Headers["If-None-Match"] == etag)
                {
                    response.StatusCode = 304;
                    return 304;
                }
            }

            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            return status;
        }
    }
}
