/*
 * Manages the current user against a key server. It is initialized with a key server, refreshes
 * users and resolves key holders and memberships by id, creates ad hoc groups for key holders, and
 * switches admin mode with a passphrase.
 */
using Rentevia.Core.KeyServer;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common.Cryptography;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core.UserManagement
{
    public partial interface IUserManagementService
    {
        IUser CurrentUser { get; }
        KeyServer.IKeyServer KeyServer { get; }

        bool RefreshUser(CancellationToken cancellationToke);
        /// <summary>
        /// Sets the current user's new passphrase, locally and on the key server.
        /// </summary>
        void ChangeUserPassphrase(string newPassphrase, CancellationToken cancellationToken);
        IKeyHolder GetKeyHolder(string id, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the key holders and a cancellation token and returns an IGroup.
        /// </summary>
        IGroup CreateAdhocGroupForKeyHoldersIfRequired(List<IKeyHolder> keyHolders, CancellationToken cancellationToken);

        GroupMembership GetGroupMembership(string id, CancellationToken cancellationToken);

        /// <summary>
        /// EnableAdminMode takes a passphrase and DisableAdminMode takes nothing; Migrate takes a
        /// derived passphrase key instead.
        /// </summary>
        void EnableAdminMode(string passphrase, CancellationToken cancellationToken);
        void Migrate(IAesKey passphraseKey, CancellationToken cancellationToken);
        void DisableAdminMode();

        void Initialize(KeyServer.IKeyServer keyServer, CancellationToken cancellationToken);
        void Reset();
    }
}
