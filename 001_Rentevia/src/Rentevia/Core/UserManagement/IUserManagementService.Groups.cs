using System.Collections.Generic;
using System.Threading;
using Rentevia.Core.UserManagement.Domain;

namespace Rentevia.Core.UserManagement
{
    /// <summary>
    /// The group settings' operations on the current user's regular groups.
    /// </summary>
    public partial interface IUserManagementService
    {
        IGroup CreateRegularGroup(string name, CancellationToken cancellationToken);
        void RenameGroup(IGroup group, string name, CancellationToken cancellationToken);
        /// <summary>
        /// Throws KeyHolderNotFoundException for an address that has no account.
        /// </summary>
        void AddMemberEmails(List<string> emails, IGroup group, CancellationToken cancellationToken);
        void SetGroupMembershipType(GroupMembership groupMembership, GroupMembershipType type, CancellationToken cancellationToken);
        void RemoveMembers(List<GroupMembership> groupMemberships, IGroup group, CancellationToken cancellationToken);
        void LeaveGroup(IGroup group, CancellationToken cancellationToken);
        void DeleteGroup(IGroup group, CancellationToken cancellationToken);
    }
}
