/*
 * A group that carries its own keys and a list of memberships, built from key server data and
 * later reconciled with fresher data. The constructor turns each server membership into a
 * GroupMembership, reusing any instance already held in the shared instance store. AddMember and
 * RemoveMember wrap each list change in key-holder notifications, and Merge uses them to drop and
 * add memberships by Id. The two Unlock overloads set the membership key and the group's keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.UserManagement.Domain
{
    public abstract class AbstractGroup : GroupMember, IGroup
    {
        /// <summary>
        /// A group private key encrypted with a membership key that is shared between each member of this group.
        /// </summary>
        public IAesKey MembershipKey { get; private set; }
        public abstract string DisplayName { get; }

        public abstract void Merge(IGroup otherGroup, CancellationToken cancellationToken);

        /// <summary>
        /// The members in this group. The acting user has access to it in case he is a owner himself.
        /// He can either be an owner or not participate in the membership mechanism.
        /// </summary>
        public List<GroupMembership> Members { get; private set; }

        protected AbstractGroup(KeyServerGroup ksGroup, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService) : base(ksGroup, instanceStore, encryptionService)
        {
            Members = new List<GroupMembership>();
            foreach (var ksMembership in ksGroup.Members)
            {
                // Reuses an existing object for this server membership, so objects built from the
                // same data share it; only a newly created membership gets Group set to this group
                // here.
                var member = (GroupMembership)instanceStore.Get(ksMembership);
                if (member == null)
                {
                    member = new GroupMembership(ksMembership, instanceStore, encryptionService)
                    {
                        Group = this
                    };
                }
                Members.Add(member);
            }
        }

        public void AddMember(GroupMembership member)
        {
            // The will-change and did-change notifications bracket the list change, so handlers
            // can see the membership list both before and after it.
            RaiseKeyHoldersWillChange();
            Members.Add(member);
            RaiseKeyHoldersDidChange();
        }

        public void RemoveMember(GroupMembership member)
        {
            RaiseKeyHoldersWillChange();
            Members.Remove(member);
            RaiseKeyHoldersDidChange();
        }

        public bool IsMemberOwner(IGroupMember member)
        {
            // True if any membership for this member's Id has the owner type. IsAnotherMemberOwner
            // instead looks for any owner whose key holder is not this member.
            return Members.Any(m => m.KeyHolderId == member.Id && m.Type == GroupMembershipType.OWNER.ToString());
        }

        public bool IsAnotherMemberOwner(IGroupMember member)
        {
            return Members.Any(m => m.KeyHolderId != member.Id && m.Type == GroupMembershipType.OWNER.ToString());
        }

        internal void Merge(AbstractGroup otherGroup, CancellationToken cancellationToken)
        {
            Fenvivia.Common.Logging.Log.RefreshUser.Info("group merge locally: " + Id);
            base.Merge((GroupMember)otherGroup, cancellationToken);

            // drop missing memberships
            foreach (var membership in Members.Where(m => otherGroup.Members.All(o => m.Id != o.Id)).ToList())
            {
                // The ToList above snapshots the outdated memberships first, because RemoveMember
                // changes Members while this loop runs.
                Fenvivia.Common.Logging.Log.RefreshUser.Info("group merging - removing outdated membership: " + membership.Id);
                RemoveMember(membership);
            }

            // add new memberships
            foreach (var membership in otherGroup.Members.Where(m => Members.All(o => m.Id != o.Id)))
            {
                Fenvivia.Common.Logging.Log.RefreshUser.Info("group merging - added new membership: " + membership.Id);
                AddMember(membership);

                // A failed unlock is only logged, so the membership stays in Members even though
                // it was not unlocked.
                try
                {
                    // Uses this group's encrypted private key and its GROUP_MEMBERSHIP key as left
                    // by base.Merge; if EncryptedKeys is null, null is passed.
                    membership.Unlock(EncryptedPrivateKey, EncryptedKeys?.SingleOrDefault(Encryption.KeyType.GROUP_MEMBERSHIP), cancellationToken);
                }
                catch (Exception e)
                {
                    Fenvivia.Common.Logging.Log.RefreshUser.Error("Invalid group attributes signature. Can't import/use group.", e);
                }
            }
        }

        public void Unlock(IEncryptedAesKey membershipKey, CancellationToken cancellationToken)
        {
            MembershipKey = (IAesKey)membershipKey;

            // MembershipKey is already stored when cancellation is checked, so a cancelled call
            // still leaves the new key in place.
            cancellationToken.ThrowIfCancellationRequested();
            base.Unlock(EncryptionService.GetAesCryptoProvider((IAesKey)membershipKey), cancellationToken);
        }

        /// <summary>
        /// Copies the keys directly from the tuple instead of going through the base-class unlock
        /// with a crypto provider.
        /// </summary>
        public void Unlock(IAesKey membershipKey, Encryption.KeyTuple keys)
        {
            MembershipKey = membershipKey;

            PublicKey = keys.PublicKey;
            EncryptedPrivateKey = keys.EncryptedPrivateKey;
            EncryptedAesKey = keys.EncryptedAesKey;
            EncryptedWrappingKey = keys.EncryptedWrappingKey;
            EncryptedKeys = keys.EncryptedKeys;
        }

        private bool IsMyMembership(GroupMembership membership)
        {
            return Members.Any(m => membership.Id == m.Id);
        }
    }
}
