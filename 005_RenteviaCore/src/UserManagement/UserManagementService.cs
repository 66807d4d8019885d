/*
 * Keeps the signed-in user loaded from the key server and runs user-level operations on it:
 * passphrase change, key holder and group membership lookup, ad-hoc and regular group creation,
 * admin mode and migrations. Create builds the instance and loads the full user, so CurrentUser is
 * set before any other method runs. Lookups check the in-memory user first and fall back to the
 * key server, wrapping server objects in domain types that share one encryption service. Group
 * creation derives an ad-hoc id from the member ids, generates the group key locally, registers
 * the group on the server and then unlocks the returned group with that local key.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SecCloudModels.UserManagementService;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Rentevia.Core.KeyServer;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Migrations;
using Rentevia.Core.Encryption;

namespace Rentevia.Core.UserManagement
{
    public class UserManagementService : IUserManagementService
    {
        #region Fields
		
        /// <summary>
        /// Passed to every domain object built here (users, groups, memberships, organizations), so
        /// they all use the same crypto implementation.
        /// </summary>
        private readonly IEncryptionService EncryptionService;
        private IUser _CurrentUser;
        private IKeyServer _KeyServer;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Private, so instances come only from Create, which also loads the user before handing
        /// the service out.
        /// </summary>
        private UserManagementService(IKeyServer keyServer, IEncryptionService encryptionService)
        {
            KeyServer = keyServer;
            EncryptionService = encryptionService;
        }

        #endregion Construction

        #region IUserManagementService Members
		
        /// <summary>
        /// Publicly settable, but RefreshUser never reassigns it; refreshed data goes through Merge
        /// on the existing object.
        /// </summary>
        public IUser CurrentUser
        {
            get
            {
                return _CurrentUser;
            }
            set
            {
                _CurrentUser = value;
            }
        }
		
        public IKeyServer KeyServer
        {
            get
            {
                return _KeyServer;
            }
            private set
            {
                _KeyServer = value;
            }
        }
		
        #endregion IUserManagementService Members

        #region public API

        public static IUserManagementService Create(IKeyServer keyServer, IEncryptionService encryptionService, CancellationToken cancellationToken)
        {
            Log.Core.Info("Creating user management service");
            var userManagementService = new UserManagementService(keyServer, encryptionService);
            // A cancellation that arrives after the server call throws before any user is built,
            // so Create returns nothing half-initialised.
            var user = userManagementService.RefreshFullUser(cancellationToken);
            userManagementService.CurrentUser = user; // silently update the current user
            return userManagementService;
        }

        /// <summary>
        /// Builds the domain user from the server record and checks it with AssertCompleteness
        /// against that same record before returning; cancellation is checked between the fetch and
        /// the build.
        /// </summary>
        private User RefreshFullUser(CancellationToken cancellationToken)
        {
            var serverKeyUser = KeyServer.GetUser(true, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            var user = new User(serverKeyUser, EncryptionService);
            user.AssertCompleteness(serverKeyUser);
            return user;
        }

        /// <summary>
        /// Returns true only when the server sent a changed user and it was merged into
        /// CurrentUser; a null reply means no change. Refresh-token, server-unavailable and
        /// maintenance errors reach the caller, while other key-server, crypto and cancellation
        /// errors are swallowed and give false.
        /// </summary>
        public bool RefreshUser()
        {
            try
            {
                var refreshedUser = KeyServer.RefreshUser(CancellationToken.None);
                if (refreshedUser == null)
                {
                    Log.RefreshUser.Info("user did not change");
                    return false;
                }

                var domainUser = new User(refreshedUser, EncryptionService);
                domainUser.AssertCompleteness(refreshedUser);
                CurrentUser.Merge(domainUser, CancellationToken.None);
                return true;
            }
            catch (InvalidRefreshTokenException)
            {
                // Catch blocks are tested in order, so these three are rethrown before the broader
                // key-server and crypto handlers below can swallow them.
                throw;
            }
            catch (ServerNotAvailableException)
            {
                throw;
            }
            catch (MaintenanceException)
            {
                throw;
            }
            catch (KeyServerException)
            {
                // ignored
            }
            catch (Fenvivia.Common.Cryptography.SecCryptoException)
            {
                // ignored
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            return false;
        }

        public void ChangeUserPassphrase(string newPassphrase, CancellationToken cancellationToken)
        {
            Log.Core.Info("ChangeUserPassphrase");

            // Snapshots of the encrypted keys taken before ChangePassphrase, so the catch block
            // can restore them if any later step fails, including the server update.
            var oldPrivateKey = CurrentUser.EncryptedPrivateKey;
            var oldOrganizationKey = CurrentUser.EncryptedOrganizationKey;
            var oldWrappingKey = CurrentUser.EncryptedWrappingKey;

            try
            {
                Log.Core.Info("change passphrase for user");
                // Re-encrypts the user's keys under the new passphrase locally; nothing reaches
                // the server until UpdateUser.
                CurrentUser.ChangePassphrase(newPassphrase, cancellationToken);

				// The hash depends on both the new passphrase and the user's email.
				var passwordHash = EncryptionService.GetPasswordHash(newPassphrase, CurrentUser.Email);
                var serverUser = KeyServerObject.Create()
                                                .Add(SecCloudModelsUserJson.passwordHash, passwordHash)
                                                .Add(SecCloudModelsUserJson.privateKey, CurrentUser.EncryptedPrivateKey.Value);

                // Organization and wrapping keys are optional; only the ones the user has are
                // sent.
                if (CurrentUser.EncryptedOrganizationKey != null)
                {
                    serverUser.Add(SecCloudModelsUserJson.encryptedOrganizationKey, CurrentUser.EncryptedOrganizationKey.Value);
                }

                if (CurrentUser.EncryptedWrappingKey != null)
                {
                    serverUser.Add(SecCloudModelsUserJson.wrappingKey, CurrentUser.EncryptedWrappingKey.Value);
                }

                Log.Core.Info("sending prepared keys to server...");
                KeyServer.UpdateUser(CurrentUser.Id, serverUser, cancellationToken);

                // Cleared only after the server accepted the update; any earlier failure leaves
                // the flag as it was.
                CurrentUser.PasswordExpired = false;
            }
            catch (Exception ex)
            {
                // revert changes
                CurrentUser.EncryptedPrivateKey = oldPrivateKey;
                CurrentUser.EncryptedOrganizationKey = oldOrganizationKey;
                CurrentUser.EncryptedWrappingKey = oldWrappingKey;

                // Crypto, key-server and cancellation errors are rethrown unchanged; any other
                // exception is replaced by a plain InvalidOperationException without the original
                // as inner exception.
                if (ex is SecCryptoException)
                {
                    throw;
                }

                if (ex is KeyServerException)
                {
                    throw;
                }

                if (ex is OperationCanceledException)
                {
                    throw;
                }

                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns a locally known key holder when found; otherwise the server result becomes a
        /// User, or a RegularGroup or AdHocGroup depending on IsRegular. Server results are not
        /// added to CurrentUser here.
        /// </summary>
        public IKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken)
        {
            Log.Core.Info("GetKeyHolder for:", idOrEmail);

            var keyHolder = CurrentUser.FindKeyHolder(idOrEmail);
            if (keyHolder != null) return keyHolder;

            var serverKeyHolder = KeyServer.GetKeyHolder(idOrEmail, cancellationToken);

            if (serverKeyHolder is KeyServerUser)
            {
                return new User((KeyServerUser)serverKeyHolder, EncryptionService);
            }
            else
            {
                return ((KeyServerGroup)serverKeyHolder).IsRegular ? (IKeyHolder)new RegularGroup((KeyServerGroup)serverKeyHolder, EncryptionService) : new AdHocGroup((KeyServerGroup)serverKeyHolder, EncryptionService);
            }
        }

        /// <summary>
        /// Rejects input that contains an ad-hoc group. The id is a hash of the sorted member ids,
        /// so the same holders in any order map to the same group, which is reused if CurrentUser
        /// already has it; otherwise a new ad-hoc group is created.
        /// </summary>
        public IGroup CreateAdhocGroupForKeyHoldersIfRequired(List<IKeyHolder> keyHolders, CancellationToken cancellationToken)
        {
            var existingAdhocGroup = keyHolders.FirstOrDefault(keyHolder => keyHolder is AdHocGroup) as AdHocGroup;
            if (existingAdhocGroup != null)
            {
                throw new InvalidOperationException(string.Format("ERROR: you are trying to added a group {0} to another group, that's forbidden", existingAdhocGroup.Id));
            }

            if (Log.Enabled)
            {
                var keyHolderEmails = keyHolders.Select(kh => kh.Id).ToList();
                Log.Core.Info("create ad-hoc group for KeyHolders: ", string.Join(", ", keyHolderEmails));
            }

            var adhocId = CalculateAdHocGroupId(keyHolders);
            Log.Core.Info("created and ad-hoc group id based on supplied keyholders: ", adhocId);

            var existingGroup = CurrentUser.FindAdHocGroup(adhocId);
            Log.Core.Info("user already has an ad-hoc group with the desired ID: ", existingGroup);

            if (existingGroup != null) return existingGroup;

            return CreateGroup(null, true, keyHolders, cancellationToken);
        }

        /// <summary>
        /// Local membership first, then the server; cancellation is checked before the server
        /// result is wrapped.
        /// </summary>
        public GroupMembership GetGroupMembership(string id, CancellationToken cancellationToken)
        {
            Log.Core.Info("Getting group membership for group:", id);

            var groupMembership = CurrentUser.FindGroupMembership(id);
            if (groupMembership != null) return groupMembership;

            var serverGroupMembership = KeyServer.GetGroupMembership(id, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            return new GroupMembership(serverGroupMembership, EncryptionService);
        }

        /// <summary>
        /// Loads the user's organization, unlocks it with the passphrase and hands it to
        /// EnableMasterKey; if Unlock throws, the master key is never enabled. GetOrganization
        /// takes no cancellation token.
        /// </summary>
        public void EnableAdminMode(string passphrase, CancellationToken cancellationToken)
        {
            var serverOrganization = KeyServer.GetOrganization(CurrentUser.Organization.Id);
            IOrganization organization = new Organization(serverOrganization, EncryptionService);
            organization.Unlock(passphrase, cancellationToken);
            CurrentUser.EnableMasterKey(organization);
        }

        /// <summary>
        /// Migrations run in list order, each only when IsMigrationRequired says so. A failure is
        /// always logged; a non-optional migration rethrows and stops the rest, an optional one
        /// lets the loop go on.
        /// </summary>
        public void Migrate(IAesKey passphraseKey, CancellationToken cancellationToken)
        {
            var migrations = new List<IUserManagementMigration>
            {
                new AesKeyCacheMigration(),
                new AnalyticsKeyMigration(),
            };

            foreach (var migration in migrations)
            {
                if (!migration.IsMigrationRequired(CurrentUser))
                    continue;

                try
                {
                    migration.Execute(CurrentUser, KeyServer, passphraseKey, cancellationToken);
                }
                catch (Exception e)
                {
                    Log.Core.Error("error during migration process ", migration.GetType().Name);
                    Log.Core.Error(e);

                    if (!migration.IsOptional())
                        throw;
                }
            }
        }

        public void DisableAdminMode()
        {
            this.CurrentUser.DisableMasterKey();
        }

        #endregion public API

        #region internal helpers

        private static string CalculateAdHocGroupId(List<IKeyHolder> keyHolders)
        {
            // Ids go into a new list, so the in-place sort in the hash helper never reorders the
            // caller's key holders.
            var ids = keyHolders.Select(kh => kh.Id).ToList();
            var calculatedAdHocGroupId = CalculateAdHocGroupHashWithKeyHolderIds(ids);
            return calculatedAdHocGroupId;
        }

        /// <summary>
        /// Sorts the given list in place, concatenates the ids with no separator, hashes with
        /// SHA-256 and Base64-encodes. Example: ["b","a"] is sorted and joined to "ab"; its 32-byte
        /// hash gives a 44-character id, and ["a","b"] gives the same id.
        /// </summary>
        public static string CalculateAdHocGroupHashWithKeyHolderIds(List<string> keyHolderIds)
        {
            keyHolderIds.Sort();

            var toBeHashed = string.Empty;
            foreach (var id in keyHolderIds)
            {
                toBeHashed += id;
            }

            var bytesToBeHashed = toBeHashed.GetBytes();
            var hashed = HashUtils.ComputeSHA256Hash(bytesToBeHashed);
            var adHocGroupId = Convert.ToBase64String(hashed);

            return adHocGroupId;
        }

        #endregion internal helpers

        #region group/group member helpers
		
        /// <summary>
        /// groupId goes to the server group as given; for ad-hoc groups the hash of the member ids
        /// is supplied as the separate ad-hoc id.
        /// </summary>
        IGroup CreateGroup(string groupId, bool isAdHoc, List<IKeyHolder> keyHolders, CancellationToken cancellationToken)
        {
            if (Log.Enabled)
            {
                Log.Core.Info("Creating group, groupId: ", groupId, " isAdhoc: ", isAdHoc, ", keyholders: ", string.Join(", ", keyHolders.Select(kh => kh.Id).ToList()));
            }
            var adHocGroupId = isAdHoc ? CalculateAdHocGroupId(keyHolders) : null;

            var owner = DetermineGroupOwner(keyHolders);
            Log.Core.Info("creating group (isAdHoc: {0}) where {1} will become the owner", owner.Id);

            // create keys
            var groupKey = EncryptionService.CreateAesKey();
            // The plaintext group key stays local: members receive it encrypted under their public
            // keys, and it is used below to unlock the created group and the owner's membership.
            var keyTuple = EncryptionService.CreateKeys(groupKey, cancellationToken);

            // create corresponding KeyServerGroup
            var keyServerGroup = new KeyServerGroup(groupId, adHocGroupId, keyTuple);

            // One membership per key holder, built with a null group id; OWNER is given only in
            // regular groups.
            var registeredKeyHolders = GetKeyMaterialForKeyholders(keyHolders, null, groupKey, isAdHoc, owner.Id);
            keyServerGroup.Members = registeredKeyHolders.Values.ToList();

            var createdKeyServerGroup = KeyServer.CreateGroup(keyServerGroup, cancellationToken);

            // create corresponding Group instance
            IGroup group = isAdHoc ? new AdHocGroup(createdKeyServerGroup, EncryptionService) : (IGroup)new RegularGroup(createdKeyServerGroup, EncryptionService);
            GroupMembership ourMembership = null;

            // Each member returned by the server is relinked to the caller-supplied key holder
            // with the same id (taken from KeyHolder if set, else KeyHolderId), and the owner's
            // entry is kept as ourMembership.
            foreach (var member in group.Members)
            {
                string id = member.KeyHolder != null ? member.KeyHolder.Id : member.KeyHolderId;
                var keyHolder = keyHolders.FirstOrDefault(kh => kh.Id.Equals(id));
                member.KeyHolder = keyHolder;
                if (keyHolder.Id.Equals(owner.Id))
                {
                    ourMembership = member;
                }
            }

            group.Unlock(groupKey, keyTuple);

            ourMembership.Unlock(groupKey);

            // AddGroupMembership is wrapped in the will-change and did-change notifications on
            // CurrentUser, even when the owner is another key holder.
            CurrentUser.RaiseKeyHoldersWillChange();
            owner.AddGroupMembership(ourMembership);

            CurrentUser.RaiseKeyHoldersDidChange();

            return group;
        }

        /// <summary>
        /// The owner is picked among the requested holders already known to CurrentUser: the only
        /// one if there is exactly one, CurrentUser if it is among several, otherwise the first. At
        /// least one requested holder must be known to CurrentUser, as the list is indexed at zero.
        /// </summary>
        private IGroupMember DetermineGroupOwner(List<IKeyHolder> keyHolders)
        {
            Log.Core.Info("determine owner for keyholders");
            var ids = keyHolders.Select(kh => kh.Id).ToList();
            var connectedKeyHolders = CurrentUser.KeyHolders.Where(kh => ids.Contains(kh.Id)).Cast<IGroupMember>().ToList();

            if (Log.Enabled)
            {
                var connectedIds = connectedKeyHolders.Select(kh => kh.Id).ToList();
                Log.Core.Info("connected keyholders are: ", string.Join(", ", connectedIds));
            }

            if (connectedKeyHolders.Count == 1)
            {
                return connectedKeyHolders[0];
            }

            var selfIncluded = connectedKeyHolders.Any(IsCurrentUser);

            if (selfIncluded)
            {
                return CurrentUser;
            }

            return connectedKeyHolders[0];
        }

        #endregion group/group member helpers

        #region key material helpers

        /// <summary>
        /// Builds one server membership per key holder: the group key encrypted with the holder's
        /// public key, plus, when the AES key cache flag is on and the holder's group-membership
        /// key is unlocked, that key encrypted under the new key, else null. Group holders fill
        /// groupMembershipID, users fill userMembershipID. An equal key holder given twice makes
        /// Dictionary.Add throw.
        /// </summary>
        Dictionary<IKeyHolder, KeyServerMembership> GetKeyMaterialForKeyholders(List<IKeyHolder> keyHolders, string groupId, IAesKey groupKey, bool isAdhoc, string ownerId)
        {
            var keyMaterialDictionary = new Dictionary<IKeyHolder, KeyServerMembership>();

            foreach (var keyHolder in keyHolders)
            {
                string membershipType;
                if (isAdhoc || !keyHolder.Id.Equals(ownerId))
                {
                    membershipType = GroupMembershipType.MEMBER.ToString();
                }
                else
                {
                    membershipType = GroupMembershipType.OWNER.ToString();
                }

                var newKey = EncryptionService.CreateEncryptedAesKey(keyHolder.PublicKey, groupKey);
                var existingOwnGroupMembershipKey = keyHolder.EncryptedKeys.SingleOrDefault(KeyType.GROUP_MEMBERSHIP);
                var newOwnGroupMembershipKey = Flags.IsAesKeyCacheFeatureEnabled && existingOwnGroupMembershipKey != null && existingOwnGroupMembershipKey.Unlocked ? EncryptionService.CreateEncryptedAesKey(existingOwnGroupMembershipKey, newKey) : null;

                var groupMembershipId = (keyHolder is IGroup) ? keyHolder.Id : null;
                var userMembershipId = (keyHolder is IUser) ? keyHolder.Id : null;
                var keyMaterial = new KeyServerMembership(
                    groupId: groupId,
                    groupMembershipID: groupMembershipId,
                    userMembershipID: userMembershipId,
                    encryptedGroupKey: newKey.Value,
                    encryptedGroupMembershipKey: newOwnGroupMembershipKey?.Value,
                    groupMembershipType: membershipType
                );
                keyMaterialDictionary.Add(keyHolder, keyMaterial);
            }

            return keyMaterialDictionary;
        }

        /// <summary>
        /// Compares by Id, so a different object for the same user still counts.
        /// </summary>
        bool IsCurrentUser(IGroupMember groupMember)
        {
            return groupMember.Id.Equals(CurrentUser.Id);
        }

        #endregion key material helpers
    }
}
