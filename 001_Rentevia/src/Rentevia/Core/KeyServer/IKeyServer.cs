/*
 * Key server calls for users, key holders, groups, memberships and organizations, plus invite,
 * license and authorization-code requests, and every call takes a cancellation token. Updates send
 * a KeyServerObject diff together with the target id, and CreateGroup returns a KeyServerGroup.
 */
using Rentevia.Core.KeyServer.Json;
using System.Threading;

namespace Rentevia.Core.KeyServer
{
    public interface IKeyServer
    {
        /// <summary>
        /// GetUser takes a preferCache flag, while RefreshUser takes no such flag.
        /// </summary>
        KeyServerUser GetUser(bool preferCache, CancellationToken cancellationToken);

        KeyServerUser RefreshUser(CancellationToken cancellationToken);

        void UpdateUser(string id, KeyServerObject diffUser, CancellationToken cancellationToken);

        /// <summary>
        /// Accepts either an id or an email as the lookup key.
        /// </summary>
        KeyServerKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken);

        KeyServerGroup CreateGroup(KeyServerGroup ksGroup, CancellationToken cancellationToken);

        void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken);

        KeyServerMembership GetGroupMembership(string id, CancellationToken cancellationToken);

        void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken);

        KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken);

        void Invite(string email, CancellationToken cancellationToken);

        void AddRawLicense(string rawLicense, CancellationToken cancellationToken);

        string GetAuthorizationCode(CancellationToken cancellationToken);
    }
}
