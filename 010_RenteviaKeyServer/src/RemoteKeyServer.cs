/*
 * Adapts a remote key service to the AbstractKeyServer contract. Reads of users, groups and
 * organizations go through ApiCache, and writes go through the _api client. Getters rewrite the
 * base64 key fields of the fetched object in place and return that same object, while writers
 * encode their inputs before sending. Most writes run inside ApiCache.CachedActionAsync under a
 * key built from the operation name and its target, and some then invalidate cache entries. Auth
 * changes on _api are re-raised from this instance, and Settings is copied onto _api before the
 * login that follows sign-up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.Crypto;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Core.IUserManagment;
using Rentevia.KeyServer.Api;
using RestSharp;
using ILog = Rentevia.Core.ILog.ILog;

namespace Rentevia.KeyServer
{
    /// <summary>
    /// Connects to the remote key service through RenteviaApi and reads through ApiCache. Key
    /// material is base64 on the wire; getters decode it in place on the returned objects and
    /// writers encode it before sending.
    /// </summary>
    public class RemoteKeyServer : AbstractKeyServer
    {
        /// <summary>
        /// Client created once in the constructor. Every direct request in this class goes through
        /// it, and it is the source of the auth-change events forwarded below.
        /// </summary>
        private readonly RenteviaApi _api;

        public RemoteKeyServer(IRestClientFactory restClientFactory, IKeyServerSettings settings, string serverUrl, string clientId, string clientSecret, AuthDetails authDetails = null)
        {
            // Settings is not handed to the client here; CreateUser copies it across with
            // _api.Settings = Settings before it logs in.
            _api = new RenteviaApi(restClientFactory, serverUrl, clientId, clientSecret, authDetails);
            // Re-raises the API's auth change with this instance as sender, so listeners subscribe
            // here and never see the inner RenteviaApi. The handler is read when the event fires,
            // so late subscribers still get it.
            _api.AuthDetailsChanged += (sender, args) => { if (AuthDetailsChanged != null) AuthDetailsChanged(this, args); };

            Settings = settings;
        }

        /// <summary>
        /// Sealed, so the assignment in the constructor can never reach a further override in a
        /// derived class.
        /// </summary>
        public sealed override IKeyServerSettings Settings { get; set; }

        /// <summary>
        /// Raised with this instance as sender each time _api reports new auth details. It stays
        /// null until something subscribes, which the forwarding handler checks.
        /// </summary>
        public event EventHandler<AuthDetailsEventArgs> AuthDetailsChanged;
        public override async Task Auth(string email, string passwordHash, bool storePassword, CancellationToken cancellationToken)
        {
            // User info is fetched first, through the cache. If that call throws, the password
            // login on the next line is never reached.
            var info = await ApiCache.CachedActionAsync("auth", cancellationToken, async () => await _api.GetUserInfo(email, cancellationToken)).ConfigureAwait(false);
            // Uses grant type "password" with the hash exactly as the caller supplied it;
            // storePassword is passed through unchanged.
            await _api.Authenticate(email, passwordHash, "password", cancellationToken, storePassword: storePassword).ConfigureAwait(false);
        }

        /// <summary>
        /// Resolves an id that may name either a group or an organization, trying the group first
        /// and then the organization. With preferCache true, both lookups may be answered from the
        /// cache.
        /// </summary>
        public override async Task<IKeyServerKeyHolder> GetKeyholder(string id, CancellationToken cancellationToken, bool preferCache = false)
        {
            Log.Info("KeyServer: GetKeyholder START");

            IKeyServerKeyHolder keyholder = null;

            try
            {
                // The user and organization filters are both null, so the group is looked up by id
                // alone.
                var group = await ApiCache.GetGroup(userId: null, organizationId: null, id: id, cancellationToken: cancellationToken, preferCache: preferCache).ConfigureAwait(false);
                if (group != null)
                {
                    // Group names are sent encoded by CreateGroup and UpdateGroup. Decoding
                    // replaces the field on the returned object itself.
                    group.GroupName = Utils.DecodeStringFromBase64(group.GroupName);

                    // Decodes each membership's key on this same group object before it is handed
                    // out.
                    await SetGroupMemberShips(group, cancellationToken, preferCache: preferCache).ConfigureAwait(false);
                    keyholder = group;

                    return keyholder;
                }
            }
            catch (ApiRequestFailedException e)
            {
                // A "wrongparam" error is taken to mean the id is not a group, so control falls
                // through to the organization lookup. A null group also falls through. Every other
                // API error is rethrown after the log line.
                if (!e.ErrorCode.Equals("wrongparam"))
                {
                    Log.Info("KeyServer: GetKeyholder GROUP -- END");

                    throw;
                }
            }

            // Reached only when the group lookup returned null or failed with "wrongparam".
            try
            {
                var organization = await ApiCache.GetOrganization(organizationId: id, cancellationToken: cancellationToken, preferCache: preferCache).ConfigureAwait(false);
                if (organization != null)
                {
                    // The organization's content key, private key and public key all arrive
                    // base64-encoded and are decoded in place.
                    organization.EncryptedContentKey = Utils.DecodeBase64Byte(organization.EncryptedContentKey);
                    organization.EncryptedPrivateKey = Utils.DecodeBase64Byte(organization.EncryptedPrivateKey);
                    organization.PublicKey = Utils.DecodeBase64Byte(organization.PublicKey);

                    keyholder = organization;
                }
            }
            catch (ApiRequestFailedException e)
            {
                // Organization errors are never swallowed. The log marks which lookup stopped
                // before the exception is rethrown.
                Log.Info("KeyServer: GetKeyholder ORGANIZATION -- END");

                throw;
            }

            // Null when neither a group nor an organization was found for the id.
            return keyholder;
        }

        /// <summary>
        /// Decodes the organization the same way as the organization branch of GetKeyholder, but
        /// with no group fallback. It uses the cache's default preference rather than a caller
        /// flag.
        /// </summary>
        public override async Task<IKeyServerOrganization> GetOrganization(string organizationId, CancellationToken cancellationToken)
        {
            var organization = await ApiCache.GetOrganization(organizationId: organizationId, cancellationToken: cancellationToken).ConfigureAwait(false);

            if (organization != null)
            {
                organization.EncryptedContentKey = Utils.DecodeBase64Byte(organization.EncryptedContentKey);
                organization.EncryptedPrivateKey = Utils.DecodeBase64Byte(organization.EncryptedPrivateKey);

                organization.PublicKey = Utils.DecodeBase64Byte(organization.PublicKey);

            }

            return organization;
        }

        /// <summary>
        /// Delegates to GetUserByEmail, so the result is the cached, case-insensitive search match,
        /// or null when there is none.
        /// </summary>
        public override async Task<IKeyServerUser> GetKeyHolderByEmail(string email, CancellationToken cancellationToken)
        {
            return await GetUserByEmail(email, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Creates a group and returns its id. The adhoc flag decides how the name travels and
        /// where the keys go. Adhoc groups send hashOrName as given, with the keys at the top
        /// level. Other groups send an encoded name, with the keys inside a KeyContainer.
        /// </summary>
        public override async Task<string> CreateGroup(string hashOrName, bool adhoc, IList<IGroupMembership> memberships, string publicKey, string encryptedPrivateKey, string encryptedAesKey, CancellationToken cancellationToken)
        {
            // A fresh Guid in the cache key gives every call its own key, so two creates with
            // identical arguments never share one.
            return await ApiCache.CachedActionAsync("creategroup_" + Guid.NewGuid(), cancellationToken, async () =>
            {
                string hashValue;
                switch (adhoc)
                {
                    case true:
                        hashValue = hashOrName;
                        break;
                    default:
                        // Non-adhoc names are sent as the literal "enc@Name_" followed by the
                        // base64 form of the name; UpdateGroup uses the same form.
                        hashValue = "enc@Name_" + Utils.EncodeStringToBase64(hashOrName);
                        break;
                }

                // Each key is encoded only when present; a null key stays null in the request.
                if (publicKey != null) publicKey = Utils.EncodeBase64ByteToString(publicKey);
                if (encryptedPrivateKey != null) encryptedPrivateKey = Utils.EncodeBase64ByteToString(encryptedPrivateKey);
                if (encryptedAesKey != null) encryptedAesKey = Utils.EncodeBase64ByteToString(encryptedAesKey);

                // Exactly one set of key fields is filled, chosen by adhoc, and encryptedAesKey is
                // sent only for non-adhoc groups. The memberships list must not be null. In each
                // entry, UserId becomes TargetId, any type other than User becomes a Group target,
                // and any membership type other than Admin becomes a plain User membership.
                var groupRequest = new CreateGroupRequest
                {
                    KeyContainer =
                    (!adhoc) ?
                    new KeyContainer
                    {
                        EncryptedPrivateKey = encryptedPrivateKey,
                        PublicKey = publicKey,
                        EncryptedKey = encryptedAesKey
                    } : null,
                    PublicKey = adhoc ? publicKey : null,
                    EncryptedPrivateKey = adhoc ? encryptedPrivateKey : null,
                    GroupMemberships = memberships.Select(membership => new GroupMembershipRequest
                    {
                        GroupId = membership.GroupId,
                        TargetId = membership.UserId,
                        TargetType = membership.Type == GroupMembershipType.User ? TargetType.User : TargetType.Group,
                        EncryptedKey = Utils.EncodeBase64ByteToString(membership.EncryptedKey),
                        MembershipType = membership.MembershipType == KeyServerGroupMembershipType.Admin ? MembershipType.Admin : MembershipType.User
                    }).ToList()
                };

                var groupResponse = await _api.CreateGroup(adhoc, hashValue, groupRequest, cancellationToken).ConfigureAwait(false);

                // Runs only after the create succeeded. It drops the cache entry of the user named
                // in the response, so that user's next cached read has to be fetched again.
                ApiCache.Invalidate("user_" + groupResponse.UserId);

                return groupResponse.GroupId;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Signs up a user, then logs in as that user, and returns the new id. The key, public key
        /// and salt strings are sent unchanged here, whereas UpdateUser base64-encodes them first.
        /// </summary>
        public override async Task<string> CreateUser(string firstname, string lastname, string email, string twoLetterIsoRegionName, string encryptedAesKey, string encryptedPrivateKey, string publicKeyAsString, string saltAsString, string passwordHash, int kdfIterations, bool newsLetterSignUp, CancellationToken cancellationToken)
        {
            // The region code picks the culture, and a region the list cannot match falls back to
            // "en-US". Only the culture's name is sent.
            var user = new User
            {
                FirstName = firstname,
                LastName = lastname,
                Email = email,
                Culture = (CultureInfoList.FindCultureByRegion(twoLetterIsoRegionName) ?? CultureInfo.GetCultureInfo("en-US")).Name,
                PublicKey = publicKeyAsString,
                PasswordSalt = saltAsString,
                NewsLetterSignUp = newsLetterSignUp,
                KeyContainer = new KeyContainer
                {
                    PublicKey = publicKeyAsString,
                    EncryptedPrivateKey = encryptedPrivateKey,
                    EncryptedKey = encryptedAesKey
                }
            };

            var signUpResult = await _api.SignUp(user, passwordHash, cancellationToken).ConfigureAwait(false);

            // Copies this server's settings onto the client so that the login below runs with
            // them.
            _api.Settings = Settings;
            // storePassword is false, so this post-signup login does not ask to keep the password.
            await _api.Authenticate(user.Email, passwordHash, "password", cancellationToken, storePassword: false).ConfigureAwait(false);

            return signUpResult.User.UserId;
        }

        /// <summary>
        /// Loads a user by id and turns its base64 key fields into the properties callers read. The
        /// current keys come from KeyContainer when present, otherwise from Cryptos. Organization
        /// keys follow the same pattern with OrganizationKeyContainer and then OrganizationCrypto.
        /// </summary>
        public override async Task<IKeyServerUser> GetUser(string userId, CancellationToken cancellationToken, bool returnNullOnKeyExpired = false)
        {
            try
            {
                var user = await ApiCache.GetUser(userId, cancellationToken: cancellationToken).ConfigureAwait(false);

                if (user != null)
                {
                    if (user.KeyContainer != null)
                    {
                        user.PublicKey = Utils.DecodeBase64Byte(user.KeyContainer.PublicKey);
                        user.EncryptedPrivateKey = Utils.DecodeBase64Byte(user.KeyContainer.EncryptedPrivateKey);
                        user.EncryptedKey = Utils.DecodeBase64Byte(user.KeyContainer.EncryptedKey);
                    }
                    else if (user.Cryptos != null)
                    {
                        // LastOrDefault takes the final entry, so when there are several crypto
                        // records, the last one in the list wins.
                        var crypto = user.Cryptos.LastOrDefault();
                        user.PublicKey = Utils.DecodeBase64Byte(crypto.PublicKey);
                        user.EncryptedPrivateKey = Utils.DecodeBase64Byte(crypto.EncryptedPrivateKey);
                        user.EncryptedKey = Utils.DecodeBase64Byte(crypto.EncryptedKey);
                    }

                    if (user.OrganizationKeyContainer != null)
                    {
                        user.EncryptedOrganizationPrivateKey = Utils.DecodeBase64Byte(user.OrganizationKeyContainer.EncryptedPrivateKey);
                        user.EncryptedOrganizationKey = Utils.DecodeBase64Byte(user.OrganizationKeyContainer.EncryptedKey);
                    }
                    else if (user.OrganizationCrypto != null)
                    {
                        user.EncryptedOrganizationPrivateKey = Utils.DecodeBase64Byte(user.OrganizationCrypto.EncryptedPrivateKey);
                        user.EncryptedOrganizationKey = Utils.DecodeBase64Byte(user.OrganizationCrypto.EncryptedKey);
                    }

                    // The salt is decoded whichever key source was used.
                    user.PasswordSalt = Utils.DecodeBase64Byte(user.PasswordSalt);

                    return user;
                }
            }
            catch (ApiRequestFailedException e)
            {
                // With returnNullOnKeyExpired set, a "keydeprecated" error yields null instead of
                // an exception. Any other error, and "keydeprecated" without the flag, is
                // rethrown.
                if (returnNullOnKeyExpired && e.ErrorCode == "keydeprecated")
                    return null;
                else
                    throw;
            }

            // Reached when the cache returned no user for the id.
            return null;
        }

        /// <summary>
        /// Fills only the non-null arguments into the request, so a caller can change just the name
        /// or just some of the keys.
        /// </summary>
        public override async Task UpdateGroup(string groupId, string groupName, string encryptedAesKey, string encryptedPrivateKey, string publicKey, CancellationToken cancellationToken)
        {
            // The cache key is per group, so updates to the same group share "updategroup_" plus
            // the id.
            await ApiCache.CachedActionAsync("updategroup_" + groupId, cancellationToken, async () =>
            {
                var groupUpdateRequest = new UpdateGroupRequest();

                if (groupName != null) groupUpdateRequest.GroupName = "enc@Name_" + Utils.EncodeStringToBase64(groupName);

                if (encryptedPrivateKey != null)
                {
                    groupUpdateRequest.EncryptedPrivateKey = Utils.EncodeBase64ByteToString(encryptedPrivateKey);
                }

                if (publicKey != null)
                {
                    groupUpdateRequest.PublicKey = Utils.EncodeBase64ByteToString(publicKey);
                }

                if (encryptedAesKey != null)
                {
                    groupUpdateRequest.EncryptedKey = Utils.EncodeBase64ByteToString(encryptedAesKey);
                }

                await _api.UpdateGroup(groupId, groupUpdateRequest, cancellationToken).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Like GetUser, but it forces a fresh fetch with preferCache false and reads the user's
        /// own keys only from KeyContainer. It has no Cryptos or OrganizationCrypto fallback.
        /// </summary>
        public override async Task<IKeyServerUser> GetModifiedUser(string userId, CancellationToken cancellationToken)
        {
            var user = await ApiCache.GetUser(userId, cancellationToken: cancellationToken, preferCache: false).ConfigureAwait(false);

            if (user != null)
            {
                user.PublicKey = Utils.DecodeBase64Byte(user.KeyContainer.PublicKey);
                user.EncryptedPrivateKey = Utils.DecodeBase64Byte(user.KeyContainer.EncryptedPrivateKey);
                user.EncryptedKey = Utils.DecodeBase64Byte(user.KeyContainer.EncryptedKey);
                user.PasswordSalt = Utils.DecodeBase64Byte(user.PasswordSalt);

                if (user.OrganizationKeyContainer != null)
                {
                    user.EncryptedOrganizationPrivateKey = Utils.DecodeBase64Byte(user.OrganizationKeyContainer.EncryptedPrivateKey);
                    user.EncryptedOrganizationKey = Utils.DecodeBase64Byte(user.OrganizationKeyContainer.EncryptedKey);
                }

                return user;
            }

            return null;
        }

        public override void InvalidateCache()
        {
            ApiCache.Invalidate();
        }

        /// <summary>
        /// The new culture travels in the URL path, and the body is an empty
        /// UserChangeLanguageRequest. The cache key is the user id plus "languageChanged" and does
        /// not include the culture.
        /// </summary>
        public override async Task UpdateUserChangeLangauge(string userid, string newCulture, CancellationToken ctoken)
        {
            await ApiCache.CachedActionAsync(userid + "languageChanged", ctoken, async () =>
            {
                // The callback receives the raw response body and reports failure by throwing.
                await _api.Request("PUT", "/user/culture/" + newCulture, new UserChangeLanguageRequest(), ctoken, "Update user with a new culture", body =>
                {
                    try
                    {
                        var response = ApiHelper.DeserializeObject<UserChangeLanguageResponse>(body);

                        // A body that parses but has Success false becomes an
                        // ApiRequestFailedException carrying the server's error code, function
                        // name and message.
                        if (!response.Success)
                            throw new ApiRequestFailedException(response.ErrorCode, response.ErrorCode, response.FunctionName, response.ErrorMessage);
                    }
                    catch (ApiRequestFailedException e)
                    {
                        // Rethrown as is, so the failure raised above is not rewrapped by the
                        // general catch below.
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Any other failure, such as a body that does not parse, is logged with
                        // the body and surfaced as UnsupportedFormatException.
                        Log.Debug("Failed processing response: " + body);
                        throw new UnsupportedFormatException("Decryption of request body failed.", e.Message);
                    }
                }).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public override async Task<IKeyServerUser> GetUserByEmail(string email, CancellationToken cancellationToken)
        {
            // Cached per email address, so repeated lookups of the same address share one key.
            return await ApiCache.CachedActionAsync("searchusers_" + email, cancellationToken, async () =>
            {
                var searchusers = ((await _api.SearchUsers(email, cancellationToken).ConfigureAwait(false)) ?? new KeyServer.Api.User[0]).FirstOrDefault(u => u.Email.ToLowerInvariant().Equals(email.ToLowerInvariant())) as IKeyServerUser;

                // Only a non-null match of the API User type has its keys decoded; a null match is
                // returned as is.
                if (searchusers is KeyServer.Api.User)
                {
                    var searchUser = searchusers as KeyServer.Api.User;

                    // Unlike GetUser, there is no Cryptos fallback here, and PasswordSalt is left
                    // as received.
                    if (searchUser.KeyContainer != null)
                    {
                        searchUser.PublicKey = Utils.DecodeBase64Byte(searchUser.KeyContainer.PublicKey);
                        searchUser.EncryptedPrivateKey = Utils.DecodeBase64Byte(searchUser.KeyContainer.EncryptedPrivateKey);
                        searchUser.EncryptedKey = Utils.DecodeBase64Byte(searchUser.KeyContainer.EncryptedKey);
                    }

                    if (searchUser.OrganizationKeyContainer != null)
                    {
                        searchUser.EncryptedOrganizationPrivateKey = Utils.DecodeBase64Byte(searchUser.OrganizationKeyContainer.EncryptedPrivateKey);
                        searchUser.EncryptedOrganizationKey = Utils.DecodeBase64Byte(searchUser.OrganizationKeyContainer.EncryptedKey);
                    }
                }

                return searchusers;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a PUT to "/user/" plus the id, with the password hash, the salt and every key
        /// string base64-encoded before sending.
        /// </summary>
        public override async Task UpdateUser(string userid, string firstname, string lastname, string email,
            string encryptedAesKey, string encryptedPrivateKey, string publicKeyAsString, string saltAsString,
            string passwordHash, string encryptedOrganizationKey, int kdfIterations, CancellationToken token)
        {
            await _api.Request("PUT", "/user/" + userid, new UpdateUserRequest
            {
                FirstName = firstname,
                LastName = lastname,
                Email = email,
                PasswordHash = Utils.EncodeBase64ByteToString(passwordHash),
                PasswordSalt = Utils.EncodeBase64ByteToString(saltAsString),
                KeyContainer = new KeyContainer
                {
                    PublicKey = Utils.EncodeBase64ByteToString(publicKeyAsString),
                    EncryptedPrivateKey = Utils.EncodeBase64ByteToString(encryptedPrivateKey),
                    EncryptedKey = Utils.EncodeBase64ByteToString(encryptedAesKey)
                }
             }, token);
        }

        /// <summary>
        /// Adds userId to the group as an Admin member and returns the UserId from the response. It
        /// differs from CreateGroupMemberShipForUser only in the membership type.
        /// </summary>
        public override async Task<string> CreateGroupMemberShipForUserAsOwner(string groupId, string userId,
            string encryptedMemberShipKey, CancellationToken cancellationToken)
        {
            // Each call gets its own Guid-based cache key, as in CreateGroup.
            return await ApiCache.CachedActionAsync("creategroupmembershipuser_" + Guid.NewGuid(), cancellationToken, async () =>
            {
                var encryptedMembershipKeyAsString = Utils.EncodeBase64ByteToString(encryptedMemberShipKey);

                var groupResponse = (await _api.CreateGroupMemberShip(groupId, userId, TargetType.User,
                    encryptedMembershipKeyAsString, false, MembershipType.Admin, cancellationToken)
                    .ConfigureAwait(false));

                return groupResponse.UserId;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Same request as the owner variant, but it creates a plain User membership.
        /// </summary>
        public override async Task<string> CreateGroupMemberShipForUser(string groupId, string userId,
            string encryptedMemberShipKey, CancellationToken cancellationToken)
        {
            return await ApiCache.CachedActionAsync("creategroupmembershipuser_" + Guid.NewGuid(), cancellationToken, async () =>
            {
                var encryptedMembershipKeyAsString = Utils.EncodeBase64ByteToString(encryptedMemberShipKey);

                var groupResponse = (await _api.CreateGroupMemberShip(groupId, userId, TargetType.User,
                    encryptedMembershipKeyAsString, false, MembershipType.User, cancellationToken)
                    .ConfigureAwait(false));

                return groupResponse.UserId;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Nests childGroupId inside parentGroupId as a Group target. It returns the GroupId from
        /// the response, where the user variants return the UserId.
        /// </summary>
        public override async Task<string> CreateGroupMemberShipForGroup(string parentGroupId, string childGroupId,
            string encryptedMemberShipKey, CancellationToken cancellationToken)
        {
            return await ApiCache.CachedActionAsync("creategroupmembershipgroup_" + Guid.NewGuid(), cancellationToken, async () =>
            {
                var encryptedMembershipKeyAsString = Utils.EncodeBase64ByteToString(encryptedMemberShipKey);

                var groupResponse = (await _api.CreateGroupMemberShip(parentGroupId, childGroupId, TargetType.Group,
                    encryptedMembershipKeyAsString, false, MembershipType.User, cancellationToken)
                    .ConfigureAwait(false));
                return groupResponse.GroupId;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// PATCHes the membership with an anonymous body whose only property is named type.
        /// </summary>
        public override async Task SetGroupMembershipType(string groupMemberShipId, string type, CancellationToken ctoken)
        {
            await ApiCache.CachedActionAsync("patchmembership_" + groupMemberShipId, ctoken, async () =>
            {
                // No response handler is passed, so the response body is not inspected here.
                await _api.Request("PATCH", _api.ServerUrl + "/groupMemberships/" + groupMemberShipId, new
                {
                    type
                }, ctoken, "Update Groupmembership Type", null);
            }).ConfigureAwait(false);
        }

        public override async Task InviteUser(string username, CancellationToken token)
        {
            // Cached per username, so invitations to the same name share one cache key.
            await ApiCache.CachedActionAsync("invite_" + username, token, async () =>
            {
                await _api.Invite(username, token).ConfigureAwait(false);
            })
            .ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the email of the user the cache loads with no id, fetched fresh. Any exception
        /// is logged at debug level and yields null.
        /// </summary>
        public override async Task<string> GetFirstUserEmail()
        {
            try
            {
                var user = await ApiCache.GetUser(preferCache: false);
                return user.Email;
            }
            catch (Exception e)
            {
                Log.Debug("Failed to get first user email: " + e.Message + "\n" + e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Loads the group, decodes its name and membership keys, and returns a new list holding
        /// its memberships, or null when no group was found.
        /// </summary>
        public override async Task<List<IKeyServerMembership>> GetGroupMembers(string groupId, CancellationToken cancellationToken)
        {
            var group = await ApiCache.GetGroup(userId: null, organizationId: null, id: groupId, cancellationToken: cancellationToken).ConfigureAwait(false);

            if (group != null)
            {
                group.GroupName = Utils.DecodeStringFromBase64(group.GroupName);

                await SetGroupMemberShips(group, cancellationToken).ConfigureAwait(false);

                // Copying into a new list lets callers add or remove entries without changing
                // group.Memberships.
                return new List<IKeyServerMembership>(group.Memberships);
            }

            return null;
        }

        public override async Task DeleteGroupMembership(string id, CancellationToken cancellationToken)
        {
            // Invalidation below runs only after the server delete succeeds; if the delete throws,
            // the cache is left as it was.
            await _api.DeleteMembership(id, cancellationToken).ConfigureAwait(false);

            ApiCache.Invalidate(null);
        }

        public override async Task DeleteGroup(string groupId, CancellationToken ctoken)
        {
            // When the delete succeeds, the "user_" entry and this group's "groupkeyholder_" entry
            // are invalidated; when it throws, neither is.
            await _api.DeleteGroup(groupId, ctoken).ConfigureAwait(false);

            ApiCache.Invalidate("user_");
            ApiCache.Invalidate("groupkeyholder_" + groupId);
        }

        /// <summary>
        /// Unlinks, one at a time and in list order, each of the current user's tokens whose name
        /// starts with "KeyServerAPI", leaving other tokens in place. The user comes from the cache
        /// with no id, and the id sent with each unlink is that user's UserId, not the userId
        /// argument.
        /// </summary>
        public override async Task UnlinkDevice(string userId, CancellationToken token)
        {
            var user = (await ApiCache.GetUser(cancellationToken: token).ConfigureAwait(false));

            if (user != null)
            {
                foreach (var device in user.TokenInfo)
                {
                    if (device.TokenName.StartsWith("KeyServerAPI"))
                        await _api.UnlinkDevice(device, user.UserId, token).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Decodes each membership's EncryptedKey in place on the holder passed in, so the caller's
        /// object carries decoded keys afterwards. It makes no request of its own.
        /// </summary>
        private async Task SetGroupMemberShips(IKeyServerGroupMemberKeyHolder keyHolder, CancellationToken cancellationToken, bool cacheResource = true, bool setModified = false, bool preferCache = false)
        {
            try
            {
                foreach (var membership in keyHolder.Memberships)
                {
                    membership.EncryptedKey = Utils.DecodeBase64Byte(membership.EncryptedKey);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Fetches the holder's memberships straight from the API, bypassing ApiCache, and decodes
        /// each key in place. setModifed picks DateTime.Now over DateTime.MinValue as the time
        /// argument, and the result is copied into a list of the interface type.
        /// </summary>
        private async Task<List<IKeyServerMembership>> GetGroupMemberships(IKeyServerGroupMemberKeyHolder keyHolder,
            CancellationToken cancellationToken, bool cacheResource = true, bool setModifed = false, bool prefercache = false)
        {
            var memberships = await _api.GetGroupMemberShips(keyHolder.GroupId, null, 100, setModifed?DateTime.Now:DateTime.MinValue, cancellationToken).ConfigureAwait(false);

            foreach (var membership in memberships)
            {
                membership.EncryptedKey = Utils.DecodeBase64Byte(membership.EncryptedKey);
            }

            return memberships.ToList<IKeyServerMembership>();
        }
    }
}
