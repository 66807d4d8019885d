/*
 * Turns a dynamic key server result into a KeyServerMembership from its id fields and creation
 * time, then attaches the nested group parsed by ParseKeyServerGroup.
 */
using Rentevia.Core.IKeyServer;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : AbstractKeyServer
    {
        private KeyServerMembership ParseKeyServerMembership(dynamic result)
        {
            var id = (string)result.id; 
            var role = (string)result.membership.id;
            var group = (string)result.group.id;
            var groupId = (string)result.group_id;
            var createdAt = (string)result.created_at;
            var membership = new KeyServerMembership(id, role, group, groupId, createdAt);
            var groupResult = result.group;
            // The flag is true only when created_at equals the string resolved from the resource
            // table.
            membership.Group = (IKeyServerGroup)ParseKeyServerGroup(groupResult, createdAt == ResourceStrings.ResolveString(1457005405));

            return membership;
        }
    }
}
