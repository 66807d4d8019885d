/*
 * Turns key-server operations into calls on `_api`, each sending an anonymous payload and, for the
 * create calls, returning the `id` from the response. Group and membership creation pass keys that
 * the caller has already encrypted. Deletes forward only the id. `SyncGroup` reads a group's
 * members and maps each one to a `KeyServerMembership`. `CreateUser` authenticates the client
 * before it sends the create request.
 */
using Rentevia.Common.Tracing;
using Rentevia.Core.IFingerprintProvider;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IUserManagment;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : Rentevia.Core.IKeyServer.AbstractKeyServer
    {
        public override async Task<string> CreateGroup(string hashOrName, bool adhoc, IList<IGroupMembership> memberships, string publicKey, string encryptedPrivateKey, string encryptedAesKey, CancellationToken cancellationToken)
        {               
            // Each membership becomes a plain entry with its encrypted key value, member id and
            // member type, so the request carries no interface objects.
            var list = new List<object>();

            foreach (IGroupMembership membership in memberships)
            {
                list.Add(new
                {
                    key = membership.EncryptedMembershipKey.Value,
                    memberId = membership.Id,
                    memberType = membership.Type
                });
            }

            dynamic result;
            // The same `hashOrName` argument fills a different field by mode: an ad hoc group
            // sends it as `fingerprint`, a named group sends it as `name`.
            if (adhoc) result = await this._api.CreateGroup(new { aesKey = encryptedAesKey, fingerprint = hashOrName, privateKey = encryptedPrivateKey, publicKey = publicKey, memberships = list }, cancellationToken);
            else result = await this._api.CreateGroup(new { aesKey = encryptedAesKey, name = hashOrName, privateKey = encryptedPrivateKey, publicKey = publicKey, memberships = list }, cancellationToken);
            // Because `result` is dynamic, both the `id` lookup and its conversion to string are
            // resolved at runtime.
            return result.id;
        }

        /// <summary>
        /// Sends the same payload shape as `CreateGroupMemberShipForUser`; only the child group id
        /// fills `memberId` instead of a user id.
        /// </summary>
        public override async Task<string> CreateChildGroupMemberShip(string parentGroupId, string childGroupId, string encryptedMemberShipKey, CancellationToken cancellationToken)
        {
            var result = await this._api.CreateGroupMemberShip(new { key = encryptedMemberShipKey, groupId = parentGroupId, memberId = childGroupId }, cancellationToken);
            return result.id;
        }

        public override async Task<string> CreateGroupMemberShipForUser(string groupId, string userId, string encryptedMemberShipKey, CancellationToken cancellationToken)
        {
            var result = await this._api.CreateGroupMemberShip(new { key = encryptedMemberShipKey, groupId = groupId, memberId = userId }, cancellationToken);
            return result.id;
        }

        /// <summary>
        /// Differs from `CreateGroupMemberShipForUser` only by the explicit `memberType = "user"`
        /// field.
        /// </summary>
        public override async Task<string> CreateGroupMemberShipForUserAsOwner(string groupId, string userId, string encryptedMemberShipKey, CancellationToken cancellationToken)
        {
            var result = await this._api.CreateGroupMemberShip(new { key = encryptedMemberShipKey, groupId = groupId, memberId = userId, memberType = "user" }, cancellationToken);
            return result.id;
        }

        public override async Task<string> CreateUser(string firstname, string lastname, string email, string twoLetterIsoRegionName, string encryptedAesKey, string encryptedPrivateKey, string publicKeyAsString, string saltAsString, string passwordHash, int kdfIterations, bool newsLetterSignUp, CancellationToken cancellationToken)
        {
            // `ClientAuth` is awaited first, so the create request is only sent after client
            // authentication has completed.
            await this._api.ClientAuth(cancellationToken);

            // `InstalledUICulture` is the operating system's install UI culture, not the current
            // thread's culture, so the locale does not follow per-thread culture changes.
            var cultureInfo = System.Globalization.CultureInfo.InstalledUICulture;
            // For example, "en-US" becomes "en_US".
            var cultureString = cultureInfo.IetfLanguageTag.Replace('-', '_');

            var result = await this._api.CreateUser(new { aesKey = encryptedAesKey, firstName = firstname, kdfIterations = kdfIterations, kdfSalt= saltAsString,  lastName = lastname, password = passwordHash, privateKey = encryptedPrivateKey, publicKey = publicKeyAsString, region = twoLetterIsoRegionName, email = email, locale = cultureString, newsletter = newsLetterSignUp }, cancellationToken);
            return (string)result.id;
        }

        public override async Task DeleteGroup(string groupId, CancellationToken ctoken)
        {
            await this._api.DeleteGroup(groupId, ctoken);
        }

        public override async Task DeleteGroupMemberShip(string id, CancellationToken cancellationToken)
        {
            await this._api.DeleteGroupMemberShip(id, cancellationToken);
        }

        public override async Task<List<IKeyServerMembership>> SyncGroup(string groupId, CancellationToken cancellationToken)
        {
            // The trace scope wraps both the fetch and the mapping, and it is disposed when the
            // method returns.
            using (var scope = new TraceLogicalOperationScope())
            {
                var result = await _api.GetGroupMembers(groupId, cancellationToken);

                var list = new List<IKeyServerMembership>();
                // If the group has no members, an empty list is returned.
                foreach (var member in result.members)
                {
                    string typeString = member.type;
                    // Only "classroom" is renamed: for example, "classroom" becomes
                    // "organization", while "user" passes through unchanged.
                    if (member.type == "classroom") typeString = "organization";
                    list.Add(new KeyServerMembership { Id = member.id, Type = typeString, Key = member.key });
                }
                return list;
            }
        }
    }
}
