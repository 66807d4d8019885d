/*
 * Group that is itself a key holder, with a membership AES key, owner flag and members;
 * UnlockPrivateKey takes an encrypted RSA private key and an encrypted membership key.
 */
using System.Collections.Generic;
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.IUserManagment
{
    public interface IGroup : IGroupMemberKeyHolder
    {
        IAesKey MembershipKey { get; set; }

        bool IsOwnedByCurrentKeyHolder { get; set; }

        List<IGroupMembership> GroupMembers { get; set; }

        void UnlockPrivateKey(IEncryptedRsaPrivateKey privateKey, IEncryptedAesKey encryptedMemberShipKey);
    }
}
