/*
 * Adds to a key holder a membership key, display name and member list, with member add, remove and
 * ownership checks, merging with another group, and two ways to unlock.
 */
using Rentevia.Core.Encryption;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.UserManagement
{
    public interface IGroup : IGroupMember, IKeyHolder
    {
        IAesKey MembershipKey { get; }
        string DisplayName { get; }
        List<GroupMembership> Members { get; }

        void AddMember(GroupMembership member);
        void RemoveMember(GroupMembership member);
        bool IsMemberOwner(IGroupMember member);
        bool IsAnotherMemberOwner(IGroupMember member);
        void Merge(IGroup otherGroup, CancellationToken cancellationToken);
        /// <summary>
        /// One overload takes the membership key still encrypted, the other a plain IAesKey plus a
        /// KeyTuple.
        /// </summary>
        void Unlock(IEncryptedAesKey membershipKey, CancellationToken cancellationToken);
        void Unlock(IAesKey membershipKey, KeyTuple keys);
    }
}
