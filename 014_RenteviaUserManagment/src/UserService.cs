/*
 * Turns key-server records into the client's user, group, organization and membership objects, and
 * sends user and group changes back to the key server. Reads follow one route: an
 * AbstractKeyServer call, then the private CreateUser, CreateGroup and CreateOrganization
 * builders. These builders parse key strings through EncryptionService and recurse through group
 * memberships and organization member lists. Writes such as account creation, password change and
 * membership changes first derive or wrap keys with the same EncryptionService, then send their
 * string or base64 forms to the server. The only state held is the EncryptionService property,
 * which is handed to every model object built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Common.Encrypting;
using Rentevia.Common.Tracing;
using Rentevia.Core;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IUserManagment;
using Rentevia.Resources;
using Rentevia.Resources.Exceptions;

namespace Rentevia.UserManagment
{
    /// <summary>
    /// Apart from EncryptionService it holds no state; the key server is passed in on every call,
    /// so one instance can serve several servers.
    /// </summary>
    public class UserService : IUserService
    {
        public UserService(IEncryptionService encryptionService)
        {
            this.EncryptionService = encryptionService;
        }

        /// <summary>
        /// Settable, so replacing it changes how all later calls here parse, wrap and create keys.
        /// </summary>
        public IEncryptionService EncryptionService { get; set; }

        #region "Groups"

        /// <summary>
        /// Reduces key holders to their Id strings, so both overloads hash the same input; list
        /// order is passed through unchanged.
        /// </summary>
        public string CalculateAdHocGroupHash(List<IKeyHolder> keyHolders)
        {
            return this.CalculateAdHocGroupHash(keyHolders.Select(k => k.Id).ToList());
        }

        public string CalculateAdHocGroupHash(List<string> keyHolderIds)
        {
            return AdHocGroup.CalculateHash(keyHolderIds);
        }

        #endregion

        #region "Keyholders + Users"

        /// <summary>
        /// Picks the builder from the runtime type of the server record. Users go through the async
        /// CreateUser and can therefore raise the expiry exceptions, groups go through CreateGroup,
        /// and any other record is handed to CreateOrganization.
        /// </summary>
        public async Task<IKeyHolder> GetKeyholder(string id, AbstractKeyServer keyServer, CancellationToken ctoken, bool preferCache = false)
        {
            var keyHolder = await keyServer.GetKeyholder(id, ctoken, preferCache);
            var user = keyHolder as IKeyServerUser;
            if (user != null)
            {
                return await this.CreateUser(user);
            }

            var group = keyHolder as IKeyServerGroup;
            if (group != null)
            {
                return this.CreateGroup(group);
            }

            var organization = keyHolder as IKeyServerOrganization;

            return this.CreateOrganization(organization);
        }

        /// <summary>
        /// The record goes through the same CreateUser path as GetUser, so an expired key or
        /// password raises instead of returning a user.
        /// </summary>
        public async Task<IUser> GetKeyholderByEmail(string email, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            var user = await keyServer.GetKeyHolderByEmail(email, ctoken);
            return await this.CreateUser(user);
        }

        /// <summary>
        /// Registers a new account and returns the id the server assigns. The client derives a
        /// password hash, builds or encrypts the key triple with the password, salt and iteration
        /// count, and sends only the encrypted keys, public key, salt and hash.
        /// </summary>
        public async Task<string> CreateUser(string firstname, string lastname, string email, string twoLetterISORegionName,
            SecureString password, AbstractKeyServer keyServer, bool newsletterSignUp, CancellationToken ctoken,
			bool generateKeys = true, string privateKeyPem = null, string encodedAesKey = null)
        {
            // 24 random bytes. The raw bytes feed key encryption, while the base64 form goes to
            // the server, and the server-record CreateUser decodes it back with
            // Convert.FromBase64String.
            var pwSalt = CipherUtils.GetRandomBytes(24);
            var pwSaltUnencoded = Convert.ToBase64String(pwSalt);
            // int.Parse throws FormatException if the configured default is not an integer. The
            // same count is stored on the server next to the salt so the derivation can be
            // repeated later.
            var iterations = int.Parse(Internals.DefaultKdfIterations);
            // Runs on a thread-pool task so the hash computation does not block the caller. The
            // email is a second input, and UpdateUser passes user.Email the same way.
            var keyHash = await Task<string>.Factory.StartNew(() => this.EncryptionService.GetPasswordHash(password, email));

		    IKeyTripple keyTripple;
		    // With generateKeys false, privateKeyPem and encodedAesKey supply existing key
		    // material that is only encrypted; with true both are ignored and fresh keys are
		    // created.
		    if (generateKeys)
		    {
		        keyTripple =
		            await
		                Task<IKeyTripple>.Factory.StartNew(
		                    () => this.EncryptionService.CreateKeys(password, pwSalt, iterations));
		    }
		    else
		    {
		        keyTripple =
		            await
		                Task<IKeyTripple>.Factory.StartNew(
		                    () => this.EncryptionService.EncryptKeyTripple(password, pwSalt, iterations, privateKeyPem,
		                        encodedAesKey));
		    }

            var userId = await keyServer.CreateUser(firstname, lastname, email, twoLetterISORegionName, keyTripple.EncryptedAesKey.Value,
                keyTripple.EncryptedPrivateKey.Value, keyTripple.PublicKey.AsString(),
                pwSaltUnencoded, keyHash, iterations, newsletterSignUp, ctoken);

            return userId;
        }

        /// <summary>
        /// The trace scope covers both the server fetch and CreateUser, so the expiry exceptions
        /// are raised inside it.
        /// </summary>
        public async Task<IUser> GetUser(string id, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope((object)this, "GetUser"))
            {
                var user = await keyServer.GetUser(id, ctoken, false);
                return await this.CreateUser(user);
            }
        }

        /// <summary>
        /// Traced under the same operation name as GetUser, so traces do not tell the two lookups
        /// apart.
        /// </summary>
        public async Task<IUser> GetUserByEmail(string email, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope((object)this, "GetUser"))
            {
                var user = await keyServer.GetUserByEmail(email, ctoken);
                return await this.CreateUser(user);
            }
        }

        /// <summary>
        /// Builds the User on a background task, then checks the expiry flags after the task has
        /// finished. An awaiting caller therefore gets KeyExpiredException or
        /// PasswordExpiredException directly, while callers reading .Result see them wrapped in
        /// AggregateException.
        /// </summary>
        private async Task<IUser> CreateUser(IKeyServerUser user)
        {
            var newUser = await Task<IUser>.Factory.StartNew(() =>
            {
                IRsaPublicKey publicKey = null;

                // A missing or unparsable public key yields a user whose PublicKey is null instead
                // of failing the whole lookup.
                try
                {
                    publicKey = this.EncryptionService.GetRsaPublicKey(user.PublicKeyString);
                }
                catch (Exception) // no access -> create user without public key
                {
                }

                var _user = new User(user.Id, publicKey, user.Firstname, user.Lastname, user.Email, this.EncryptionService);

                _user.Policies = this.CreatePolicies(user.Policies);
                // The organization key is parsed for every record, including those without private
                // key data.
                _user.EncryptedOrganizationKey =
                    this.EncryptionService.GetEncryptedAesKey(user.EncryptedOrganizationKeyString);

                // Private key, AES key and salt must all be present. If any one is null, the
                // flags, organization, account type and memberships keep whatever the User
                // constructor gave them, and the expiry checks below see those values.
                if (user.EncryptedPrivateKeyString != null
                    && user.EncryptedAesKeyString != null
                    && user.SaltString != null)
                {
                    _user.EncryptedPrivateKey =
                        this.EncryptionService.GetRsaPrivateKey(user.EncryptedPrivateKeyString);
                    _user.EncryptedAesKey = this.EncryptionService.GetEncryptedAesKey(user.EncryptedAesKeyString);
                    _user.KdfIterations = user.KdfIterations;
                    // A malformed base64 salt throws FormatException here and fails the whole
                    // build.
                    _user.Salt = Convert.FromBase64String(user.SaltString);
                    _user.KeyExpired = user.KeyExpired;
                    _user.PasswordExpired = user.PasswordExpired;
                    _user.Verified = user.Verified;

                    try
                    {
                        // Any failure while building the organization leaves ParentOrganization
                        // unset rather than failing the user.
                        _user.ParentOrganization = this.CreateOrganization(user.Organization);
                    }
                    catch (Exception)
                    {
                    }

                    _user.AccountType = this.ParseAccountType(user.AccountType);

                    // Must come after the ParentOrganization assignment, because
                    // AddGroupMemberships reuses that object for groups whose organization has the
                    // same Id.
                    this.AddGroupMemberships(_user, user);
                }

                return _user;
            });

            // KeyExpired is checked first, so a user with both flags set raises only
            // KeyExpiredException; the built user travels inside the exception.
            if (newUser.KeyExpired)
                throw new KeyExpiredException(newUser.PasswordLengthMin, newUser.Id, newUser.ForceMasterKey, newUser);

            if (newUser.PasswordExpired)
                throw new PasswordExpiredException(newUser.PasswordLengthMin, newUser);

            return newUser;
        }

        /// <summary>
        /// Refreshes a user that is already loaded. Names, flags, policies and memberships come
        /// from the server reply, while public key, encrypted keys, salt and iterations are taken
        /// over from the existing object.
        /// </summary>
        public async Task<IUser> GetModifiedUser(AbstractKeyServer keyServer, IUser user, CancellationToken cancellationToken)
        {
            var modifiedUser = await keyServer.GetModifiedUser(user.Id, cancellationToken);
            // This overload copies KeyExpired and PasswordExpired without checking them, so no
            // expiry exception is raised on refresh.
            return this.CreateUser(user, modifiedUser);
        }

        private User CreateUser(IUser user, IKeyServerUser keyServerUser)
        {
            var _user = new User(user.Id, user.PublicKey, keyServerUser.Firstname, keyServerUser.Lastname,
                keyServerUser.Email, this.EncryptionService);
            _user.Policies = this.CreatePolicies(keyServerUser.Policies);
            _user.EncryptedPrivateKey = user.EncryptedPrivateKey;
            _user.EncryptedAesKey = user.EncryptedAesKey;
            _user.KdfIterations = user.KdfIterations;
            _user.Salt = user.Salt;
            // Unlike the server-record path, a null organization is skipped here, and a failure
            // inside CreateOrganization propagates to the caller.
            if (keyServerUser.Organization != null)
                _user.ParentOrganization = this.CreateOrganization(keyServerUser.Organization);
            _user.EncryptedOrganizationKey =
                this.EncryptionService.GetEncryptedAesKey(keyServerUser.EncryptedOrganizationKeyString);
            _user.KeyExpired = keyServerUser.KeyExpired;
            _user.PasswordExpired = keyServerUser.PasswordExpired;
            _user.Verified = keyServerUser.Verified;
            _user.AccountType = this.ParseAccountType(keyServerUser.AccountType);

            // Passing the old user lets unchanged memberships be taken over from it. The old
            // EncryptedPrivateKey becomes the key that unlocks each group at the top level.
            this.AddPrivateKey(keyServerUser, user, _user, user.EncryptedPrivateKey);

            return _user;
        }

        /// <summary>
        /// Matches the server string against the constants with ordinary case-sensitive string
        /// equality; a value that matches none of them gives AccountType.Unknown.
        /// </summary>
        private AccountType ParseAccountType(string type)
        {
            switch (type)
            {
                case Internals.AccountTypeFree:
                    return AccountType.Free;
                case Internals.AccountTypePrivate:
                    return AccountType.Private;
                case Internals.AccountTypePro:
                    return AccountType.Pro;
                case Internals.AccountTypeBusiness:
                    return AccountType.Business;
                case Internals.AccountTypeTeam:
                    return AccountType.Team;
                case Internals.AccountTypeEducation:
                    return AccountType.Education;
                case Internals.AccountTypeEducationTeam:
                    return AccountType.EducationTeam;
                case Internals.AccountTypeEducationStudent:
                    return AccountType.EducationStudent;
                default:
                    return AccountType.Unknown;
            }
        }

        /// <summary>
        /// Changes only the local object: nothing is sent to the key server, and the method
        /// finishes without awaiting anything.
        /// </summary>
        public async Task UpdatePoliciesAndAccountType(IUser user, List<IKeyServerPolicy> polices, string accountType)
        {
            user.Policies = this.CreatePolicies(polices);
            user.AccountType = this.ParseAccountType(accountType);
        }

        /// <summary>
        /// Sends the new password hash together with the user's current encrypted keys, public key,
        /// salt and iteration count. Whatever EncryptedAesKey and EncryptedPrivateKey hold at call
        /// time is what the server stores next to the new hash.
        /// </summary>
        public async Task UpdateUser(IUser user, SecureString newPassword, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            var passwordHash = this.EncryptionService.GetPasswordHash(newPassword, user.Email);
            // The organization key is optional and null is sent when the user has none; the other
            // keys are dereferenced directly and must be set.
            var encryptedOrganizationKey = user.EncryptedOrganizationKey == null
                                               ? null
                                               : user.EncryptedOrganizationKey.Value;
            await
                keyServer.UpdateUser(user.Id, user.Firstname, user.Lastname, user.Email,
                                                   user.EncryptedAesKey.Value, user.EncryptedPrivateKey.Value,
                                                   user.PublicKey.AsString(),
                                                   Convert.ToBase64String(user.Salt), passwordHash,
                                                   encryptedOrganizationKey, user.KdfIterations, ctoken);
        }

        /// <summary>
        /// The string argument selects this overload; only the culture is sent, keyed by the user
        /// Id.
        /// </summary>
        public async Task UpdateUser(IUser user, string newCulture, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            await keyServer.UpdateUserChangeLangauge(user.Id, newCulture, ctoken);
        }

        #endregion

        #region "Organizations"

        /// <summary>
        /// ParentOrganization must be set, since its Id is read first. The full record is then
        /// built on a background task.
        /// </summary>
        public async Task<IOrganization> GetOrganization(IUser user, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            IKeyServerOrganization parentOrganization;
            var complexOrganization = await keyServer.GetOrganization(user.ParentOrganization.Id, ctoken);
            parentOrganization = complexOrganization;
            
            return await Task.Factory.StartNew(() => this.CreateOrganization(parentOrganization));
        }

        /// <summary>
        /// Builds an Organization and degrades instead of failing. Members whose build throws are
        /// left out, and an unreadable public key gives a null key with no private keys. An
        /// unreadable private or AES key drops both of those keys.
        /// </summary>
        private IOrganization CreateOrganization(IKeyServerOrganization organization)
        {
            var users = new List<IUser>();
            if (organization.Users != null
                && organization.Users.Any())
            {
                foreach (var user in organization.Users)
                    try
                    {
                        // Blocks on the async CreateUser, so expiry exceptions arrive wrapped in
                        // AggregateException. Expired members, like any other member whose build
                        // fails, are skipped without a trace.
                        users.Add(this.CreateUser(user).Result);
                    }
                    catch (AggregateException) // KeyExpiredException and PasswordExpiredException
                    {
                    }
                    catch (KeyExpiredException)
                    {
                    }
                    catch (PasswordExpiredException)
                    {
                    }
                    catch (Exception)
                    {
                    }
            }

            byte[] salt = null;
            // Salt is optional. A malformed base64 string throws here, outside the try blocks
            // below, and fails the whole build.
            if (organization.Salt != null)
            {
                salt = Convert.FromBase64String(organization.Salt);
            }

            try
            {
                // If this parse throws, the outer catch builds the organization with a null public
                // key and no private keys.
                var publicKey = this.EncryptionService.GetRsaPublicKey(organization.PublicKeyString);

                try
                {
                    IEncryptedRsaPrivateKey encryptedPrivateKey = null;
                    if (organization.EncryptedPrivateKeyString != null)
                        encryptedPrivateKey = this.EncryptionService.GetRsaPrivateKey(organization.EncryptedPrivateKeyString);

                    IEncryptedAesKey encryptedKey = null;
                    if (organization.EncryptedAesKeyString != null)
                        encryptedKey = this.EncryptionService.GetEncryptedAesKey(organization.EncryptedAesKeyString);

                    return new Organization(organization.Id, organization.Name, publicKey, this.EncryptionService)
                               {
                                   Users = users,
                                   Salt = salt,
                                   KdfIterations = organization.KdfIterations,
                                   EncryptedPrivateKey = encryptedPrivateKey,
                                   EncryptedAesKey = encryptedKey
                               };
                }
                catch (Exception)
                {
                    // Reached when either private-key or AES-key parsing throws. Both keys are
                    // left out even if one of them parsed, because this initializer sets neither.
                    return new Organization(organization.Id, organization.Name, publicKey, this.EncryptionService)
                               {
                                   Users = users,
                                   Salt = salt,
                                   KdfIterations = organization.KdfIterations
                               };
                }
            }
            catch (Exception)
            {
                return new Organization(organization.Id, organization.Name, null, this.EncryptionService)
                           {
                               Users = users,
                               Salt = salt,
                               KdfIterations = organization.KdfIterations
                           };
            }
        }



        #endregion

        #region "Groups"

        /// <summary>
        /// Rejects the request before any keys are generated when a member that is a user has
        /// JoinGroupsForbidden; members that are groups are not checked.
        /// </summary>
        public async Task<IGroupMembership> CreateRegularGroup(IUser user, List<IKeyHolder> members, string name, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            if (members.Any(m => m is IUser && ((IUser)m).JoinGroupsForbidden))
                throw new GroupJoinException();

            return await Task<IGroupMembership>.Factory.StartNew(() => this.CreateGroup(user, members, false, name, keyServer, ctoken));
        }

        /// <summary>
        /// Ad-hoc groups skip the JoinGroupsForbidden check that CreateRegularGroup applies.
        /// </summary>
        public async Task<IGroupMembership> CreateAdHocGroup(IUser user, List<IKeyHolder> members, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            return await Task<IGroupMembership>.Factory.StartNew(() => this.CreateGroup(user, members, true, null, keyServer, ctoken));
        }

        /// <summary>
        /// Creates one fresh AES key and derives the group key set from it. The AES key is then
        /// wrapped for every member's public key, the group is registered on the server, and the
        /// creator's membership is attached to the local user and returned.
        /// </summary>
        private IGroupMembership CreateGroup(IUser user, List<IKeyHolder> membersInclOwnUser, bool isAdHoc, string name, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            if (membersInclOwnUser == null)
                throw new ArgumentNullException("selectedUsers");

            if (!membersInclOwnUser.Any())
                throw new ArgumentOutOfRangeException("selectedUsers");

            // The creator must be in the list, because their membership is picked from the results
            // with Single below.
            if (!membersInclOwnUser.Select(s => s.Id).Contains(user.Id))
                throw new ArgumentException("selectedUsers", "selectedUsers");

            // streamKey serves three roles: it is the membership key wrapped for every member, the
            // input to the group's key set, and the stream key of the new group object.
            var streamKey = this.EncryptionService.CreateAesKey();
            var @group = this.EncryptionService.CreateKeys(streamKey);

			// In a regular group only the creator is Owner; for ad-hoc groups the callback is
			// always false. Example: members A and B with creator A give A Owner and B Normal in a
			// regular group, but both Normal in an ad-hoc one.
			var membershiships = this.CreateMemberships(membersInclOwnUser, streamKey, s => !isAdHoc && s == user.Id);
		    // CreateMemberships makes one entry per list item, so Single throws if the creator's
		    // Id appears more than once.
		    var ownGroupMembership = membershiships.Single(m => m.Id == user.Id);

            IGroup newGroup;

            if (isAdHoc)
            {
                // The hash of the member list is sent where a regular group sends its name.
                var hash = this.CalculateAdHocGroupHash(membersInclOwnUser.ToList());
                // .Result waits on this worker thread for the server's reply, so a server failure
                // surfaces from the returned Task as AggregateException.
                var groupId = keyServer.CreateGroup(hash, true, membershiships, @group.PublicKey.AsString(), @group.EncryptedPrivateKey.Value, @group.EncryptedAesKey.Value, ctoken).Result;
                newGroup = new AdHocGroup(groupId, hash, @group.PublicKey, @group.EncryptedPrivateKey, @group.EncryptedAesKey, streamKey, this.EncryptionService);
            }
            else
            {
                var groupId = keyServer.CreateGroup(name, false, membershiships, @group.PublicKey.AsString(), @group.EncryptedPrivateKey.Value, @group.EncryptedAesKey.Value, ctoken).Result;

                newGroup = new RegularGroup(groupId, name, @group.PublicKey, @group.EncryptedPrivateKey, @group.EncryptedAesKey, streamKey, this.EncryptionService);
            }
            // The creator's membership was built before the server call and has no group id yet.
            // IsOwnedByCurrentKeyHolder matches the Owner type assigned above.
            ownGroupMembership.GroupId = newGroup.Id;
            ownGroupMembership.Group = newGroup;
            ownGroupMembership.Group.IsOwnedByCurrentKeyHolder = !isAdHoc;
            // Only the creator's membership is added locally; the other members' memberships exist
            // only on the server.
            user.GroupMemberships.Add(ownGroupMembership);
            return ownGroupMembership;
        }

        /// <summary>
        /// Id and KeyHolderId both get the member's Id at this stage, and CreateGroup relies on Id
        /// to find the creator's entry.
        /// </summary>
        private IList<IGroupMembership> CreateMemberships(IEnumerable<IKeyHolder> members, IAesKey membershipKey, Func<string, bool> isOwnerCallback)
        {
            var groupMemberships = new List<IGroupMembership>();
            foreach (var member in members)
            {
                var groupMembership = new GroupMembership();
                groupMembership.Id = member.Id;
                // Every member receives the same AES key, wrapped for that member's own public
                // key.
                groupMembership.EncryptedMembershipKey = this.EncryptionService.CreateEncryptedAesKey(member.PublicKey, membershipKey);
                groupMembership.Type = isOwnerCallback(member.Id)
                    ? Internals.GroupMembershipTypeOwner
                    : Internals.GroupMembershipTypeNormal;
                groupMembership.KeyHolderId = member.Id;

                groupMemberships.Add(groupMembership);
            }

            return groupMemberships;
        }

        /// <summary>
        /// Wraps the group's existing MembershipKey for each new member and registers one
        /// membership per member in list order, awaiting each server call before the next. Members
        /// processed before a failure stay added, both on the server and in group.GroupMembers.
        /// </summary>
        public async Task<IList<IGroupMembership>> AddMembersToGroup(IGroup @group, List<IGroupMemberKeyHolder> membersToAdd, AbstractKeyServer keyServer, CancellationToken ctoken, bool asOwner = false)
        {
            // Only regular groups enforce JoinGroupsForbidden; ad-hoc groups accept any member.
            if (@group is IRegularGroup
                && membersToAdd.Any(m => m.JoinGroupsForbidden))
                throw new GroupJoinException();

            var groupMemberships = new List<IGroupMembership>();

            foreach (var member in membersToAdd)
            {
                var membershipKey = this.EncryptionService.CreateEncryptedAesKey(member.PublicKey, @group.MembershipKey);
                var httpResult = string.Empty;
                // asOwner applies only to users; a member that is a group always goes through the
                // plain group-membership call.
                if (member is IUser
                    && asOwner)
                {
                    httpResult = await keyServer.CreateGroupMemberShipForUserAsOwner(@group.Id, member.Id,
                                                                                                      membershipKey.Value,
                                                                                                      ctoken);
                }
                else if (member is IUser)
                {
                    httpResult = await keyServer.CreateGroupMemberShipForUser(@group.Id, member.Id,
                                                                              membershipKey.Value, ctoken);
                }
                else if (member is IGroup)
                {
                    httpResult = await keyServer.CreateGroupMemberShipForGroup(@group.Id, member.Id, membershipKey.Value,
                                                                               ctoken);
                }
                // The server's response string becomes the membership Id, and
                // RemoveMembersFromGroup later sends that Id to DeleteGroupMembership.
                var newMembership = new GroupMembership
                                        {
                                            Id = httpResult,
                                            EncryptedMembershipKey = membershipKey,
                                            Group = @group,
                                            GroupId = @group.Id,
                                            KeyHolderId = member.Id
                                        };

                @group.GroupMembers.Add(newMembership);
                groupMemberships.Add(newMembership);
            }

            return groupMemberships;
        }

        /// <summary>
        /// Each member must already have an entry in group.GroupMembers. Otherwise First throws
        /// InvalidOperationException, after the earlier members have already been removed.
        /// </summary>
        public async Task RemoveMembersFromGroup(IGroup @group, List<IGroupMemberKeyHolder> membersToRemove, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            foreach (var member in membersToRemove)
            {
                var membership = @group.GroupMembers.First(m => m.KeyHolderId == member.Id);
                await keyServer.DeleteGroupMembership(membership.Id, ctoken);
                // Local removal happens only after the server delete succeeds, so a failed delete
                // leaves that member's local state as it was.
                @group.GroupMembers.RemoveAll(m => m.KeyHolderId == member.Id);
                // The member's own list is matched by membership Id, not by group Id.
                if (member.GroupMemberships != null)
                    member.GroupMemberships.RemoveAll(m => m.Id == membership.Id);
            }
        }
        #endregion

        /// <summary>
        /// Returns bare membership records with Group left unset; only ids, type and the parsed
        /// wrapped membership key are filled in.
        /// </summary>
        public async Task<List<IGroupMembership>> GetGroupMembers(IRegularGroup group, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope((object)this, "GetGroupMembers"))
            {
                var groupMembership = await keyServer.GetGroupMembers(group.Id, ctoken);

                TraceConfig.Default.TraceVerbose("Received {0} memberships for group {1}", groupMembership.Count, group.Id);

                var memberships = new List<IGroupMembership>();
				foreach (var membership in groupMembership)
				{
					var encryptedAesKey = this.EncryptionService.GetEncryptedAesKey(membership.EncryptedMembershipKey);
					var newMembership = new GroupMembership
					{
						Id = membership.Id,
						KeyHolderId = membership.KeyholderId,
						GroupId = membership.GroupId,
						EncryptedMembershipKey = encryptedAesKey,
						Type = membership.Type
					};
					memberships.Add(newMembership);
				    TraceConfig.Default.TraceVerbose("Adding membership to group {0}: {1} ({2})", newMembership.Id, newMembership.KeyHolderId, newMembership.GroupId);
				}

                return memberships;
            }
        }

        /// <summary>
        /// Changes only the server; the Type of the passed membership object is not updated.
        /// </summary>
        public async Task SetGroupMembershipOwner(IGroupMembership groupMembership, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            await keyServer.SetGroupMembershipType(groupMembership.Id, Internals.GroupMembershipTypeOwner, ctoken);
        }

        /// <summary>
        /// Server-side only, like SetGroupMembershipOwner; the local Type stays unchanged.
        /// </summary>
        public async Task UnsetGroupMembershipOwner(IGroupMembership groupMembership, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            await keyServer.SetGroupMembershipType(groupMembership.Id, Internals.GroupMembershipTypeNormal, ctoken);
        }

        /// <summary>
        /// Server-side only; local membership lists that point to this group are left as they are.
        /// </summary>
        public async Task DeleteGroup(IRegularGroup regularGroup, AbstractKeyServer keyServer, CancellationToken cancellationToken)
        {
            await keyServer.DeleteGroup(regularGroup.Id, cancellationToken);
        }

        /// <summary>
        /// The update call takes the group's keys too, so the current keys are sent again unchanged
        /// along with the new name. The local group object keeps its old name.
        /// </summary>
        public async Task RenameGroup(IRegularGroup group, string groupName, AbstractKeyServer keyServer, CancellationToken cancellationToken)
        {
            await keyServer.UpdateGroup(group.Id, groupName, group.EncryptedAesKey.Value, group.EncryptedPrivateKey.Value, group.PublicKey.AsString(), cancellationToken);
        }

        /// <summary>
        /// The cache is cleared before the unlink request, so it is cleared even when that request
        /// fails.
        /// </summary>
        public async Task UnlinkDevice(string id, AbstractKeyServer keyServer, CancellationToken ctoken)
        {
            keyServer.InvalidateCache();

            await keyServer.UnlinkDevice(id, ctoken);
        }

        /// <summary>
        /// Builds a RegularGroup or AdHocGroup from a server record without a stream key. A bad
        /// public key throws out of this method. If the private key fails to parse, both private
        /// keys stay null; if only the AES key fails, the private key is kept.
        /// </summary>
        private IGroup CreateGroup(IKeyServerGroup group)
        {
            var groupPublicKey = this.EncryptionService.GetRsaPublicKey(group.PublicKeyString);

            IEncryptedRsaPrivateKey groupPrivateKey = null;
            IEncryptedAesKey groupKey = null;

            try
            {
                groupPrivateKey = this.EncryptionService.GetRsaPrivateKey(group.EncryptedPrivateKeyString);
                groupKey = this.EncryptionService.GetEncryptedAesKey(group.EncryptedAesKeyString);
            }
            catch (Exception)
            {
            }

            // Any other type throws after the keys were parsed; the membership loops that call
            // this method catch the exception and trace it.
            if (group.Type != Internals.GroupTypeAdHoc && group.Type != Internals.GroupTypeGroup)
                throw new Exception("unknown group type");

            IGroup newGroup;
            if (group.Type == Internals.GroupTypeGroup)
            {
                newGroup = new RegularGroup(group.Id, group.Name, groupPublicKey, groupPrivateKey, groupKey, null, this.EncryptionService);
            }
            else
            {
                newGroup = new AdHocGroup(group.Id, group.Hash, groupPublicKey, groupPrivateKey, groupKey, null, this.EncryptionService);
            }
            newGroup.IsOwnedByCurrentKeyHolder = group.IsOwnedByCurrentKeyHolder;
            if (group.Organization != null)
                newGroup.ParentOrganization = this.CreateOrganization(group.Organization);

            return newGroup;
        }

        /// <summary>
        /// A null policy list gives an empty list, so Policies is never null after either
        /// CreateUser path or UpdatePoliciesAndAccountType.
        /// </summary>
        private List<IPolicy> CreatePolicies(IEnumerable<IKeyServerPolicy> policies)
        {
            var _policies = new List<IPolicy>();

            if (policies != null)
            {
                foreach (var policy in policies)
                {
                    _policies.Add(new Policy(policy.Key, policy.Value));
                }
            }

            return _policies;
        }

        /// <summary>
        /// Rebuilds a key holder's membership tree. For each membership it builds the group,
        /// unlocks it with privateGroupKey and the membership's wrapped key, then recurses into
        /// that group with the group's own EncryptedPrivateKey. With userKeyHolder set, memberships
        /// whose group is not Modfied are taken from the old object and only modified ones are
        /// rebuilt.
        /// </summary>
        private void AddPrivateKey(IKeyServerGroupMemberKeyHolder responseKeyHolder, IGroupMemberKeyHolder userKeyHolder, IGroupMemberKeyHolder userKeyHolderWithPrivateKey, IEncryptedRsaPrivateKey privateGroupKey)
        {
            userKeyHolderWithPrivateKey.GroupMemberships = new List<IGroupMembership>();
            var membershipsToProcess = responseKeyHolder.GroupMembership;
            if (userKeyHolder != null)
            {
                var unmodifiedMemberships =
                    responseKeyHolder.GroupMembership.Where(m => m.Group.Modfied == false).ToList();
                foreach (var unmodifiedMembership in unmodifiedMemberships)
                {
                    // Old memberships are matched by membership Id.
                    var membershipInOriginal = userKeyHolder.GroupMemberships.SingleOrDefault(m => m.Id == unmodifiedMembership.Id);
                    userKeyHolderWithPrivateKey.GroupMemberships.Add(membershipInOriginal);
                }

                membershipsToProcess = responseKeyHolder.GroupMembership.Where(m => m.Group.Modfied == true).ToList();
            }

            foreach (var membership in membershipsToProcess)
            {
                try
                {
                    var newMembership = new GroupMembership();
                    newMembership.KeyHolderId = membership.KeyholderId;
                    newMembership.Id = membership.Id;
                    newMembership.GroupId = membership.GroupId;
                    newMembership.Group = this.CreateGroup(membership.Group);
                    newMembership.Type = membership.Type;

                    if (membership.EncryptedMembershipKey != null)
                        newMembership.EncryptedMembershipKey = this.EncryptionService.GetEncryptedAesKey(membership.EncryptedMembershipKey);

                    // A group in the holder's own organization, matched by Id, shares the holder's
                    // organization object; any other organization is built anew.
                    if (membership.Group.Organization != null
                        && userKeyHolderWithPrivateKey.ParentOrganization != null
                        && userKeyHolderWithPrivateKey.ParentOrganization.Id == (membership.Group.Organization.Id))
                    {
                        ((IOrganizationMemberKeyHolder)newMembership.Group).ParentOrganization =
                            ((IOrganizationMemberKeyHolder)userKeyHolderWithPrivateKey).ParentOrganization;
                    }
                    else if (membership.Group.Organization != null)
                    {
                        ((IOrganizationMemberKeyHolder)newMembership.Group).ParentOrganization =
                            this.CreateOrganization(membership.Group.Organization);
                    }

                    // privateGroupKey comes from the level above; at the top it is the user's
                    // EncryptedPrivateKey passed in by GetModifiedUser.
                    newMembership.Group.UnlockPrivateKey(privateGroupKey, newMembership.EncryptedMembershipKey);

                    if (userKeyHolder != null)
                    {
                        var oldMembership = userKeyHolder.GroupMemberships.SingleOrDefault(m => m.Id == membership.Id);
                        if (oldMembership != null)
                            this.AddPrivateKey(membership.Group, oldMembership.Group, newMembership.Group,
                                               newMembership.Group.EncryptedPrivateKey);
                    }

                    // Recurses with no old object, so this group's nested memberships are built
                    // from the server record and unlocked with the group's own private key.
                    this.AddPrivateKey(membership.Group, null, newMembership.Group, newMembership.Group.EncryptedPrivateKey);

                    userKeyHolderWithPrivateKey.GroupMemberships.Add(newMembership);
                }
                catch (Exception e)
                {
                    // A failing membership is traced and left out, and the loop goes on with the
                    // remaining memberships.
                    TraceConfig.Default.TraceException("Exception while adding private key for membershipId=" + membership.Id, e);
                }
            }
        }

        /// <summary>
        /// Recursively copies a server record's memberships onto an already built key holder,
        /// building each group and then that group's own memberships; no private keys are unlocked
        /// on this path.
        /// </summary>
        private void AddGroupMemberships(IGroupMemberKeyHolder _user, IKeyServerGroupMemberKeyHolder user)
        {
            _user.GroupMemberships = new List<IGroupMembership>();

            // HasGroupMemberships must also be true; otherwise the holder keeps an empty list even
            // when records are present.
            if (user.GroupMembership != null && user.GroupMembership.Any() && user.HasGroupMemberships)
            {
                foreach (var groupMembership in user.GroupMembership)
                {
                    try
                    {
                        var membership = new GroupMembership();
                        membership.KeyHolderId = groupMembership.KeyholderId;
                        membership.Id = groupMembership.Id;
                        membership.GroupId = groupMembership.GroupId;
                        membership.Group = this.CreateGroup(groupMembership.Group);
                        membership.Type = groupMembership.Type;

                        // Runs before the organization assignment below, so nested groups compare
                        // against the ParentOrganization that CreateGroup set, not the object
                        // assigned afterwards.
                        this.AddGroupMemberships(membership.Group, groupMembership.Group);

                        if (groupMembership.EncryptedMembershipKey != null)
                            membership.EncryptedMembershipKey =
                                this.EncryptionService.GetEncryptedAesKey(groupMembership.EncryptedMembershipKey);

                        // Groups in the holder's own organization, matched by Id, share that
                        // organization object. Each group of another organization gets its own
                        // freshly built copy.
                        if (groupMembership.Group.Organization != null
                            && _user.ParentOrganization != null
                            && _user.ParentOrganization.Id == (groupMembership.Group.Organization.Id))
                        {
                            ((IOrganizationMemberKeyHolder)membership.Group).ParentOrganization =
                                _user.ParentOrganization;
                        }
                        else if (groupMembership.Group.Organization != null)
                        {
                            ((IOrganizationMemberKeyHolder)membership.Group).ParentOrganization =
                                this.CreateOrganization(groupMembership.Group.Organization);
                        }
                        _user.GroupMemberships.Add(membership);
                    }
                    catch (Exception e)
                    {
                        // Failures are traced per membership, and that membership is skipped while
                        // the others are still added.
                        TraceConfig.Default.TraceException ("Exception while adding group membership for membershipId=" + groupMembership.Id, e);
                    }

                }
            }
        }
    }
}
