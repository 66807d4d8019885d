/*
 * A group member that has a membership key, a display name and a member list. Members can be
 * added, removed or checked for ownership, and another group can be merged in.
 */
using Rentevia.Core.Encryption;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core.UserManagement
{
    public interface IGroup : IGroupMember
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
        /// Two Unlock overloads: one takes an encrypted membership key, the other a plain AES key
        /// together with a key tuple.
        /// </summary>
        void Unlock(IEncryptedAesKey membershipKey, CancellationToken cancellationToken);
        void Unlock(IAesKey membershipKey, KeyTuple keys);
    }
}
