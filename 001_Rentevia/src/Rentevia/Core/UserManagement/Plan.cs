/*
 * Five plan tiers from Free to Enterprise, then Unknown last.
 */
namespace Rentevia.Core.UserManagement
{
    public enum Plan
    {
        Free, Personal, Business, Company, Enterprise, Unknown
    }
}
