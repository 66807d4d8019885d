using Rentevia.Core.UserManagement;

namespace Rentevia.Core.Models
{
    /// <summary>
    /// The account types a local key file can carry, as the key server writes them: a local
    /// user, or with a valid licence a team member or a read-only guest.
    /// </summary>
    public static class Account
    {
        public static readonly string AccountType_LocalUser = AccountTypeHelper.ToString(AccountType.LocalFree);

        public static readonly string AccountType_TeamMember = AccountTypeHelper.ToString(AccountType.LocalBusiness);

        public static readonly string AccountType_Guest = AccountTypeHelper.ToString(AccountType.LocalPersonal);
    }
}
