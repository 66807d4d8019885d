/*
 * Two membership roles, OWNER and MEMBER; OWNER is the default value.
 */
namespace Rentevia.Core.UserManagement
{
    public enum GroupMembershipType
    {
        OWNER,
        MEMBER
    }
}
