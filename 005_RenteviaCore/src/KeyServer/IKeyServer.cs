/*
 * Defines the key server calls: reading, refreshing and updating the user, looking up key holders,
 * managing groups and memberships, reading organizations, inviting by email, adding a raw license
 * and fetching an authorization code. Every call takes a CancellationToken.
 */
using Rentevia.Core.KeyServer.Json;
using System.Threading;

namespace Rentevia.Core.KeyServer
{
    public interface IKeyServer
    {
        /// <summary>
        /// preferCache lets the caller accept a cached user, while RefreshUser takes no such flag.
        /// </summary>
        KeyServerUser GetUser(bool preferCache, CancellationToken cancellationToken);
        KeyServerUser RefreshUser(CancellationToken cancellationToken);
        /// <summary>
        /// Updates send a KeyServerObject diff keyed by id, not a whole object.
        /// </summary>
        void UpdateUser(string id, KeyServerObject diffUser, CancellationToken cancellationToken);
        KeyServerKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken);
        KeyServerGroup GetGroup(string id, CancellationToken cancellationToken);
        KeyServerGroup CreateGroup(KeyServerGroup ksGroup, CancellationToken cancellationToken);
        void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken);
        void DeleteGroup(string id, CancellationToken cancellationToken);
        KeyServerMembership GetGroupMembership(string id, CancellationToken cancellationToken);
        void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken);
        void DeleteGroupMembership(string id, CancellationToken cancellationToken);
        KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken);
        void Invite(string email, CancellationToken cancellationToken);
        void AddRawLicense(string rawLicense, CancellationToken cancellationToken);
        string GetAuthorizationCode(CancellationToken cancellationToken);
    }
}
