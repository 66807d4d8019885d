/*
 * Adds a user-only reset and a session-only reset on top of IResettable.
 */
namespace Fenvivia.Common.Storage.Settings
{
    public interface IPartialResettable : IResettable
    {
        void ResetUser();

        void ResetSession();
    }
}
