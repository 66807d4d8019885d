/*
 * Account tiers, with separate Local_ variants of Free, Personal and Business, plus Unknown.
 */
namespace Rentevia.Core.IUserManagment
{
    public enum AccountType
    {
        Free, Personal, Business,
        Company_Admin, Admin,
        Local_Free, Local_Personal, Local_Business,
        Unknown
    };
}
