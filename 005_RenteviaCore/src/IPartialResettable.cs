/*
 * Declares two separately callable reset operations, one named for user and one for session.
 */
namespace Rentevia.Core
{
    public interface IPartialResettable
    {
        void ResetUser();
        void ResetSession();
    }
}
