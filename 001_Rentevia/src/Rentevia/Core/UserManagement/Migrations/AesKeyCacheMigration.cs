/*
 * When a feature flag is on, this migration fills in missing AES key caches for a user and for
 * every group reached through their memberships, and uploads each change to the key server.
 * IsMigrationRequired walks the same membership tree that Execute later repairs. Execute must do
 * the user first, because the group walk reads the user's GROUP_MEMBERSHIP key to wrap each
 * membership key. Each local object is changed before its upload, so a failed or cancelled upload
 * leaves the new keys in memory only.
 */
using System;
using System.Threading;
using Rentevia.Core.Encryption;
using Rentevia.Core.KeyServer;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.Logging;
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.Core.UserManagement.Migrations
{
    public class AesKeyCacheMigration : IUserManagementMigration
    {
        /// <summary>
        /// Taken from the static holder once, when the instance is constructed.
        /// </summary>
        private readonly IEncryptionService _encryptionService = ServicesHolder.EncryptionService;

        public bool IsOptional() { return true; }

        public bool IsMigrationRequired(IUser user)
        {
            // With the flag off this returns false whatever state the user is in.
            if (!Flags.IsAesKeyCacheFeatureEnabled) { return false; }

            if (user.EncryptedWrappingKey == null) { return true; }

            return HasInvalidGroupMemberships(user);
        }

        /// <summary>
        /// Depth-first over groups nested in groups, returning true at the first membership or
        /// group that lacks a cached key.
        /// </summary>
        private bool HasInvalidGroupMemberships(IGroupMember groupMember)
        {
            foreach (var membership in groupMember.GroupMemberships)
            {
                if (membership.AesEncryptedMembershipKey == null) { return true; }
                if (membership.Group.EncryptedWrappingKey == null) { return true; }
                if (HasInvalidGroupMemberships(membership.Group)) { return true; }
            }

            return false;
        }

        public void Execute(IUser user, KeyServer.IKeyServer keyServer, IAesKey passphraseKey, CancellationToken cancellationToken)
        {
            UpdateEncryptedUserKeyCache(user, keyServer, passphraseKey, cancellationToken);
            UpdateEncryptedGroupMembershipKeyCache(user, keyServer, cancellationToken);
        }

        private void UpdateEncryptedUserKeyCache(IUser user, KeyServer.IKeyServer keyServer, IAesKey passphraseKey, CancellationToken cancellationToken)
        {
            if (user.EncryptedWrappingKey == null)
            {
                // A new wrapping key is encrypted under the passphrase key. Under that wrapping
                // key, FILENAME re-wraps the existing EncryptedAesKey and GROUP_MEMBERSHIP is a
                // fresh key.
                var passphraseCryptoProvider = _encryptionService.GetAesCryptoProvider(passphraseKey);
                user.EncryptedWrappingKey = _encryptionService.CreateEncryptedAesKey(passphraseCryptoProvider);

                var cryptoProvider = _encryptionService.GetAesCryptoProvider(user.EncryptedWrappingKey);
                user.EncryptedKeys = new KeyDictionary
                {
                    { KeyType.FILENAME, _encryptionService.CreateEncryptedAesKey(cryptoProvider, user.EncryptedAesKey) },
                    { KeyType.GROUP_MEMBERSHIP, _encryptionService.CreateEncryptedAesKey(cryptoProvider) },
                };

                // Checked after the local keys are set but before the upload, so a cancel here
                // leaves the user changed locally but not on the server.
                cancellationToken.ThrowIfCancellationRequested();

                var keyServerObject = KeyServerObject.Create()
                    .Add(FieldNames.EncryptedWrappingKey, user.EncryptedWrappingKey.Value)
                    .Add(FieldNames.EncryptedKeys, user.EncryptedKeys.ConvertForKeyServer());

                keyServer.UpdateUser(user.Id, keyServerObject, cancellationToken);
            }
        }

        private void UpdateEncryptedGroupMembershipKeyCache(IGroupMember groupMember, KeyServer.IKeyServer keyServer, CancellationToken cancellationToken)
        {
            // If this is null, no membership caches are built at this level, but groups still get
            // wrapping keys and the recursion continues.
            var parentMembershipKey = groupMember.EncryptedKeys.SingleOrDefault(KeyType.GROUP_MEMBERSHIP);

            foreach (var membership in groupMember.GroupMemberships)
            {
                // A locked membership is skipped together with its whole subtree of groups.
                if (!membership.EncryptedMembershipKey.Unlocked)
                {
                    Log.Core.Warn("Failed to migrate locked group membership " + membership.Id);
                    continue;
                }

                // The cache counts as missing when the key object is null or its bytes are null.
                var cacheFailed = membership.AesEncryptedMembershipKey == null || (membership.AesEncryptedMembershipKey != null && membership.AesEncryptedMembershipKey.Bytes == null);
                if (parentMembershipKey != null && parentMembershipKey.Unlocked && cacheFailed)
                {
                    membership.AesEncryptedMembershipKey = _encryptionService.CreateEncryptedAesKey(parentMembershipKey, membership.EncryptedMembershipKey);

                    cancellationToken.ThrowIfCancellationRequested();

                    // NotSupportedException only skips the upload and goes on to the group. Any
                    // other error skips this membership's group and subtree.
                    try
                    {
                        var keyServerObject = KeyServerObject.Create()
                            .Add(FieldNames.AesEncryptedMembershipKey, membership.AesEncryptedMembershipKey.Value);

                        keyServer.UpdateGroupMembership(membership.Id, keyServerObject, cancellationToken);
                    }
                    catch (NotSupportedException)
                    {
                        // we can't upload any changes because the user is not an owner
                    }
                    catch (Exception e)
                    {
                        Log.Core.Error(e);
                        continue; // skip the rest and continue with the next sibling membership
                    }
                }

                var group = membership.Group;

                if (group.EncryptedWrappingKey == null)
                {
                    // The group's new wrapping key is encrypted under the membership key, so
                    // whoever holds the membership key can unwrap it.
                    var passphraseCryptoProvider = _encryptionService.GetAesCryptoProvider(membership.EncryptedMembershipKey);
                    group.EncryptedWrappingKey = _encryptionService.CreateEncryptedAesKey(passphraseCryptoProvider);

                    var cryptoProvider = _encryptionService.GetAesCryptoProvider(group.EncryptedWrappingKey);
                    group.EncryptedKeys = new KeyDictionary
                    {
                        { KeyType.FILENAME, _encryptionService.CreateEncryptedAesKey(cryptoProvider, group.EncryptedAesKey) },
                        { KeyType.GROUP_MEMBERSHIP, _encryptionService.CreateEncryptedAesKey(cryptoProvider) },
                    };

                    cancellationToken.ThrowIfCancellationRequested();

                    try
                    {
                        var keyServerObject = KeyServerObject.Create()
                            .Add(FieldNames.EncryptedWrappingKey, group.EncryptedWrappingKey.Value)
                            .Add(FieldNames.EncryptedKeys, group.EncryptedKeys.ConvertForKeyServer());

                        keyServer.UpdateGroup(group.Id, keyServerObject, cancellationToken);
                    }
                    catch (NotSupportedException)
                    {
                        // we can't upload any changes because the user is not an owner
                    }
                    catch (Exception e)
                    {
                        Log.Core.Error(e);
                        continue; // skip the rest and continue with the next sibling membership
                    }
                }

                // The group becomes the parent, so its GROUP_MEMBERSHIP key, which may have just
                // been created above, wraps the memberships one level down.
                UpdateEncryptedGroupMembershipKeyCache(group, keyServer, cancellationToken);
            }
        }
    }
}
