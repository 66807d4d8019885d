/*
 * Nine account types: four tiers, the same four prefixed Local, then Unknown.
 */
namespace Rentevia.Core.UserManagement
{
    public enum AccountType
    {
        Free,
        Personal,
        Business,
        CompanyAdmin,
        LocalFree,
        LocalPersonal,
        LocalBusiness,
        LocalCompanyAdmin,
        Unknown
    }
}
