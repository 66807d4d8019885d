/*
 * Two membership roles; OWNER is 0 and therefore the default value.
 */
namespace Rentevia.Core.UserManagement
{
    public enum GroupMembershipType
    {
        OWNER, MEMBER
    }
}
