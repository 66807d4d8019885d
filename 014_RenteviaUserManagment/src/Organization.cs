using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IUserManagment;
using Rentevia.Resources;

namespace Rentevia.UserManagment
{
    public class Organization : IOrganization
    {
        
        public string Id { get; set; }
        public IRsaPublicKey PublicKey { get; set; }
        public IEncryptionService EncryptionService { get; set; }

        public IEncryptedRsaPrivateKey EncryptedPrivateKey { get; set; }

        public IEncryptedAesKey EncryptedAesKey { get; set; }

        public IOrganization ParentOrganization { get; set; }

        public List<IGroupMembership> GroupMemberships { get; set; }

        public string Name { get; set; }
        public List<IUser> Users { get; set; }

        /// <summary>
        /// Users, Salt, KdfIterations and the encrypted keys are not set here and must be assigned
        /// before Unlock.
        /// </summary>
        public Organization(string id, string name, IRsaPublicKey publicKey, IEncryptionService encryptionService)
        {
            Id = id;
            Name = name;
            PublicKey = publicKey;
            EncryptionService = encryptionService;

        }

        #region Password

        /// <summary>
        /// Unlocks the organization with password.
        /// </summary>
        /// <param name="password">The password.</param>
        public void Unlock(System.Security.SecureString password, CancellationToken ctoken)
        {
            var provider = default(ISecAesCryptoServiceProvider);

            try
            {
                // Derived from the password, Salt and KdfIterations; all three must match to open
                // the private key.
                provider = EncryptionService.GetAesCryptoProvider(password, Salt, KdfIterations);
            }
            catch (Exception)
            {
                // Any failure here is reported as a wrong password; failures in the later unlock
                // steps propagate unchanged.
                throw new Exception(Error.ValidationError_WrongPassword);
            }

            Unlock(provider);
        }

        private void Unlock(ISecAesCryptoServiceProvider provider)
        {
            // Unlock organization with password key crypto provider
            EncryptedPrivateKey.Unlock(provider);

            // Unlock organization key with organization rsa crypto provider
            var rsaProvider = EncryptionService.GetRsaCryptoProvider(EncryptedPrivateKey);
            // Reused below for the users' organization keys.
            EncryptedAesKey.Unlock(rsaProvider);

            // Try to unlock the organization access keys if you have the right to do so
            foreach (var user in Users.Where(user => user.EncryptedOrganizationKey != null))
            {
                try
                {
                    // A key that fails to open leaves only that user locked; the loop goes on with
                    // the rest.
                    user.EncryptedOrganizationKey.Unlock(rsaProvider);
                    user.Unlock(user.EncryptedOrganizationKey);
                }
                catch (Exception)
                {
                    // Just ignore it.
                }
            }
        }

        /// <summary>
        /// Used for password authentication, this key ist used to generate the organization password crypto provider
        /// </summary>
        public byte[] Salt {get; set;}
        /// <summary>
        /// Used for password authentication, this value is used to generate the organization password crypto provider
        /// </summary>
        public int KdfIterations { get; set; }
        #endregion
    }
}
