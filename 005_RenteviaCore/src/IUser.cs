using Rentevia.Core.Annotations;
using Rentevia.Core.Encryption;
using Rentevia.Core.Encryption.Keys;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Domain.Json;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Threading;

namespace Rentevia.Core
{
    /// <summary>
    /// The logged-in identity; it owns the passphrase-derived keys that unlock every other key
    /// holder.
    /// </summary>
    public interface IUser : IGroupMember, IKeyHolder
    {
        string Firstname { get; set; }

        string Lastname { get; set; }

        string Email { get; set; }

        string Country { get; }

        /// <summary>
        /// Salt and KdfIterations come from the server; a new device needs them before it can
        /// derive the passphrase key.
        /// </summary>
        byte[] Salt { get; }

        int KdfIterations { get; }

        AccountType AccountType { get; }

        bool KeyExpired { get; }

        bool PasswordExpired { get; set; }

        bool Verified { get; }

        IEncryptedAesKey EncryptedOrganizationKey { get; set; }

        bool IsMasterKeyEnabled { get; }

        void EnableMasterKey(IOrganization organization);

        void DisableMasterKey();

        bool HasFreeAccount { get; }

        bool HasPersonalAccount { get; }

        bool HasBusinessAccount { get; }

        bool HasAdminAccount { get; }

        bool HasLocalAccount { get; }

        List<Policy> Policies { get; }

        /// <summary>
        /// Returns null if the user has no such policy.
        /// </summary>
        [CanBeNull]
        Policy GetPolicy(PolicyKey policyKey);

        bool HasPolicy(PolicyKey policyKey);

        /// <summary>
        /// Limits taken from the user's policies.
        /// </summary>
        int MaxLocations { get; }
        int PasswordLengthMin { get; }

        LocationPolicy RequiredLocations { get; }

        LocationPolicy WhitelistedLocations { get; }

        /// <summary>
        /// Subscribers are told before and after the user changes.
        /// </summary>
        Action UserWillChange { get; set; }
        Action UserDidChange { get; set; }

        /// <summary>
        /// Validates the given passphrase.
        /// </summary>
        /// <param name="passphrase">passphrase to check.</param>
        /// <returns>true, if it is a valid passphrase.</returns>
        bool IsValidPassphrase(string passphrase, CancellationToken cancellationToken);

        /// <summary>
        /// Validates the given passphrase key.
        /// </summary>
        /// <param name="passphraseKey">passphrase to check.</param>
        /// <returns>true, if it is a valid passphrase key.</returns>
        bool IsValidPassphraseKey(IAesKey passphraseKey, CancellationToken cancellationToken);

        /// <summary>
        /// Sets a new passphrase for Identity. Uploads a new private key and changes header/name encryption if required.
        /// No GroupMembership is allowed to change. Partially Some Identity are changed: PassphraseKeyString.        
        /// </summary>
        /// <param name="newPassphrase">new passphrase</param>
        void ChangePassphrase(string newPassphrase, CancellationToken cancellationToken);

        /// <summary>
        /// Passphrase! Gets a users passphrase key as <see cref="IAesKey"/>, which is either aquired over network or cache Cached.
        /// Both Service.Net.KeyServer and Service.Cached.KeyServer get users passphrase key as <see cref="String"/>.
        /// </summary>
        IAesKey GetPassphraseKey(string passphrase);
        /// <summary>
        /// Uses the given passphrase to unlock password dependent data.
        /// </summary>        
        void Unlock(IAesKey passphraseKey, CancellationToken cancellationToken);

        /// <summary>
        /// Takes fresh server data into this user while keeping keys that are already unlocked.
        /// </summary>
        void Merge(IUser otherUser, CancellationToken cancellationToken);

        void RaiseUserWillChange();

        void RaiseUserDidChange();

    }
}
