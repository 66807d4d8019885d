/*
 * Four tiers, each with a Local twin, then Unknown last.
 */
namespace Rentevia.Core.UserManagement
{
    public enum AccountType
    {
        Free, Personal, Business, CompanyAdmin, LocalFree, LocalPersonal, LocalBusiness, LocalCompanyAdmin, Unknown
    }
}
