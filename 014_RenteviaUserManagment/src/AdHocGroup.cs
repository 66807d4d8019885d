/*
 * An ad hoc group adds a Hash to the base group, and CalculateHash derives such a hash from key
 * holder IDs so the same holders give the same value whatever order they come in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rentevia.Common.Encrypting;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IUserManagment;

namespace Rentevia.UserManagment
{
    public class AdHocGroup : AbstractGroup, IAdhocGroup
    {
        public string Hash { get; set; }

        public AdHocGroup(string id, string hash, IRsaPublicKey publicKey, IEncryptedRsaPrivateKey encryptedPrivateKey, IEncryptedAesKey encryptedAesKey, IAesKey membershipKey, IEncryptionService encryptionService)
            : base(id, publicKey, encryptedPrivateKey, encryptedAesKey, membershipKey, encryptionService)
        {
            Hash = hash;
        }

        #region Static

        public static string CalculateHash(List<string> keyHolderIds)
        {
            // Sorts the caller's list in place by ordinal comparison, so ["b","a"] becomes
            // ["a","b"] and is concatenated to "ab" before UTF-8 encoding, hashing and Base64.
            keyHolderIds.Sort((id1, id2) => string.Compare(id1, id2, StringComparison.Ordinal));
            var concatenatedIds = string.Empty;

            foreach (var keyHolderId in keyHolderIds)
            {
                concatenatedIds += keyHolderId;
            }

            var data = System.Text.Encoding.UTF8.GetBytes(concatenatedIds);
            var sha256 = CipherUtils.SHA256(data);
            var hash = Convert.ToBase64String(sha256);

            return hash;
        }
        #endregion
    }
}
