/*
 * Something that can belong to groups. It holds memberships, an organization and key holders, and
 * offers will-change and did-change actions around key holder changes, paired with Raise methods.
 */
using Rentevia.Core.UserManagement.Domain;
using System;
using System.Collections.Generic;

namespace Rentevia.Core.UserManagement
{
    public interface IGroupMember : IKeyHolder
    {
        IOrganization Organization { get; }
        List<GroupMembership> GroupMemberships { get; set; }

        /// <summary>
        /// Both actions are set-only, so callers can assign a handler but cannot read it back.
        /// </summary>
        Action KeyHoldersWillChange { set; }
        Action KeyHoldersDidChange { set; }
        List<IKeyHolder> KeyHolders { get; }
        IKeyHolder FindKeyHolder(string id);
        GroupMembership FindGroupMembership(string id);
        void AddGroupMembership(GroupMembership groupMembership);
        void RemoveGroup(IGroup group);
        IGroup FindAdHocGroup(string hash);

        void RaiseKeyHoldersWillChange();
        void RaiseKeyHoldersDidChange();
    }
}
