/*
 * Gives a key holder an organization, group memberships and a list of key holders, with lookups by
 * id or ad hoc hash, adding and removing memberships, and will-change and did-change hooks.
 */
using Rentevia.Core.Encryption;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;

namespace Rentevia.Core.UserManagement
{
    /// <summary>
    /// Holds <see cref="IOrganization"/>.
    /// </summary>
    public interface IGroupMember : IKeyHolder
    {
        IOrganization Organization { get; }

        List<GroupMembership> GroupMemberships { get; set; }

        /// <summary>
        /// Both hooks are set-only, so callers can assign a handler through this interface but
        /// cannot read back or chain onto the current one.
        /// </summary>
        Action KeyHoldersWillChange { set; }
        Action KeyHoldersDidChange { set; }

        /// <summary>
        /// Holds all non-deleted GroupMemberships, which are not OrganizationManagers and have valid <see cref="IKeyHolder"/>s.
        /// </summary>        
        List<IKeyHolder> KeyHolders { get; }
        IKeyHolder FindKeyHolder(string id);
        GroupMembership FindGroupMembership(string id);
        void AddGroupMembership(GroupMembership groupMembership);
        void RemoveGroup(IGroup group);
        /// <summary>
        /// Finds an ad hoc group by a hash string instead of an id.
        /// </summary>
        IGroup FindAdHocGroup(string hash);
        void RaiseKeyHoldersWillChange();
        void RaiseKeyHoldersDidChange();
    }
}
