/*
 * Implements the key server's user and group update operations. Each method packs its arguments
 * into an anonymous object and hands it, along with the caller's cancellation token, to the shared
 * _api client's UpdateUser or UpdateGroup. The awaited call returns nothing, so any exception
 * raised by _api propagates to the caller.
 */
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IoC;
using Rentevia.KeyServer.Api;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace Rentevia.KeyServer
{
    public partial class RemoteKeyServer : Core.IKeyServer.AbstractKeyServer
    {
        #region -> IKeyServer

        #region -> Users

        /// <summary>
        /// Sends every user field in one update. saltAsString and publicKeyAsString are renamed to
        /// salt and publicKey, and the other members keep their parameter names.
        /// </summary>
        public override async Task UpdateUser(string userid, string firstname, string lastname, string email, string encryptedAesKey, string encryptedPrivateKey,
               string publicKeyAsString, string saltAsString, string passwordHash, string encryptedOrganizationKey, int kdfIterations, System.Threading.CancellationToken token)
        {
            await this._api.UpdateUser(userid, new
            {
                encryptedAesKey = encryptedAesKey,
                firstname = firstname,
                kdfIterations = kdfIterations,
                salt = saltAsString,
                lastname = lastname,
                passwordHash = passwordHash,
                encryptedPrivateKey = encryptedPrivateKey,
                publicKey = publicKeyAsString,
                encryptedOrganizationKey = encryptedOrganizationKey,
                email = email
            }, token);
        }

        /// <summary>
        /// Uses the same _api.UpdateUser call as the full update, but the object holds only
        /// profileLanguage, so no other user field is sent.
        /// </summary>
        public override async Task UpdateUserCultureToCurrent(string userid, string newCulture, System.Threading.CancellationToken ctoken)
        {
            await this._api.UpdateUser(userid, new
            {
                profileLanguage = newCulture
            }, ctoken);
        }

        #endregion

        #region -> Groups

        /// <summary>
        /// Passes the group name, both encrypted keys and the public key to _api.UpdateGroup under
        /// their parameter names.
        /// </summary>
        public override async Task UpdateGroup(string groupId, string groupName, string encryptedAesKey, string encryptedPrivateKey, string publicKey, System.Threading.CancellationToken cancellationToken)
        {
            await this._api.UpdateGroup(groupId, new
            {
                encryptedAesKey = encryptedAesKey,
                groupName = groupName,
                encryptedPrivateKey = encryptedPrivateKey,
                publicKey = publicKey,

            }, cancellationToken);
        }

        #endregion
        #endregion
    }
}
