/*
 * A user account: name, email, account and plan, passphrase salt and KDF iterations, policies, and
 * master-key state, on top of the group-member and key-holder contracts. Passphrase work goes
 * through GetPassphraseKey, the two IsValid checks, Unlock and ChangePassphrase, and
 * UnlockKeyHolder handles one key holder at a time. Change notice uses the settable UserWillChange
 * and UserDidChange actions, paired with RaiseUserWillChange and RaiseUserDidChange, which take an
 * optional property name.
 */
using Rentevia.Core.Encryption;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Domain.Json;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace Rentevia.Core
{
    public interface IUser : IGroupMember
    {
        string Firstname { get; set; }
        string Lastname { get; set; }
        string Email { get; set; }
        string Country { get; }
        /// <summary>
        /// Salt and KdfIterations have the same shape as the passphrase inputs of
        /// IEncryptionService.GetAesKey and GetProtectionHash.
        /// </summary>
        byte[] Salt { get; }
        int KdfIterations { get; }

        AccountType AccountType { get; }
        Plan Plan { get; }

        bool KeyExpired { get; }
        bool PasswordExpired { get; set; }
        bool Verified { get; }

        IEncryptedAesKey EncryptedOrganizationKey { get; set; }
        bool IsMasterKeyEnabled { get; }
        void EnableMasterKey(IOrganization organization);
        void DisableMasterKey();

        /// <summary>
        /// These five flags sit beside AccountType, which has a Local and a non-local form of each
        /// tier.
        /// </summary>
        bool HasFreeAccount { get; }
        bool HasPersonalAccount { get; }
        bool HasBusinessAccount { get; }
        bool HasAdminAccount { get; }
        bool HasLocalAccount { get; }

        string DeviceCode { get; }

        // Policies
        List<Policy> Policies { get; }
        /// <summary>
        /// GetPolicy returns one policy by key, and HasPolicy answers presence for the same key.
        /// </summary>
        Policy GetPolicy(PolicyKey policyKey);
        bool HasPolicy(PolicyKey policyKey);
        int MaxLocations { get; }
        int PasswordLengthMin { get; }
        LocationPolicy RequiredLocations { get; }
        LocationPolicy WhitelistedLocations { get; }
        Regex BusinessNameBlocklist { get; }

        Action<string> UserWillChange { get; set; }
        Action<string> UserDidChange { get; set; }

        /// <summary>
        /// One check takes an already derived key and the other the raw passphrase.
        /// </summary>
        bool IsValidPassphraseKey(IAesKey passphraseKey, CancellationToken cancellationToken);
        bool IsValidPassphrase(string passphrase, CancellationToken cancellationToken);

        /// <summary>
        /// Locks the keys that hang on the passphrase with the new one; the caller sends them to
        /// the key server.
        /// </summary>
        void ChangePassphrase(string newPassphrase, CancellationToken cancellationToken);
        IAesKey GetPassphraseKey(string passphrase);

        void Unlock(IAesKey passphraseKey, CancellationToken cancellationToken);

        void UnlockKeyHolder(IKeyHolder keyHolder, CancellationToken cancellationToken);

        void Merge(IUser otherUser, CancellationToken cancellationToken);

        void RaiseUserWillChange(string propertyName = null);
        void RaiseUserDidChange(string propertyName = null);
    }
}
