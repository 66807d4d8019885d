/*
 * User lookup and membership upkeep for the remote key server, each delegating to `_api`.
 * `GetUserById` and `GetUserByEmail` fetch a dynamic user record, convert it with `__userConvert`,
 * then fill its group memberships and member keys through `SetGroupMemberShips`. If the first
 * fetch throws `ResourceNotModifedException`, each method fetches again with the third argument
 * set to true, and loads memberships with `setModified` false and `preferCache` true. The
 * remaining methods wrap their arguments and forward them to `_api`.
 */
using Rentevia.Core.Convert;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IKeyTree;
using Rentevia.Resources;
using Rentevia.Resources.Exceptions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Common.Tracing;
using Rentevia.Core.NativeLoader;
using Rentevia.Core.IFile;
using Rentevia.Core.IdP;
using System.Collections.Generic;
using Rentevia.Core.SessionC;
using Rentevia.Core.SettingC;
using Rentevia.Core.AsyncSync;
using Rentevia.Core.IKeyServerMetadata;
using Rentevia.Core.ITree;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using Rentevia.Common.Platform;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : AbstractKeyServer
    {
        /// <summary>
        /// With `returnNullOnKeyExpired` true (the default), a `KeyExpiredException` from the first
        /// attempt yields null; with it false, the exception is rethrown. The trace scope covers
        /// both attempts.
        /// </summary>
        public async override Task<IKeyServerUser> GetUserById(string userId, CancellationToken cancellationToken, bool returnNullOnKeyExpired = true) 
        {
            using (var traceOp = new TraceLogicalOperationScope("Bx_RemoteKeyServer_GetUserByIdOp", "userId={0}"))
            {
                var repeat = false;

                try
                {
                    dynamic dynUser = await _api.GetUserById(userId, cancellationToken, false);
                    // Conversion runs on a separate task started with `Task.Factory.StartNew` and
                    // is awaited before memberships are loaded.
                    var user = await Task<IKeyServerUser>.Factory.StartNew(() => __userConvert(dynUser));

                    await SetGroupMemberShips(user, cancellationToken, true);

                    return user;
                }
                catch (ResourceNotModifedException)
                {
                    // The second fetch happens after the try block, so these catch clauses do not
                    // cover it; a `KeyExpiredException` thrown there propagates even when
                    // `returnNullOnKeyExpired` is true.
                    repeat = true;
                }
                catch (KeyExpiredException)
                {
                    if(returnNullOnKeyExpired)
                    {
                        return null;
                    }

                    throw;
                }

                if(repeat)
                {
                    dynamic dynUser = await _api.GetUserById(userId, cancellationToken, true);
                    var user = await Task<IKeyServerUser>.Factory.StartNew(() => __userConvert(dynUser));

                    await SetGroupMemberShips(user, cancellationToken, true, false, true);

                    return user;
                }

                // NOTE: should never be reached
                throw new Exception();
            }
        }

        public async override Task<IKeyServerUser> GetUserByEmail(string email, CancellationToken cancellationToken)
        {
            var repeat = false;

            // No `KeyExpiredException` handling here, so such an exception from either attempt
            // reaches the caller.
            try
            {
                dynamic dynUser = await _api.GetUserByEmail(email, cancellationToken, false);
                // Unlike the other paths, conversion runs synchronously and passes true as a
                // second argument to `__userConvert`.
                IKeyServerUser user = __userConvert(dynUser, true);

                await SetGroupMemberShips(user, cancellationToken, true);

                return user;
            }
            catch (ResourceNotModifedException)
            {
                repeat = true;
            }

            if (repeat)
            {
                dynamic dynUser = await _api.GetUserByEmail(email, cancellationToken, true);
                var user = await Task<IKeyServerUser>.Factory.StartNew(() => __userConvert(dynUser));

                await SetGroupMemberShips(user, cancellationToken, cacheResource: true, setModified: false, preferCache: true);

                return user;
            }

            // NOTE: should never be reached
            throw new Exception();
        }

        public async override Task InviteUser(string username, CancellationToken token)
        {
            // The username is wrapped in an `EmailHolder` before it is sent.
            await _api.InviteUser(new EmailHolder<string>(username), token);
        }

        public async override Task SetGroupMemberShips(IKeyServerGroupMemberKeyHolder keyHolder, CancellationToken cancellationToken, bool cacheResource = false, bool setModified = false, bool preferCache = false)
        {
            // When the holder reports no memberships, the list is set to a new empty list rather
            // than left as it was, so callers get a non-null list.
            if (keyHolder.HasGroupMemberships)
            {
                keyHolder.GroupMembership = await GetGroupMemberships(keyHolder, cancellationToken, cacheResource, setModified, preferCache);
                // The memberships must be assigned first, because this line reads them. Keys for
                // all memberships are then requested concurrently, and `WhenAll` faults if any one
                // request fails.
                await TaskEx.WhenAll(keyHolder.GroupMembership.Select(groupMembership => GetGroupMemberKeys(groupMembership, cancellationToken, cacheResource, setModified, preferCache)));
            }
            else
            {
                keyHolder.GroupMembership = new List<IKeyServerMembership>();
            }
        }

        public async override Task UpdateGroupMembership(string groupMemberShipId, string type, CancellationToken ctoken)
        {
            // The type string is wrapped in a `TypeTag` before the update is sent.
            var param = new TypeTag<string>(type);
            await _api.UpdateGroupMembership(groupMemberShipId, param, ctoken);
        }

        public override async Task UnlinkDevice(CancellationToken token)
        {
            // The call is forwarded to `_api` with only the cancellation token.
            await _api.UnlinkDevice(token);
        }
    }
}
