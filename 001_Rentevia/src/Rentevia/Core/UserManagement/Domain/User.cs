using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Rentevia.Core.Exceptions;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.UserManagement.Domain.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.Logging;

namespace Rentevia.Core.UserManagement.Domain
{
    /// <summary>
    /// A user built from its key-server record. Its private key and its wrapping key are
    /// encrypted with the passphrase key (derived from the passphrase with Salt and
    /// KdfIterations); everything else it holds is unlocked from there.
    /// </summary>
    public class User : GroupMember, IUser
    {
        private string firstname;
        private string lastname;
        private string email;
        private IOrganization masterKeyOrganization;

        public User(KeyServerUser ksUser, IEncryptionService encryptionService)
            : this(ksUser, new Dictionary<KeyServerBaseItem, object>(), encryptionService)
        {
        }

        public User(KeyServerUser ksUser, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
            : base(ksUser, instanceStore, encryptionService)
        {
            firstname = ksUser.Firstname;
            lastname = ksUser.Lastname;
            email = ksUser.Email;
            Country = ksUser.Country;
            Salt = ksUser.Salt != null ? Convert.FromBase64String(ksUser.Salt) : null;
            KdfIterations = ksUser.KdfIterations.GetValueOrDefault();
            AccountType = AccountTypeHelper.FromString(ksUser.AccountType);
            KeyExpired = ksUser.KeyExpired == true;
            PasswordExpired = ksUser.PasswordExpired == true;
            Verified = ksUser.Verified == true;
            Policies = ksUser.Policies.Select(Policy.Create).Where(p => p != null).ToList();

            if (!string.IsNullOrWhiteSpace(ksUser.OrganizationKey))
            {
                EncryptedOrganizationKey = encryptionService.GetEncryptedAesKey(ksUser.OrganizationKey);
            }

            if (ksUser.Organization?.Id != null)
            {
                Organization = (IOrganization)instanceStore.Get(ksUser.Organization) ?? new Organization(ksUser.Organization, instanceStore, encryptionService);
            }
        }

        public string Firstname
        {
            get => firstname;
            set
            {
                RaiseUserWillChange(nameof(Firstname));
                firstname = value;
                RaiseUserDidChange(nameof(Firstname));
            }
        }

        public string Lastname
        {
            get => lastname;
            set
            {
                RaiseUserWillChange(nameof(Lastname));
                lastname = value;
                RaiseUserDidChange(nameof(Lastname));
            }
        }

        public string Email
        {
            get => email;
            set
            {
                RaiseUserWillChange(nameof(Email));
                email = value;
                RaiseUserDidChange(nameof(Email));
            }
        }

        public string Country { get; private set; }

        public byte[] Salt { get; private set; }

        public int KdfIterations { get; private set; }

        public AccountType AccountType { get; private set; }

        /// <summary>
        /// The key-server record of this generation carries no plan.
        /// </summary>
        public Plan Plan => Plan.Unknown;

        public bool KeyExpired { get; private set; }

        public bool PasswordExpired { get; set; }

        public bool Verified { get; private set; }

        public IEncryptedAesKey EncryptedOrganizationKey { get; set; }

        public bool IsMasterKeyEnabled => masterKeyOrganization != null;

        public bool HasFreeAccount => AccountType == AccountType.Free || AccountType == AccountType.LocalFree;

        public bool HasPersonalAccount => AccountType == AccountType.Personal || AccountType == AccountType.LocalPersonal;

        public bool HasBusinessAccount => AccountType == AccountType.Business || AccountType == AccountType.LocalBusiness;

        public bool HasAdminAccount => AccountType == AccountType.CompanyAdmin || AccountType == AccountType.LocalCompanyAdmin;

        public bool HasLocalAccount => AccountType == AccountType.LocalFree || AccountType == AccountType.LocalPersonal || AccountType == AccountType.LocalBusiness || AccountType == AccountType.LocalCompanyAdmin;

        /// <summary>
        /// The key-server record of this generation carries no device code.
        /// </summary>
        public string DeviceCode => null;

        public List<Policy> Policies { get; private set; }

        public Policy GetPolicy(PolicyKey policyKey)
        {
            return Policies.FirstOrDefault(p => p.Key == policyKey);
        }

        public bool HasPolicy(PolicyKey policyKey)
        {
            return GetPolicy(policyKey) != null;
        }

        public int MaxLocations => int.TryParse(GetPolicy(PolicyKey.RootfoldersMax)?.Value, out var max) ? max : int.MaxValue;

        public int PasswordLengthMin => int.TryParse(GetPolicy(PolicyKey.PasswordLengthMin)?.Value, out var min) ? min : Defaults.MinPasswordLength;

        public LocationPolicy RequiredLocations => ParseLocationPolicy(PolicyKey.LocationsRequired);

        public LocationPolicy WhitelistedLocations => ParseLocationPolicy(PolicyKey.LocationsWhitelist);

        public Regex BusinessNameBlocklist
        {
            get
            {
                var value = GetPolicy(PolicyKey.BusinessNameBlocklist)?.Value;
                return string.IsNullOrEmpty(value) ? null : new Regex(value, RegexOptions.IgnoreCase);
            }
        }

        private LocationPolicy ParseLocationPolicy(PolicyKey policyKey)
        {
            var value = GetPolicy(policyKey)?.Value;
            return string.IsNullOrEmpty(value) ? null : JsonConvert.DeserializeObject<LocationPolicy>(value);
        }

        public Action<string> UserWillChange { get; set; }

        public Action<string> UserDidChange { get; set; }

        public void RaiseUserWillChange(string propertyName = null)
        {
            UserWillChange?.Invoke(propertyName);
        }

        public void RaiseUserDidChange(string propertyName = null)
        {
            UserDidChange?.Invoke(propertyName);
        }

        /// <summary>
        /// With admin mode on, the users of the organization (unlocked by its master key) are key
        /// holders too.
        /// </summary>
        public override List<IKeyHolder> KeyHolders
        {
            get
            {
                var keyHolders = base.KeyHolders;
                if (masterKeyOrganization != null)
                {
                    keyHolders.AddRange(masterKeyOrganization.Users.Where(u => u.Id != Id).SelectMany(u => u.KeyHolders).Where(k => keyHolders.All(h => h.Id != k.Id)));
                }
                return keyHolders;
            }
        }

        public void EnableMasterKey(IOrganization organization)
        {
            RaiseKeyHoldersWillChange();
            masterKeyOrganization = organization;
            RaiseKeyHoldersDidChange();
        }

        public void DisableMasterKey()
        {
            RaiseKeyHoldersWillChange();
            masterKeyOrganization = null;
            RaiseKeyHoldersDidChange();
        }

        public IAesKey GetPassphraseKey(string passphrase)
        {
            return EncryptionService.GetAesKey(passphrase, Salt, KdfIterations);
        }

        /// <summary>
        /// Decrypts a copy of the private key, so nothing of this user changes.
        /// </summary>
        public bool IsValidPassphraseKey(IAesKey passphraseKey, CancellationToken cancellationToken)
        {
            try
            {
                var privateKey = EncryptionService.GetRsaPrivateKey(EncryptedPrivateKey.Value);
                privateKey.Unlock(EncryptionService.GetAesCryptoProvider(passphraseKey), cancellationToken);
                return privateKey.Unlocked;
            }
            catch (SecCryptoException exception)
            {
                Log.Core.Info("The passphrase key does not open the private key.", exception);
                return false;
            }
        }

        public bool IsValidPassphrase(string passphrase, CancellationToken cancellationToken)
        {
            return IsValidPassphraseKey(GetPassphraseKey(passphrase), cancellationToken);
        }

        public void Unlock(IAesKey passphraseKey, CancellationToken cancellationToken)
        {
            Unlock(EncryptionService.GetAesCryptoProvider(passphraseKey), cancellationToken);
        }

        /// <summary>
        /// Locks the private key and the wrapping key with the key of the new passphrase (same salt
        /// and iterations), and gives the organization the new passphrase key. Nothing is sent to
        /// the key server here.
        /// </summary>
        public void ChangePassphrase(string newPassphrase, CancellationToken cancellationToken)
        {
            var newPassphraseKey = GetPassphraseKey(newPassphrase);
            cancellationToken.ThrowIfCancellationRequested();
            var crypto = EncryptionService.GetAesCryptoProvider(newPassphraseKey);

            EncryptedPrivateKey.Value = EncryptedPrivateKey.LockAsString(crypto);
            if (EncryptedWrappingKey != null)
            {
                EncryptedWrappingKey.Value = EncryptedWrappingKey.LockAsString(crypto);
            }
            if (EncryptedOrganizationKey != null && Organization?.PublicKey != null)
            {
                EncryptedOrganizationKey = EncryptionService.CreateEncryptedAesKey(Organization.PublicKey, newPassphraseKey);
            }
        }

        /// <summary>
        /// Unlocks a group of this user that is still locked, through a membership whose holder is
        /// unlocked.
        /// </summary>
        public void UnlockKeyHolder(IKeyHolder keyHolder, CancellationToken cancellationToken)
        {
            if (keyHolder.Unlocked)
            {
                return;
            }

            var membership = KeyHolders.OfType<IGroupMember>()
                .Where(member => member.Unlocked)
                .SelectMany(member => member.GroupMemberships)
                .FirstOrDefault(m => m.GroupId == keyHolder.Id);
            if (membership == null)
            {
                throw new KeyHolderNotFoundException();
            }

            var member = (IGroupMember)membership.KeyHolder;
            membership.Unlock(member.EncryptedPrivateKey, member.EncryptedKeys?.SingleOrDefault(Encryption.KeyType.GROUP_MEMBERSHIP), cancellationToken);
        }

        /// <summary>
        /// Throws when the record lacks what an unexpired user needs to be unlocked.
        /// </summary>
        public void AssertCompleteness(KeyServerUser ksUser)
        {
            if (KeyExpired)
            {
                return;
            }

            if (Id == null || Salt == null || KdfIterations <= 0 || PublicKey == null || EncryptedPrivateKey == null || EncryptedAesKey == null)
            {
                Log.Core.Error("Incomplete user record " + ksUser.Id);
                throw new UserInvalidException();
            }
        }

        public void Merge(IUser otherUser, CancellationToken cancellationToken)
        {
            var other = (User)otherUser;
            RaiseUserWillChange();
            Merge((GroupMember)other, cancellationToken);

            firstname = other.Firstname;
            lastname = other.Lastname;
            email = other.Email;
            Country = other.Country;
            Salt = other.Salt;
            KdfIterations = other.KdfIterations;
            AccountType = other.AccountType;
            KeyExpired = other.KeyExpired;
            PasswordExpired = other.PasswordExpired;
            Verified = other.Verified;
            Policies = other.Policies;
            EncryptedOrganizationKey = other.EncryptedOrganizationKey;
            Organization = other.Organization ?? Organization;
            RaiseUserDidChange();
        }

        public override string ToString()
        {
            return $"{nameof(User)}(Id = {Id})";
        }
    }
}
