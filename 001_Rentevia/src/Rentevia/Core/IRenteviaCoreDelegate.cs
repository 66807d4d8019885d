/*
 * Four callbacks: before and after a user change, each with a context, settings changed, and
 * connection state changed.
 */
namespace Rentevia.Core
{
    public interface IRenteviaCoreDelegate
    {
        void OnUserWillChange(UserChangedContext userChangedContext);
        void OnUserDidChange(UserChangedContext userChangedContext);
        void OnSettingsChanged();
        void OnRenteviaConnectionStateChanged(ConnectionState connectionState);
    }
}
