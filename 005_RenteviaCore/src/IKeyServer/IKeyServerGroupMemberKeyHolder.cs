/*
 * Extends an organization member key holder with its list of group memberships and a
 * HasGroupMemberships flag.
 */
using System.Collections.Generic;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerGroupMemberKeyHolder : IKeyServerOrganizationMemberKeyHolder
    {
        List<IKeyServerMembership> GroupMembership { get; set; }
        bool HasGroupMemberships { get; set; }
    }
}
