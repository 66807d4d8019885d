using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Encryption;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;

namespace Rentevia.Core.UserManagement.Domain
{
    /// <summary>
    /// A key holder that belongs to groups: users and groups. Its key holders are itself and the
    /// groups it reaches through its memberships, nested groups included.
    /// </summary>
    public abstract class GroupMember : KeyHolder, IGroupMember
    {
        private Action keyHoldersWillChange;

        private Action keyHoldersDidChange;

        protected GroupMember(KeyServerGroupMemberKeyHolder ksGroupMember, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
            : base(ksGroupMember, instanceStore, encryptionService)
        {
            GroupMemberships = new List<GroupMembership>();
            foreach (var ksMembership in ksGroupMember.GroupMemberShips)
            {
                var membership = (GroupMembership)instanceStore.Get(ksMembership) ?? new GroupMembership(ksMembership, instanceStore, encryptionService);
                if (membership.KeyHolder == null)
                {
                    membership.KeyHolder = this;
                }
                GroupMemberships.Add(membership);
            }
        }

        public IOrganization Organization { get; set; }

        public List<GroupMembership> GroupMemberships { get; set; }

        public Action KeyHoldersWillChange { set => keyHoldersWillChange = value; }

        public Action KeyHoldersDidChange { set => keyHoldersDidChange = value; }

        /// <summary>
        /// This member first, then every group reached through the memberships, each once.
        /// </summary>
        public virtual List<IKeyHolder> KeyHolders
        {
            get
            {
                var keyHolders = new List<IKeyHolder> { this };
                AddGroups(this, keyHolders);
                return keyHolders;
            }
        }

        private static void AddGroups(IGroupMember groupMember, List<IKeyHolder> keyHolders)
        {
            foreach (var group in groupMember.GroupMemberships.Select(m => m.Group).Where(g => g != null))
            {
                if (keyHolders.Any(k => k.Id == group.Id))
                {
                    continue;
                }
                keyHolders.Add(group);
                AddGroups(group, keyHolders);
            }
        }

        /// <summary>
        /// Finds a key holder by its id, or a user among them by email.
        /// </summary>
        public IKeyHolder FindKeyHolder(string id)
        {
            return KeyHolders.FirstOrDefault(k => k.Id == id || (k is IUser user && string.Equals(user.Email, id, StringComparison.OrdinalIgnoreCase)));
        }

        public GroupMembership FindGroupMembership(string id)
        {
            return KeyHolders.OfType<IGroupMember>().SelectMany(k => k.GroupMemberships).FirstOrDefault(m => m.Id == id);
        }

        public void AddGroupMembership(GroupMembership groupMembership)
        {
            RaiseKeyHoldersWillChange();
            GroupMemberships.Add(groupMembership);
            RaiseKeyHoldersDidChange();
        }

        public void RemoveGroup(IGroup group)
        {
            RaiseKeyHoldersWillChange();
            GroupMemberships.RemoveAll(m => m.GroupId == group.Id);
            RaiseKeyHoldersDidChange();
        }

        public IGroup FindAdHocGroup(string hash)
        {
            return KeyHolders.OfType<AdHocGroup>().FirstOrDefault(g => g.Hash == hash);
        }

        public void RaiseKeyHoldersWillChange()
        {
            keyHoldersWillChange?.Invoke();
        }

        public void RaiseKeyHoldersDidChange()
        {
            keyHoldersDidChange?.Invoke();
        }

        /// <summary>
        /// Unlocks the own keys, then every membership with the own private key (or the cached
        /// group membership key), which unlocks the groups in turn.
        /// </summary>
        public override void Unlock(ISecAesCryptoServiceProvider aesCrypto, CancellationToken token)
        {
            base.Unlock(aesCrypto, token);

            foreach (var membership in GroupMemberships.Where(m => m.Group != null))
            {
                token.ThrowIfCancellationRequested();
                membership.Unlock(EncryptedPrivateKey, EncryptedKeys?.SingleOrDefault(KeyType.GROUP_MEMBERSHIP), token);
            }
        }

        /// <summary>
        /// Takes the keys and memberships of a fresh copy from the key server, keeping what is
        /// already unlocked here.
        /// </summary>
        internal void Merge(GroupMember other, CancellationToken cancellationToken)
        {
            PrepareMerge(other, cancellationToken);
            // The unlocked private key is kept; it only takes the value the server now stores.
            if (EncryptedPrivateKey != null && other.EncryptedPrivateKey != null && EncryptedPrivateKey.Unlocked)
            {
                EncryptedPrivateKey.Value = other.EncryptedPrivateKey.Value;
                other.EncryptedPrivateKey = EncryptedPrivateKey;
            }

            PublicKey = other.PublicKey;
            EncryptedPrivateKey = other.EncryptedPrivateKey;
            EncryptedAesKey = other.EncryptedAesKey;
            EncryptedWrappingKey = other.EncryptedWrappingKey;
            EncryptedKeys = other.EncryptedKeys;

            RaiseKeyHoldersWillChange();
            GroupMemberships.RemoveAll(m => other.GroupMemberships.All(o => o.Id != m.Id));
            foreach (var membership in GroupMemberships)
            {
                membership.Merge(other.GroupMemberships.First(o => o.Id == membership.Id), cancellationToken);
            }
            foreach (var membership in other.GroupMemberships.Where(o => GroupMemberships.All(m => m.Id != o.Id)).ToList())
            {
                membership.KeyHolder = this;
                GroupMemberships.Add(membership);
                try
                {
                    membership.Unlock(EncryptedPrivateKey, EncryptedKeys?.SingleOrDefault(KeyType.GROUP_MEMBERSHIP), cancellationToken);
                }
                catch (Exception e)
                {
                    Log.RefreshUser.Error("Could not unlock the new group membership " + membership.Id, e);
                }
            }
            RaiseKeyHoldersDidChange();
        }
    }
}
