/*
 * Fetches key holders, users and organizations through _api, turns each raw reply into key server
 * objects with JsonDeserialize, and returns them from the RemoteKeyServer overrides. User lookups
 * then pass the result to SetGroupMemberShips before returning it, and an organization lookup
 * re-fetches each of its users through GetKeyHolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.AccountService;
using BC = Rentevia.Core.IKeyServer;
using Rentevia.Core.IKeyServer;
using Rentevia.Common.Tracing;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : BC.AbstractKeyServer
    {
        public async override Task<BC.IKeyServerKeyHolder> GetKeyHolder(string id, System.Threading.CancellationToken cancellationToken, bool preferCache = true)
        {
            var query = await _api.GetKeyHolder(id, cancellationToken, preferCache);
            var queryObj = (dynamic)(query);

            // The reply's runtime type name decides the path: a type whose name contains
            // KeyServerKeyHolder but neither JsonArray nor JObject is rejected with an exception,
            // and every other reply is deserialized with the flag off.
            string n = (queryObj.GetType()).ToString();
            if (!n.Contains("JsonArray") && !n.Contains("JObject") && n.Contains("KeyServerKeyHolder"))
            {
                throw new Exception("Something went badly wrong? :/");
            }

            if (n.Contains("JsonArray"))
            {
                return (BC.IKeyServerKeyHolder)JsonDeserialize(queryObj, false);
            }
            else
            {
                if (n.Contains("JObject"))
                {
                    return (BC.IKeyServerKeyHolder)JsonDeserialize(queryObj, false);
                }
                else
                {
                    return (BC.IKeyServerKeyHolder)JsonDeserialize(queryObj, false);
                }
            }
        }

        public async override Task<BC.IKeyServerUser> GetKeyHolderByEmail(string email, System.Threading.CancellationToken cancellationToken)
        {
            var query = await _api.GetKeyHolderByEmail(email, cancellationToken);
            var obj = JsonDeserialize(query, false);
            var queryObj = (BC.IKeyServerUser)obj;
            // Group memberships are filled in before returning, here with fetchPublicKey set, so
            // callers get the user with its memberships attached.
            await SetGroupMemberShips(queryObj, cancellationToken, fetchPublicKey: true);
            return queryObj;

        }

        public async override Task<Core.IKeyServer.IKeyServerUser> GetModifiedUserById(string userId, System.Threading.CancellationToken cancellationToken)
        {
            var query = await _api.GetModifiedUserById(userId, cancellationToken);
            var queryObj = (BC.IKeyServerUser)JsonDeserialize(query, true);
            // Unlike the email lookup, deserialization passes true, and memberships are loaded
            // with fetchModifiedTime instead of fetchPublicKey.
            await SetGroupMemberShips(queryObj, cancellationToken, fetchModifiedTime: true);

            return queryObj;

        }
        public async override Task<BC.IKeyServerOrganization> GetOrganization(string organizationId, System.Threading.CancellationToken cancellationToken)
        {
            var result = await _api.GetOrganization(organizationId, true, cancellationToken);
            var query = await Task.Factory.StartNew(() => (KeyServerOrganization)JsonDeserialize(result, false));
            // Every listed user is re-fetched concurrently with preferCache off, and users that
            // come back null are dropped, so the final list can be shorter than the one in the
            // organization reply.
            var users = await TaskEx.WhenAll(query.Users.Select(async u => (IKeyServerUser)await GetKeyHolder(u.Id, cancellationToken, preferCache: false)));
            query.Users = new List<IKeyServerUser>(users.Where(u => u != null));

            return query;
        }
    }
}
