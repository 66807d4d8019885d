/*
 * Observable user that holds identity, salt and KDF iterations, an encrypted organization key and
 * policies, with passphrase checking, changing and unlocking. Read-only properties expose
 * permissions, limits such as root folder count and minimum password length, and account type
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using System.Security;
using System.Threading;

namespace Rentevia.Core.IUserManagment
{
    public interface IUser : INotifyPropertyChanged, IGroupMemberKeyHolder
    {
        String Firstname { get; set; }
        String Lastname { get; set; }
        String Email { get; set; }
        byte[] Salt { get; set; }
        int KdfIterations { get; set; }

        bool CheckPassphrase(SecureString passphrase);

        void ChangePassphrase(SecureString oldPassphrase, SecureString newPassphrase);

        IAesKey GetPassphraseKey(SecureString passphrase);

        /// <summary>
        /// Unlock takes either an already derived passphrase key, such as one from
        /// GetPassphraseKey, or the raw passphrase with a cancellation token.
        /// </summary>
        void Unlock(IAesKey passphraseKey);

        void Unlock(SecureString passphraseKey, CancellationToken token);


        IEncryptedAesKey EncryptedOrganizationKey { get; set; }

        List<IPolicy> Policies { get; set; }

        /// <summary>
        /// These read-only permissions and limits sit beside the settable Policies list of
        /// key-value entries.
        /// </summary>
        bool FilenameEncryptionAllowed { get; }

        bool FilenameEncryptionRequired { get; }

        bool GroupCreationAllowed { get; }

        bool BusinessUseAllowed { get; }

        bool PasswordRememberAllowed { get; }

        int MaxRootFolders { get; }

        int PasswordLengthMin { get; }



        bool KeyExpired { get; set; }

        bool PasswordExpired { get; set; }



        /// <summary>
        /// AccountType is settable, while License and the Is flags below are read-only.
        /// </summary>
        AccountType AccountType { get; set; }

        String License { get; }

        bool IsFreeUser { get; }

        bool IsPersonal { get; }

        bool IsBusiness { get; }

        bool IsFreeOrPersonal { get; }

        bool IsAdmin { get; }



        bool Verified { get; set; }

        bool ForceMasterKey { get; }

        void SetOrganizationKey(SecureString newPassword);
    }
}
