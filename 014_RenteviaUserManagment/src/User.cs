namespace Rentevia.UserManagment
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Security;
    using System.Threading;
    using Rentevia.Core;
    using Rentevia.Core.IEncryption;
    using Rentevia.Core.IEncryption.IKeys;
    using Rentevia.Core.IUserManagment;
    using GalaSoft.MvvmLight;

    #endregion

    /// <summary>
    /// Concrete Implementation of the <see cref="IUser" /> interface
    /// </summary>
    public class User : ObservableObject, IUser
    {
        /// <summary>
        /// mPolicies
        /// </summary>
        private List<IPolicy> mPolicies;

        /// <summary>
        /// mAccountType
        /// </summary>
        private AccountType mAccountType;

        /// <summary>
        /// mEncryptionService
        /// </summary>
        private IEncryptionService mEncryptionService;

        /// <summary>
        /// mId
        /// </summary>
        private string mId;

        /// <summary>
        /// mPublicKey
        /// </summary>
        private IRsaPublicKey mPublicKey;

        /// <summary>
        /// mEncryptedPrivateKey
        /// </summary>
        private IEncryptedRsaPrivateKey mEncryptedPrivateKey;

        /// <summary>
        /// mEncryptedAesKey
        /// </summary>
        private IEncryptedAesKey mEncryptedAesKey;

        /// <summary>
        /// mEncryptedOrganizationKey
        /// </summary>
        private IEncryptedAesKey mEncryptedOrganizationKey;

        /// <summary>
        /// mGroupMemberships
        /// </summary>
        private List<IGroupMembership> mGroupMemberships;

        /// <summary>
        /// mFirstname
        /// </summary>
        private string mFirstname;

        /// <summary>
        /// mLastname
        /// </summary>
        private string mLastname;

        /// <summary>
        /// mEmail
        /// </summary>
        private string mEmail;

        /// <summary>
        /// mParentOrganization
        /// </summary>
        private IOrganization mParentOrganization;

        /// <summary>
        /// mSalt
        /// </summary>
        private byte[] mSalt;

        /// <summary>
        /// mKdfIterations
        /// </summary>
        private int mKdfIterations;

        /// <summary>
        /// mKeyExpired
        /// </summary>
        private bool mKeyExpired;

        /// <summary>
        /// mPasswordExpired
        /// </summary>
        private bool mPasswordExpired;

        /// <summary>
        /// mVerified
        /// </summary>
        private bool mVerified;

        /// <summary>
        /// Initializes a new instance of the <see cref="User" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="publicKey">The public key.</param>
        /// <param name="firstName">The first name.</param>
        /// <param name="lastName">The last name.</param>
        /// <param name="email">The email.</param>
        /// <param name="encryptionService">The encryption service.</param>
        public User(string id, IRsaPublicKey publicKey, string firstName, string lastName, string email, IEncryptionService encryptionService)
        {
            // The constructor only stores these values. Policies, Salt, KdfIterations,
            // ParentOrganization and the encrypted keys stay unset and must be assigned before the
            // policy flags, passphrase checks or unlocking are used.
            this.Id = id;
            this.PublicKey = publicKey;
            this.Firstname = firstName;
            this.Lastname = lastName;
            this.Email = email;
            this.EncryptionService = encryptionService;

            // The derived flags have no setters of their own, so this handler re-raises their
            // change notifications whenever the source property is assigned through Set. MVVM
            // Light's Set raises nothing when the new value equals the old one. For a list that
            // means reassigning the same instance, or changing it in place, updates no binding.
            this.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == this.GetPropertyName(() => this.Policies))
                {
                    this.RaisePropertyChanged(() => this.FilenameEncryptionAllowed);
                    this.RaisePropertyChanged(() => this.FilenameEncryptionRequired);
                    this.RaisePropertyChanged(() => this.ForceMasterKey);
                    this.RaisePropertyChanged(() => this.JoinGroupsForbidden);
                    this.RaisePropertyChanged(() => this.GroupCreationAllowed);
                    this.RaisePropertyChanged(() => this.BusinessUseAllowed);
                    this.RaisePropertyChanged(() => this.PasswordRememberAllowed);
                    this.RaisePropertyChanged(() => this.MaxRootFolders);
                    this.RaisePropertyChanged(() => this.PasswordLengthMin);
                }

                if (e.PropertyName == this.GetPropertyName(() => this.AccountType))
                {
                    this.RaisePropertyChanged(() => this.License);
                    this.RaisePropertyChanged(() => this.IsFreeUser);
                    this.RaisePropertyChanged(() => this.IsBusiness);
                    this.RaisePropertyChanged(() => this.IsAdmin);
                }
            };
        }

        #region Properties

        /// <summary>
        /// Gets or sets the encryption service.
        /// </summary>
        /// <value>The encryption service.</value>
        public IEncryptionService EncryptionService
        {
            get { return this.mEncryptionService; }
            set { this.mEncryptionService = value; }
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public string Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        /// <summary>
        /// Gets or sets the public key.
        /// </summary>
        /// <value>The public key.</value>
        public IRsaPublicKey PublicKey
        {
            get { return this.mPublicKey; }
            set { this.mPublicKey = value; }
        }

        /// <summary>
        /// Gets or sets the encrypted private key.
        /// </summary>
        /// <value>The encrypted private key.</value>
        public IEncryptedRsaPrivateKey EncryptedPrivateKey
        {
            get { return this.mEncryptedPrivateKey; }
            set { this.mEncryptedPrivateKey = value; }
        }

        /// <summary>
        /// Gets or sets the encrypted aes key.
        /// </summary>
        /// <value>The encrypted aes key.</value>
        public IEncryptedAesKey EncryptedAesKey
        {
            get { return this.mEncryptedAesKey; }
            set { this.mEncryptedAesKey = value; }
        }

        /// <summary>
        /// Gets or sets the encrypted organization key.
        /// </summary>
        /// <value>The encrypted organization key.</value>
        public IEncryptedAesKey EncryptedOrganizationKey
        {
            get { return this.mEncryptedOrganizationKey; }
            set { this.mEncryptedOrganizationKey = value; }
        }

        /// <summary>
        /// Gets or sets the group memberships.
        /// </summary>
        /// <value>The group memberships.</value>
        public List<IGroupMembership> GroupMemberships
        {
            get { return this.mGroupMemberships; }
            set { this.mGroupMemberships = value; }
        }

        /// <summary>
        /// Gets or sets the firstname.
        /// </summary>
        /// <value>The firstname.</value>
        public string Firstname
        {
            get { return this.mFirstname; }
            set { this.mFirstname = value; }
        }

        /// <summary>
        /// Gets or sets the lastname.
        /// </summary>
        /// <value>The lastname.</value>
        public string Lastname
        {
            get { return this.mLastname; }
            set { this.mLastname = value; }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            get { return this.mEmail; }
            set { this.mEmail = value; }
        }

        /// <summary>
        /// Gets or sets the parent organization.
        /// </summary>
        /// <value>The parent organization.</value>
        public IOrganization ParentOrganization
        {
            get { return this.mParentOrganization; }
            set { this.mParentOrganization = value; }
        }

        /// <summary>
        /// Gets or sets the policies.
        /// </summary>
        /// <value>The policies.</value>
        public List<IPolicy> Policies
        {
            get { return this.mPolicies; }
            // Going through Set is what triggers the constructor's handler; assigning the field
            // directly would leave every policy-derived flag stale in bindings.
            set { this.Set(() => this.Policies, ref this.mPolicies, value); }
        }

        /// <summary>
        /// Gets a value indicating whether [filename encryption allowed].
        /// </summary>
        /// <value><c>true</c> if [filename encryption allowed]; otherwise, <c>false</c>.</value>
        public bool FilenameEncryptionAllowed
        {
            get
            {
                // A missing policy means allowed. A null list throws here, and SingleOrDefault
                // throws InvalidOperationException if two policies share the key. The same holds
                // for the other lookups that do not check for null.
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281603));
                return policy == null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [filename encryption required].
        /// </summary>
        /// <value><c>true</c> if [filename encryption required]; otherwise, <c>false</c>.</value>
        public bool FilenameEncryptionRequired
        {
            get
            {
                // Only the key's presence counts; the policy's value is never read.
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281703));
                return policy != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [force master key].
        /// </summary>
        /// <value><c>true</c> if [force master key]; otherwise, <c>false</c>.</value>
        public bool ForceMasterKey
        {
            get
            {
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281692));
                return policy != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [join groups forbidden].
        /// </summary>
        /// <value><c>true</c> if [join groups forbidden]; otherwise, <c>false</c>.</value>
        public bool JoinGroupsForbidden
        {
            get
            {
                // This flag returns false instead of throwing when policies have not been loaded
                // yet.
                if (this.Policies == null)
                {
                    return false;
                }

                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281771));
                return policy != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [group creation allowed].
        /// </summary>
        /// <value><c>true</c> if [group creation allowed]; otherwise, <c>false</c>.</value>
        public bool GroupCreationAllowed
        {
            get
            {
                // Presence alone forbids group creation, whatever the policy's value.
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281783));
                return policy == null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [business use allowed].
        /// </summary>
        /// <value><c>true</c> if [business use allowed]; otherwise, <c>false</c>.</value>
        public bool BusinessUseAllowed
        {
            get
            {
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281745));
                return policy == null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [password remember allowed].
        /// </summary>
        /// <value><c>true</c> if [password remember allowed]; otherwise, <c>false</c>.</value>
        public bool PasswordRememberAllowed
        {
            get
            {
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281844));
                return policy == null;
            }
        }

        /// <summary>
        /// Gets the max root folders.
        /// </summary>
        /// <value>The max root folders.</value>
        public int MaxRootFolders
        {
            get
            {
                // No policy, or one with a null value, means no limit, reported as int.MaxValue.
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281810));
                if (policy == null)
                {
                    return int.MaxValue;
                }

                if (policy.Value == null)
                {
                    return int.MaxValue;
                }

                // int.Parse uses the current culture. It throws FormatException for text that is
                // not a number and OverflowException outside the int range. For example, a value
                // of "5" gives 5.
                return int.Parse(policy.Value);
            }
        }

        /// <summary>
        /// Gets the minimum length of the password.
        /// </summary>
        /// <value>The minimum length of the password.</value>
        public int PasswordLengthMin
        {
            get
            {
                // Without the policy, or with a null value, the minimum falls back to 1.
                var policy = this.Policies.SingleOrDefault(p => p.Key == StringResources.GetResourceString(-792281916));
                if (policy == null)
                {
                    return 1;
                }

                if (policy.Value == null)
                {
                    return 1;
                }

                // Parsed the same way as MaxRootFolders, so the same exceptions apply; "8" gives
                // 8.
                return int.Parse(policy.Value);
            }
        }

        /// <summary>
        /// Gets or sets the salt.
        /// </summary>
        /// <value>The salt.</value>
        public byte[] Salt
        {
            get { return this.mSalt; }
            set { this.mSalt = value; }
        }

        /// <summary>
        /// Gets or sets the kdf iterations.
        /// </summary>
        /// <value>The kdf iterations.</value>
        public int KdfIterations
        {
            get { return this.mKdfIterations; }
            set { this.mKdfIterations = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [key expired].
        /// </summary>
        /// <value><c>true</c> if [key expired]; otherwise, <c>false</c>.</value>
        public bool KeyExpired
        {
            get { return this.mKeyExpired; }
            set { this.mKeyExpired = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [password expired].
        /// </summary>
        /// <value><c>true</c> if [password expired]; otherwise, <c>false</c>.</value>
        public bool PasswordExpired
        {
            get { return this.mPasswordExpired; }
            set { this.mPasswordExpired = value; }
        }

        /// <summary>
        /// Gets or sets the account type.
        /// </summary>
        /// <value>The type of the account.</value>
        public AccountType AccountType
        {
            get { return this.mAccountType; }

            // Assigning a different type re-raises License, IsFreeUser, IsBusiness and IsAdmin
            // through the constructor's handler.
            set { this.Set(() => this.AccountType, ref this.mAccountType, value); }
        }

        /// <summary>
        /// Gets the license name.
        /// </summary>
        /// <value> Gets the License type as string</value>
        public string License
        {
            get
            {
                // Enum.GetName returns null for a value that is not a defined AccountType member,
                // and Replace then throws NullReferenceException. For a defined member, a name
                // like A_B reads as "A B".
                return Enum.GetName(typeof(AccountType), this.AccountType).Replace('_', ' ');
            }
        }

        /// <summary>
        /// Gets a value indicating this user is free user.
        /// </summary>
        /// <value><c>true</c> if [is free user]; otherwise, <c>false</c>.</value>
        public bool IsFreeUser
        {
            get
            {
                return this.AccountType == AccountType.FreeUser || this.AccountType == AccountType.FreeUserCorporateDesktop;
            }
        }

        /// <summary>
        /// Gets a value indicating this user is personal user.
        /// </summary>
        /// <value><c>true</c> if [is personal]; otherwise, <c>false</c>.</value>
        public bool IsPersonal
        {
            get
            {
                return this.AccountType == AccountType.PersonalUser || this.AccountType == AccountType.UnLimitedUser;
            }
        }

        /// <summary>
        /// Gets a value indicating this user is FreeUser or PersonalUser.
        /// </summary>
        /// <value><c>true</c> if [is free or personal]; otherwise, <c>false</c>.</value>
        public bool IsFreeOrPersonal
        {
            get
            {
                return this.IsFreeUser || this.IsPersonal;
            }
        }

        /// <summary>
        /// Gets a value indicating this user is business user.
        /// </summary>
        /// <value><c>true</c> if [is business]; otherwise, <c>false</c>.</value>
        public bool IsBusiness
        {
            get
            {
                return this.AccountType == AccountType.BusinessUser || this.AccountType == AccountType.UnCorporateUser;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is admin].
        /// </summary>
        /// <value><c>true</c> if [is admin]; otherwise, <c>false</c>.</value>
        public bool IsAdmin
        {
            get { return this.AccountType == AccountType.Admin || this.AccountType == AccountType.AccountManager; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [verified].
        /// </summary>
        /// <value><c>true</c> if [verified]; otherwise, <c>false</c>.</value>
        public bool Verified
        {
            get { return this.mVerified; }
            set { this.mVerified = value; }
        }

        #endregion Properties

        /// <summary>
        /// Creates and sets an encrypted organization key for this user using the public key of the organization
        /// </summary>
        /// <param name="newPassword">The new organization key use as base for the encryption.</param>
        public void SetOrganizationKey(SecureString newPassword)
        {
            // The key comes from the given passphrase with this user's Salt and KdfIterations, so
            // both must already be loaded.
            IAesKey passphraseKey = this.GetPassphraseKey(newPassword);
            // What the organization receives is that passphrase-derived key itself, encrypted
            // under its public key. ParentOrganization must be set or this throws.
            this.EncryptedOrganizationKey = this.EncryptionService.CreateEncryptedAesKey(this.ParentOrganization.PublicKey, passphraseKey);
        }

        /// <summary>
        /// Checks this user's passphrase.
        /// </summary>
        /// <param name="passphrase">The secure passphrase to use as base for the check.</param>
        /// <returns><c>true</c> if the passphrase is correct; <c>false</c> otherwise.</returns>
        public bool CheckPassphrase(SecureString passphrase)
        {
            try
            {
                // Building the provider sits inside the try, so a CryptographicException raised
                // there also counts as a wrong passphrase. Exceptions of any other type propagate
                // to the caller.
                ISecAesCryptoServiceProvider passphraseKey = this.EncryptionService.GetAesCryptoProvider(passphrase, this.Salt, this.KdfIterations);
                // Success is judged only by Unlock returning without a CryptographicException.
                this.EncryptedPrivateKey.Unlock(passphraseKey);
                return true;
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                Common.Tracing.TraceSourceExtensions.TraceWarning(Common.Tracing.TraceConfig.Default, e);
                return false;
            }
        }

        /// <summary>
        /// Changes the passphrase.
        /// </summary>
        /// <param name="oldPassphrase">The old passphrase.</param>
        /// <param name="newPassphrase">The new passphrase.</param>
        /// <exception cref="System.Exception">If the <paramref name="oldPassphrase"/> is not correct.</exception>
        public void ChangePassphrase(SecureString oldPassphrase, SecureString newPassphrase)
        {
            // The old passphrase is checked first, and that check runs Unlock on the private key
            // before it is re-encrypted below. A wrong passphrase throws a plain Exception
            // carrying a resource message.
            if (!this.CheckPassphrase(oldPassphrase))
            {
                throw new Exception(StringResources.GetResourceString(-792281660));
            }

            var keyToLock = this.EncryptedPrivateKey.Value;
            // The new passphrase is derived with the existing Salt and KdfIterations, which
            // nothing here changes, so both passphrases share one salt and iteration count. Only
            // the stored Value string is replaced.
            this.EncryptedPrivateKey.Value = this.EncryptedPrivateKey.LockAsString(this.EncryptionService.GetAesCryptoProvider(newPassphrase, this.Salt, this.KdfIterations));

            // update organization key if user need to hold it
            if (this.ForceMasterKey)
            {
                // The organization copy is rebuilt only when ForceMasterKey is set; otherwise
                // EncryptedOrganizationKey keeps its earlier value. This step runs after the
                // private key has been replaced, so a failure here leaves the new private key
                // value in place.
                this.SetOrganizationKey(newPassphrase);
            }
        }

        /// <summary>
        /// Gets the passphrase key.
        /// </summary>
        /// <param name="passphrase">The passphrase.</param>
        /// <returns>The key</returns>
        public IAesKey GetPassphraseKey(SecureString passphrase)
        {
            // Uses the same Salt and KdfIterations as the crypto provider that unlocks the private
            // key.
            var key = this.EncryptionService.GetAesKey(passphrase, this.Salt, this.KdfIterations);
            return key;
        }

        /// <summary>
        /// Unlocks this instance's RSA key and all AESKeys using the passphrase key.
        /// </summary>
        /// <param name="passphraseKey">The passphrase key.</param>
        public void Unlock(IAesKey passphraseKey)
        {
            // The key is already derived, so Salt and KdfIterations are not read here. Passing
            // CancellationToken.None means this unlock can never be cancelled.
            ISecAesCryptoServiceProvider cryptoProvider = this.EncryptionService.GetAesCryptoProvider(passphraseKey);

            this.Unlock(cryptoProvider, CancellationToken.None);
        }

        /// <summary>
        /// Unlocks the specified passphrase.
        /// </summary>
        /// <param name="passphrase">The passphrase.</param>
        /// <param name="token">If set to true the user unlock is interrupted</param>
        /// <exception cref="System.Security.Cryptography.CryptographicException">If the <paramref name="passphrase"/> is not correct.</exception>
        public void Unlock(SecureString passphrase, CancellationToken token)
        {
            ISecAesCryptoServiceProvider cryptoProvider = this.EncryptionService.GetAesCryptoProvider(passphrase, this.Salt, this.KdfIterations);
            // Checked once derivation returns and before any key is unlocked.
            token.ThrowIfCancellationRequested();
            this.Unlock(cryptoProvider, token);
        }

        /// <summary>
        /// Unlocks the group memberships.
        /// </summary>
        /// <param name="holder">The holder.</param>
        private void UnlockGroupMemberships(IGroupMemberKeyHolder holder, CancellationToken token)
        {
            // Each group is itself a key holder. Its private key is unlocked with the holder's
            // private key and the membership key, and the recursion then unlocks the groups that
            // group belongs to, depth first. An empty list does nothing.
            foreach (IGroupMembership groupMembership in holder.GroupMemberships)
            {
                groupMembership.Group.UnlockPrivateKey(holder.EncryptedPrivateKey, groupMembership.EncryptedMembershipKey);
                token.ThrowIfCancellationRequested();
                this.UnlockGroupMemberships(groupMembership.Group, token);
                token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Unlocks this instance's RSA key and all AESKeys using the passphrase key.
        /// </summary>
        /// <param name="cryptoProvider">The crypto provider.</param>
        /// <exception cref="System.Security.Cryptography.CryptographicException">If the <paramref name="cryptoProvider"/> is not correct.</exception>
        private void Unlock(ISecAesCryptoServiceProvider cryptoProvider, CancellationToken token)
        {
            // Order matters. The RSA provider is built from the private key once it is unlocked,
            // the AES key needs that provider, and the group memberships need the unlocked private
            // key. A wrong key throws CryptographicException here. A cancellation between steps
            // leaves the keys unlocked so far unlocked, since nothing is re-locked.
            this.EncryptedPrivateKey.Unlock(cryptoProvider);
            token.ThrowIfCancellationRequested();

            // unlock user's RSA private key
            ISecRsaCryptoServiceProvider rsaCryptoProvider = this.EncryptionService.GetRsaCryptoProvider(this.EncryptedPrivateKey);
            token.ThrowIfCancellationRequested();
            
            // unlock user's AES key
            this.EncryptedAesKey.Unlock(rsaCryptoProvider);
            token.ThrowIfCancellationRequested();

            // unlock groupmembership stuff
            this.UnlockGroupMemberships(this, token);
        }
    }
}
