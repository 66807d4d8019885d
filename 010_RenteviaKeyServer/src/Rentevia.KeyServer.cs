/*
 * Fetches a group's members from the remote API and maps each entry of the dynamically typed
 * response into a KeyServerMembership list, all inside one trace scope.
 */
using System;
using Rentevia.Common;
using Rentevia.Core.IKeyServer;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Rentevia.Common.Tracing;
using AsyncCompatLib;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : AbstractKeyServer
    {
        private async Task<List<IKeyServerMembership>> GetMembershipsInternalAsync(string groupId, CancellationToken cancellationToken)
        {
            // The scope covers both the API call and the mapping, and is disposed even if either
            // throws.
            using (var groupMembershipScope = new TraceLogicalOperationScope("RenteviaApi_FromGroupIdGetMembershipInformation", "Group ID <{Param1}>."))
            {
                // The response is dynamic, so the field names below are resolved at runtime; a
                // missing field throws then, not at compile time.
                dynamic membershipResponse = await _api.GetGroupMembers(groupId, cancellationToken);

                var memberships = new List<IKeyServerMembership>();
                foreach (var member in membershipResponse.memberships)
                {
                    string id = member.id;
                    // Modified and user_id are nested objects, so only their id values are taken.
                    string modified = member.modified.id;
                    string userName = member.username;
                    string userId = member.user_id.id;
                    string userEmail = member.email;

                    // The argument order differs from the read order: userId comes before
                    // userName.
                    memberships.Add(new KeyServerMembership(id, modified, userId, userName, userEmail));
                }

                return memberships;
            }
        }
    }
}
