/*
 * Keeps the signed-in user and the key server connection, and uses them to load, refresh and
 * update the user, look up key holders and memberships, and create groups. Initialize must run
 * before the other members, since they dereference KeyServer and CurrentUser; Reset sets both back
 * to null. Lookups check the current user's own data first and only then ask the key server.
 * Creating a group makes a fresh AES key, encrypts it for each member's public key, posts the
 * group to the key server and unlocks the returned group locally with that same key. Ad hoc groups
 * are found and reused by a hash of their member ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Encryption;
using Rentevia.Core.KeyServer;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Migrations;
using Rentevia.UI.WPF;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;

namespace Rentevia.Core.UserManagement
{
	public partial class UserManagementService : IUserManagementService
	{
		/// <summary>
		/// Taken from the services holder when the instance is created, and passed to every User,
		/// group and membership object this class builds.
		/// </summary>
		private readonly IEncryptionService encryptionService = BCApp.ServicesHolder.EncryptionService;

		/// <summary>
		/// Null until Initialize has loaded a user, and null again after Reset.
		/// </summary>
		private IUser user;

		private KeyServer.IKeyServer keyServer;

		[Obsolete("Only ServicesHolder is allowed to create the Service")]
		public UserManagementService()
		{
		}

		public IUser CurrentUser
		{
			get
			{
				return user;
			}
			private set
			{
				user = value;
			}
		}

		public KeyServer.IKeyServer KeyServer
		{
			get
			{
				return keyServer;
			}
		}

		private void SetKeyServer(KeyServer.IKeyServer keyServer)
		{
			this.keyServer = keyServer;
		}

		/// <summary>
		/// The key server is set first because LoadUser reads it through the KeyServer property.
		/// CurrentUser is assigned only after loading succeeds, so a throwing load leaves the
		/// previous value in place.
		/// </summary>
		public void Initialize(KeyServer.IKeyServer keyServer, CancellationToken cancellationToken)
		{
			SetKeyServer(keyServer);
			Log.Core.Info("Loading user...");
			IUser user = LoadUser(cancellationToken);
			CurrentUser = user;
		}

		/// <summary>
		/// Detaching the change callbacks before dropping the user keeps handlers from the old
		/// session off that object.
		/// </summary>
		public void Reset()
		{
			if (CurrentUser != null)
			{
				CurrentUser.UserWillChange = null;
				CurrentUser.UserDidChange = null;
			}
			CurrentUser = null;
			SetKeyServer(null);
		}

		private IUser LoadUser(CancellationToken cancellationToken)
		{
			KeyServerUser keyServerUser = KeyServer.GetUser(true, cancellationToken);
			// Checked after the server call, so a load cancelled during the request builds no
			// User.
			cancellationToken.ThrowIfCancellationRequested();
			User user = new User(keyServerUser, encryptionService);
			user.AssertCompleteness(keyServerUser);
			return user;
		}

		/// <summary>
		/// Returns true only when fresh data was merged, and false when the server returns no user.
		/// Invalid refresh token, server unavailable and maintenance errors are rethrown to the
		/// caller. Other key server errors, crypto errors and cancellation are swallowed and also
		/// give false. The specific catches must stay ahead of the broader KeyServerException
		/// catch.
		/// </summary>
		public bool RefreshUser(CancellationToken cancellationToken)
		{
			try
			{
				KeyServerUser keyServerUser = KeyServer.RefreshUser(cancellationToken);
				if (keyServerUser == null)
				{
					Log.RefreshUser.Info("RefreshUser: No user returned.");
					return false;
				}
				User user = new User(keyServerUser, encryptionService);
				user.AssertCompleteness(keyServerUser);
				// Merging into the existing object, rather than replacing it, keeps the same
				// CurrentUser instance and the callbacks attached to it.
				CurrentUser.Merge(user, cancellationToken);
				return true;
			}
			catch (InvalidRefreshTokenException)
			{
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
			}
			catch (SecCryptoException)
			{
			}
			catch (OperationCanceledException)
			{
			}
			return false;
		}

		/// <summary>
		/// Locks the user's keys with the new passphrase and sends them with the new password hash
		/// to the key server. On any failure the old keys are put back.
		/// </summary>
		public void ChangeUserPassphrase(string newPassphrase, CancellationToken cancellationToken)
		{
			Log.Core.Info("Change passphrase of the current user");
			// The private key object is changed in place by ChangePassphrase, so its Value string
			// is saved separately to be written back on failure. The same is done for the wrapping
			// key value.
			IEncryptedRsaPrivateKey oldPrivateKey = CurrentUser.EncryptedPrivateKey;
			string oldPrivateKeyValue = oldPrivateKey.Value;
			IEncryptedAesKey oldOrganizationKey = CurrentUser.EncryptedOrganizationKey;
			string oldWrappingKeyValue = CurrentUser.EncryptedWrappingKey?.Value;
			try
			{
				// Keys are re-encrypted locally first and the server is updated afterwards, so a
				// failure at either step runs the same rollback.
				CurrentUser.ChangePassphrase(newPassphrase, cancellationToken);
				// The diff sends a password hash computed from the new passphrase and the user's
				// email, plus the re-encrypted keys. The organization and wrapping key values may
				// be null.
				KeyServerObject diffUser = KeyServerObject.Create()
					.Add(FieldNames.Password, encryptionService.GetPasswordHash(newPassphrase, CurrentUser.Email))
					.Add(FieldNames.EncryptedPrivateKey, CurrentUser.EncryptedPrivateKey.Value)
					.Add(FieldNames.EncryptedOrganizationKey, CurrentUser.EncryptedOrganizationKey?.Value)
					.Add(FieldNames.EncryptedWrappingKey, CurrentUser.EncryptedWrappingKey?.Value);
				KeyServer.UpdateUser(CurrentUser.Id, diffUser, cancellationToken);
			}
			catch (Exception)
			{
				// The old value is written back into the saved object and that object is
				// reassigned. This covers both an in-place change and a replaced key object. The
				// organization key is restored by reference only, and the wrapping key only when
				// one is still present.
				oldPrivateKey.Value = oldPrivateKeyValue;
				CurrentUser.EncryptedPrivateKey = oldPrivateKey;
				CurrentUser.EncryptedOrganizationKey = oldOrganizationKey;
				if (CurrentUser.EncryptedWrappingKey != null)
				{
					CurrentUser.EncryptedWrappingKey.Value = oldWrappingKeyValue;
				}
				throw;
			}
		}

		/// <summary>
		/// A key holder the server returns is wrapped in a new object and not added to CurrentUser.
		/// A non-user result is cast to KeyServerGroup, so any other kind throws
		/// InvalidCastException. The ad hoc flag is tested before the MS Teams flag, and
		/// RegularGroup is the fallback.
		/// </summary>
		public IKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken)
		{
			Log.Core.Info("Getting key holder with id or email=" + idOrEmail);
			IKeyHolder keyHolder = CurrentUser.FindKeyHolder(idOrEmail);
			if (keyHolder != null)
			{
				return keyHolder;
			}
			KeyServerKeyHolder keyHolder2 = KeyServer.GetKeyHolder(idOrEmail, cancellationToken);
			if (keyHolder2 is KeyServerUser keyServerUser)
			{
				return new User(keyServerUser, encryptionService);
			}
			KeyServerGroup keyServerGroup = (KeyServerGroup)keyHolder2;
			if (keyServerGroup.IsAdHoc)
			{
				return new AdHocGroup(keyServerGroup, encryptionService);
			}
			if (keyServerGroup.IsMsTeams)
			{
				return new MsTeamsGroup(keyServerGroup, encryptionService);
			}
			return new RegularGroup(keyServerGroup, encryptionService);
		}

		public IGroup CreateAdhocGroupForKeyHoldersIfRequired(List<IKeyHolder> keyHolders, CancellationToken cancellationToken)
		{
			// Matches on the exact type, so a subclass of AdHocGroup is not caught here.
			AdHocGroup adHocGroup = keyHolders.FirstOrDefault((IKeyHolder h) => h.GetType() == typeof(AdHocGroup)) as AdHocGroup;
			if (adHocGroup != null)
			{
				throw new InvalidOperationException("Cannot create AdHocGroup for list with existing AdHocGroup: " + adHocGroup.Id);
			}
			Log.Core.Info(() => "Create ad-hoc group if required for keyholders (" + StringHelpers.CreateStringFromCollectionTakingFirstCharacters(keyHolders.Select((IKeyHolder a) => a.Id).ToList(), "\", \"") + ").");
			// The hash is built from the caller's list as given, without the current user unless
			// the caller included them. CreateGroup computes its hash the same way, so later calls
			// with the same list find the same group.
			string text = CalculateAdHocGroupHashFromKeyHolders(keyHolders);
			Log.Core.Info("Ad-hoc group hash: " + text);
			IGroup group = CurrentUser.FindAdHocGroup(text);
			Log.Core.Info($"Ad-hoc group found for adhoc group hash not required: {group}");
			if (group != null)
			{
				return group;
			}
			return CreateGroup(null, adHocGroupRequired: true, keyHolders, cancellationToken);
		}

		public GroupMembership GetGroupMembership(string id, CancellationToken cancellationToken)
		{
			Log.Core.Info("Getting group membership with id=" + id);
			GroupMembership groupMembership = CurrentUser.FindGroupMembership(id);
			if (groupMembership != null)
			{
				return groupMembership;
			}
			// Like GetKeyHolder, a membership fetched from the server is wrapped but not stored on
			// CurrentUser.
			KeyServerMembership groupMembership2 = KeyServer.GetGroupMembership(id, cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();
			return new GroupMembership(groupMembership2, encryptionService);
		}

		public void EnableAdminMode(string passphrase, CancellationToken cancellationToken)
		{
			// The organization fetch uses a default token, so only the unlock honours the caller's
			// cancellation token.
			Organization organization = new Organization(KeyServer.GetOrganization(CurrentUser.Organization.Id, default(CancellationToken)), encryptionService);
			organization.Unlock(passphrase, cancellationToken);
			CurrentUser.EnableMasterKey(organization);
		}

		/// <summary>
		/// Migrations run in list order. A failing optional migration is logged and skipped. A
		/// failing required one is logged and rethrown, and later migrations do not run.
		/// </summary>
		public void Migrate(IAesKey passphraseKey, CancellationToken cancellationToken)
		{
			List<IUserManagementMigration> migrations = new List<IUserManagementMigration>();
			migrations.Add(new AesKeyCacheMigration());
			foreach (IUserManagementMigration item in migrations)
			{
				if (item.IsMigrationRequired(CurrentUser))
				{
					try
					{
						item.Execute(CurrentUser, KeyServer, passphraseKey, cancellationToken);
					}
					catch (Exception ex)
					{
						Log.Core.Error("Migration " + item.GetType().Name, ex);
						if (!item.IsOptional())
						{
							throw;
						}
					}
				}
			}
		}

		public void DisableAdminMode()
		{
			CurrentUser.DisableMasterKey();
		}

		private static string CalculateAdHocGroupHashFromKeyHolders(List<IKeyHolder> keyHolders)
		{
			return CalculateAdHocGroupHashWithKeyHolderIds(keyHolders.Select((IKeyHolder a) => a.Id).ToList());
		}

		/// <summary>
		/// Sorts the caller's list in place, so the hash does not depend on input order. Example:
		/// ids ["b", "a"] are sorted to ["a", "b"], joined with no separator into "ab", then
		/// SHA-256 hashed and Base64-encoded.
		/// </summary>
		public static string CalculateAdHocGroupHashWithKeyHolderIds(List<string> keyHolderIds)
		{
			keyHolderIds.Sort();
			string text = string.Empty;
			foreach (string keyHolderId in keyHolderIds)
			{
				text += keyHolderId;
			}
			return Convert.ToBase64String(HashUtils.ComputeSHA256Hash(text.GetBytes()));
		}

		/// <summary>
		/// The name is passed to CreateMemberships as null, so memberships carry no name even when
		/// the group has one.
		/// </summary>
		private IGroup CreateGroup(string name, bool adHocGroupRequired, List<IKeyHolder> keyHolders, CancellationToken cancellationToken)
		{
			Log.Core.Info(() => $"Create AdHocGroup={adHocGroupRequired} for following KeyHolders: {StringHelpers.CreateStringFromCollectionTakingFirstCharacters(keyHolders.Select((IKeyHolder a) => a.Id).ToList(), ", ")}");
			// Computed before the current user is added below, matching the hash used by
			// CreateAdhocGroupForKeyHoldersIfRequired.
			string adHocGroupHash = (adHocGroupRequired ? CalculateAdHocGroupHashFromKeyHolders(keyHolders) : null);
			// The creator is added to a copy, so the caller's list still matches the ad-hoc hash.
			keyHolders = keyHolders.ToList();
			IGroupMember groupMember = FindOrCreateCurrentUserGroupMemberAndAddItToKeyHolders(keyHolders);
			Log.Core.Info("Creating group for groupMember=" + groupMember.Id);
			IAesKey key = encryptionService.CreateAesKey();
			// The key pair made here is stored on the new group and later used to unlock it, so it
			// must be the one sent to the server.
			KeyTuple keyEncryptionPair = encryptionService.CreateKeys(key, cancellationToken);
			KeyServerGroup keyServerGroup = new KeyServerGroup(name, adHocGroupHash, keyEncryptionPair);
			Dictionary<IKeyHolder, KeyServerMembership> source = CreateMemberships(keyHolders, null, key, adHocGroupRequired, groupMember.Id);
			keyServerGroup.Members = source.Values.ToList();
			KeyServerGroup value = KeyServer.CreateGroup(keyServerGroup, cancellationToken);
			IGroup group = ((!adHocGroupRequired) ? ((IGroup)new RegularGroup(value, encryptionService)) : ((IGroup)new AdHocGroup(value, encryptionService)));
			GroupMembership groupMembership = null;
			// Relinks each membership the server returned to the local key holder object with the
			// same id. It also picks out the membership belonging to the creating member.
			foreach (GroupMembership member in group.Members)
			{
				string keyHolderId = ((member.KeyHolder != null) ? member.KeyHolder.Id : member.KeyHolderId);
				IKeyHolder keyHolder = keyHolders.FirstOrDefault((IKeyHolder h) => h.Id == keyHolderId);
				member.KeyHolder = keyHolder;
				if (keyHolder.Id.Equals(groupMember.Id))
				{
					groupMembership = member;
				}
			}
			// Unlocks with the key generated above, so nothing needs decrypting from the server
			// response.
			group.Unlock(key, keyEncryptionPair);
			groupMembership.Unlock(key);
			groupMember.AddGroupMembership(groupMembership);
			return group;
		}

		/// <summary>
		/// Gathers the current user's key holders that are either the user or in the list. If
		/// exactly one matches, that one is used; otherwise the current user is used if among them,
		/// else the first match. The chosen member is added to the list when its id is missing.
		/// </summary>
		private IGroupMember FindOrCreateCurrentUserGroupMemberAndAddItToKeyHolders(List<IKeyHolder> keyHolders)
		{
			Log.Core.Info(() => "Find or create groupMember=" + CurrentUser.Id + ".");
			List<string> idsOfKeyHolders = keyHolders.Select((IKeyHolder h) => h.Id).ToList();
			List<IGroupMember> list = (from h in CurrentUser.KeyHolders
				where h.Id == CurrentUser.Id || idsOfKeyHolders.Contains(h.Id)
				select h).Cast<IGroupMember>().ToList();
			Log.Core.Info(() => $"Matching keyHolders (including currentUser):\n{(from h in CurrentUser.KeyHolders
				where h.Id == CurrentUser.Id || idsOfKeyHolders.Contains(h.Id)
				select h).ToJsonStringWithJsonObjectFromSecCommon()}");
			if (list.Count == 1)
			{
				return AddGroupMemberToKeyHoldersIfMissing(keyHolders, list[0]);
			}
			if (list.Any((IGroupMember h) => h.Id == CurrentUser.Id))
			{
				return AddGroupMemberToKeyHoldersIfMissing(keyHolders, CurrentUser);
			}
			return AddGroupMemberToKeyHoldersIfMissing(keyHolders, list[0]);
		}

		private static IGroupMember AddGroupMemberToKeyHoldersIfMissing(List<IKeyHolder> keyHolders, IGroupMember groupMember)
		{
			// Compares ids, not references, so an equal key holder already in the list is not
			// added twice.
			if (!keyHolders.Any((IKeyHolder h) => h.Id == groupMember.Id))
			{
				keyHolders.Add((IKeyHolder)groupMember);
			}
			return groupMember;
		}

		/// <summary>
		/// Only the creator of a non-ad hoc group becomes OWNER; in ad hoc groups everyone is
		/// MEMBER. The same key holder object appearing twice makes Dictionary.Add throw.
		/// </summary>
		private Dictionary<IKeyHolder, KeyServerMembership> CreateMemberships(List<IKeyHolder> keyHolders, string name, IAesKey key, bool adHocGroupRequired, string groupCreatorId)
		{
			Dictionary<IKeyHolder, KeyServerMembership> dictionary = new Dictionary<IKeyHolder, KeyServerMembership>();
			foreach (IKeyHolder keyHolder in keyHolders)
			{
				string type = ((!adHocGroupRequired && keyHolder.Id.Equals(groupCreatorId)) ? GroupMembershipType.OWNER : GroupMembershipType.MEMBER).ToString();
				// The group key is encrypted separately for each key holder with that holder's
				// public key.
				IEncryptedAesKey encryptedAesKey = encryptionService.CreateEncryptedAesKey(keyHolder.PublicKey, key);
				IEncryptedAesKey item = keyHolder.EncryptedKeys.SingleOrDefault(KeyType.GROUP_MEMBERSHIP);
				// When the cache flag is on and the holder has an unlocked group membership key,
				// the holder's encrypted group key is also encrypted with that key. Otherwise no
				// cache value is sent.
				IEncryptedAesKey membershipKeyCacheIfRequired = (Flags.IsAesKeyCacheFeatureEnabled && item != null && item.Unlocked) ? encryptionService.CreateEncryptedAesKey(item, encryptedAesKey) : null;
				string groupId = ((keyHolder is IGroup) ? keyHolder.Id : null);
				string userId = ((keyHolder is IUser) ? keyHolder.Id : null);
				KeyServerMembership value = new KeyServerMembership(name, groupId, userId, encryptedAesKey.Value, membershipKeyCacheIfRequired?.Value, type);
				dictionary.Add(keyHolder, value);
			}
			return dictionary;
		}
	}
}
