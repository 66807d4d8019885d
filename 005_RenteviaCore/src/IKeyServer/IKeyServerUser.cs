/*
 * Key server user record with names, email, encrypted organization key, salt and KDF iterations,
 * policies, account type, and expiry and verification flags; it inherits group memberships,
 * organization and key strings from IKeyServerGroupMemberKeyHolder.
 */
using System;
using System.Collections.Generic;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerUser : IKeyServerGroupMemberKeyHolder
    {
        String EncryptedOrganizationKeyString { get; set; }
        String Firstname { get; set; }
        String Lastname { get; set; }
        String Email { get; set; }
        String SaltString { get; set; }
        int KdfIterations { get; set; }

        List<IKeyServerPolicy> Policies { get; set; }

        bool KeyExpired { get; set; }

        bool Verified { get; set; }

        bool PasswordExpired { get; set; }

        String AccountType { get; set; }
    }
}
