/*
 * Converts AccountType values to and from fixed string codes, and maps each type to a fixed
 * display-name string. FromString and ToString are inverses for the eight known types. Both fall
 * back to an unknown case, so an unrecognized code and AccountType.Unknown map to each other.
 */
namespace Rentevia.Core.UserManagement
{
    public static class AccountTypeHelper
    {
        /// <summary>
        /// These codes are the only inputs FromString recognizes. Matching is exact and
        /// case-sensitive, so a code with different casing or surrounding spaces parses as Unknown.
        /// </summary>
        private const string FreeTypeString = "account-type-1";
        private const string PersonalTypeString = "account-type-2";
        private const string BusinessTypeString = "account-type-3";
        private const string CompanyAdminTypeString = "account-type-4";
        private const string LocalFreeTypeString = "account-type-5";
        private const string LocalPersonalTypeString = "account-type-6";
        private const string LocalBusinessTypeString = "account-type-7";
        private const string LocalCompanyAdminTypeString = "account-type-8";
        /// <summary>
        /// ToString writes this for any type without its own code. FromString has no case for it
        /// and reaches Unknown through its default branch.
        /// </summary>
        private const string UnknownTypeString = "account-type-unknown";

        /// <summary>
        /// Extension method; any enum value without a case, including Unknown, yields the unknown
        /// display-name string.
        /// </summary>
        public static string DisplayName(this AccountType accountType)
        {
            switch (accountType)
            {
                case AccountType.Free:
                    return "account-type-name-1";
                case AccountType.Personal:
                    return "account-type-name-2";
                case AccountType.Business:
                    return "account-type-name-3";
                case AccountType.CompanyAdmin:
                    return "account-type-name-4";
                case AccountType.LocalFree:
                    return "account-type-name-5";
                case AccountType.LocalPersonal:
                    return "account-type-name-6";
                case AccountType.LocalBusiness:
                    return "account-type-name-7";
                case AccountType.LocalCompanyAdmin:
                    return "account-type-name-8";
                default:
                    return "account-type-name-unknown";
            }
        }

        public static AccountType FromString(string typeString)
        {
            // A null string matches no case and falls to the default, so null input returns
            // Unknown rather than throwing.
            switch (typeString)
            {
                case FreeTypeString:
                    return AccountType.Free;
                case PersonalTypeString:
                    return AccountType.Personal;
                case BusinessTypeString:
                    return AccountType.Business;
                case CompanyAdminTypeString:
                    return AccountType.CompanyAdmin;
                case LocalFreeTypeString:
                    return AccountType.LocalFree;
                case LocalPersonalTypeString:
                    return AccountType.LocalPersonal;
                case LocalBusinessTypeString:
                    return AccountType.LocalBusiness;
                case LocalCompanyAdminTypeString:
                    return AccountType.LocalCompanyAdmin;
                default:
                    return AccountType.Unknown;
            }
        }

        /// <summary>
        /// Because this static method is named ToString, it must be called through the class as
        /// AccountTypeHelper.ToString(type). Calling ToString on an AccountType value uses the
        /// enum's own ToString and returns the member name instead. Example: Business gives
        /// "account-type-3".
        /// </summary>
        public static string ToString(AccountType type)
        {
            switch (type)
            {
                case AccountType.Free:
                    return FreeTypeString;
                case AccountType.Personal:
                    return PersonalTypeString;
                case AccountType.Business:
                    return BusinessTypeString;
                case AccountType.CompanyAdmin:
                    return CompanyAdminTypeString;
                case AccountType.LocalFree:
                    return LocalFreeTypeString;
                case AccountType.LocalPersonal:
                    return LocalPersonalTypeString;
                case AccountType.LocalBusiness:
                    return LocalBusinessTypeString;
                case AccountType.LocalCompanyAdmin:
                    return LocalCompanyAdminTypeString;
                default:
                    return UnknownTypeString;
            }
        }
    }
}
