using Rentevia.Core.UserManagement.Migrations;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Cryptography;
using Rentevia.Core.UserManagement.Domain.Json;
using Rentevia.Core.KeyServer;

namespace Rentevia.Core.UserManagement
{
    /// <summary>
    /// Contains all domain model objects. Replaces the old service.net.renteviaservice
    /// </summary>
    public interface IUserManagementService
    {
        /// <summary>
        /// The logged in user
        /// </summary>
        IUser CurrentUser { get; }
        /// <summary>
        /// The key server the current user is bound to.
        /// </summary>
        IKeyServer KeyServer { get; }
        /// <summary>
        /// Refreshes the user (locked keyholders and so on are lost).
        /// The passphrase needs to be reset.
        /// </summary>
        /// <returns>returns true (false=unkown failure)</returns>
        bool RefreshUser();
        /// <summary>
        /// Passphrase! Changes the passphrase, the caches will be done in the identity.ChangePassphrase method.
        /// Sets the passphrase to the state manager.
        /// </summary>
        /// <param name="newPassphrase">the user's/organization's new passphrase</param>
        void ChangeUserPassphrase(string newPassphrase, CancellationToken cancellationToken);

        /// <summary>
        /// Delivers an <see cref="IKeyHolder"/> either from cache or the server by id or email.
        /// It overrides the lastupdatetime value of the object if the object was retrieved from server.
        /// </summary>
        /// <param name="id">id of the user</param>
        /// <returns><see cref="IKeyHolder"/>-object</returns>
        IKeyHolder GetKeyHolder(string id, CancellationToken cancellationToken);
        /// <summary>
        /// Delivers an ad hoc <see cref="IGroup"/> for the given <see cref="IKeyHolder"/>s. Queries the server and returns the <see cref="IGroup"/> with
        /// the same hash if found or creates a new <see cref="IGroup"/> otherwise.
        /// </summary>
        /// <param name="keyHolders">user or group <see cref="IKeyHolder"/>s to create an ad hoc <see cref="IGroup"/> for</param>
        /// <param name="cancellationToken">token to cancel the process</param>
        /// <returns>ad hoc <see cref="IGroup"/> for given <see cref="IKeyHolder"/>s</returns>
        IGroup CreateAdhocGroupForKeyHoldersIfRequired(List<IKeyHolder> keyHolders, CancellationToken cancellationToken);
        /// <summary>
        /// Deliveres a group memberships for the specified member and group. Queries cache and/or server.
        /// </summary>
        /// <param name="id">id of the specified member</param>        
        /// <returns><see cref="GroupMembership"/>-object or null if nothing found</returns>
        GroupMembership GetGroupMembership(string id, CancellationToken cancellationToken);
        /// <summary>
        /// Unlocks the organization keys so that admin operations can run.
        /// </summary>
        void EnableAdminMode(string passphrase, CancellationToken cancellationToken);
        /// <summary>
        /// Runs any required identity migrations using the already derived passphrase key.
        /// </summary>
        void Migrate(IAesKey passphraseKey, CancellationToken cancellationToken);

        /// <summary>
        /// Drops the unlocked organization keys again.
        /// </summary>
        void DisableAdminMode();
    }
}
