/*
 * Holds a group's identity, key material and membership lists, and unlocks the keys in a chain:
 * the caller's RSA private key unlocks the encrypted membership key, the membership key unlocks
 * the group's RSA private key, and that private key unlocks the group's AES key. The constructor
 * starts both membership lists empty so callers can add to them at once.
 */
using System.Collections.Generic;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IUserManagment;

namespace Rentevia.UserManagment
{
    public abstract class AbstractGroup : IGroup
    {
        public IEncryptionService EncryptionService { get; set; }

        public string Id { get; set; }
        public IRsaPublicKey PublicKey { get; set; }
        public IEncryptedRsaPrivateKey EncryptedPrivateKey { get; set; }

        public IEncryptedAesKey EncryptedAesKey { get; set; }

        public List<IGroupMembership> GroupMemberships { get; set; }

        /// <summary>
        /// Always true with no setter, so every group reports joining other groups as forbidden.
        /// </summary>
        public bool JoinGroupsForbidden
        {
            get { return true; }
        }

        public bool IsOwnedByCurrentKeyHolder { get; set; }

        public List<IGroupMembership> GroupMembers { get; set; }

        public IAesKey MembershipKey
        {
            get;
            set;
        }

        public IOrganization ParentOrganization { get; set; }

        protected AbstractGroup(string id, IRsaPublicKey publicKey, IEncryptedRsaPrivateKey encryptedPrivateKey, IEncryptedAesKey encryptedAesKey, IAesKey membershipKey, IEncryptionService encryptionService)
        {
            Id = id;
            PublicKey = publicKey;
            EncryptedPrivateKey = encryptedPrivateKey;
            EncryptedAesKey = encryptedAesKey;
            MembershipKey = membershipKey;
            EncryptionService = encryptionService;

            GroupMembers = new List<IGroupMembership>();
            GroupMemberships = new List<IGroupMembership>();
        }

        public void UnlockPrivateKey(IEncryptedRsaPrivateKey privateKey, IEncryptedAesKey encryptedMemberShipKey)
        {
            var provider = EncryptionService.GetRsaCryptoProvider(privateKey);
            encryptedMemberShipKey.Unlock(provider);
            // Stored before the next two unlocks because the AES provider below is built from
            // MembershipKey.
            MembershipKey = encryptedMemberShipKey;

            // Unlock private key with membership key and encrypted aes key with private key
            EncryptedPrivateKey.Unlock(EncryptionService.GetAesCryptoProvider(MembershipKey));
            // Runs after the private key is unlocked, since its RSA provider is built from
            // EncryptedPrivateKey.
            EncryptedAesKey.Unlock(EncryptionService.GetRsaCryptoProvider(EncryptedPrivateKey));
        }
    }
}
