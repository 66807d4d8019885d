/*
 * Organization member key holder that also lists group memberships and whether joining groups is
 * forbidden.
 */
using System.Collections.Generic;

namespace Rentevia.Core.IUserManagment
{
    public interface IGroupMemberKeyHolder : IOrganizationMemberKeyHolder
    {
        List<IGroupMembership> GroupMemberships { get; set; }
        
        bool JoinGroupsForbidden { get; }
    }
}
