namespace Rentevia.UserManagment
{
    #region

    using Rentevia.Core;
    using Rentevia.Core.IEncryption.IKeys;
    using Rentevia.Core.IUserManagment;

    #endregion

    /// <summary>
    ///     Represents a normal user group
    ///     <para />
    ///     Normal user groups can be displayed in the overview of the groups the user is member of as well as in the "discover"
    ///     view that shows all the groups that the user is not member of.
    /// </summary>
    public class RegularGroup : AbstractGroup, IRegularGroup
    {
        /// <summary>
        /// mName
        /// </summary>
        private string mName;

        /// <summary>
        /// mIsOwnedByCurrentKeyHolder
        /// </summary>
        private bool mIsOwnedByCurrentKeyHolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegularGroup"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="publicKey">The public key.</param>
        /// <param name="encryptedPrivateKey">The encrypted private key.</param>
        /// <param name="encryptedAesKey">The encrypted aes key.</param>
        /// <param name="membershipKey">The membership key.</param>
        /// <param name="encryptionService">The encryption service.</param>
        public RegularGroup(string id, string name, IRsaPublicKey publicKey, IEncryptedRsaPrivateKey encryptedPrivateKey, IEncryptedAesKey encryptedAesKey, IAesKey membershipKey, IEncryptionService encryptionService) : base(id, publicKey, encryptedPrivateKey, encryptedAesKey, membershipKey, encryptionService)
        {
            // The id and all key material go unchanged to AbstractGroup; only the display name is
            // kept here, stored without any check, so null is accepted.
            this.Name = name;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.mName; }
            set { this.mName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is owned by current key holder].
        /// </summary>
        /// <value><c>true</c> if [is owned by current key holder]; otherwise, <c>false</c>.</value>
        public bool IsOwnedByCurrentKeyHolder
        {
            // The constructor never sets this, so it reads false until a caller assigns it.
            get { return this.mIsOwnedByCurrentKeyHolder; }
            set { this.mIsOwnedByCurrentKeyHolder = value; }
        }
    }

}
