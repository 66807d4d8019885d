using System;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using Rentevia.Desktop.Locations;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Callbacks from the file system to the desktop app. The failure handlers get a completion
    /// action that receives the recovery context; a failed mount also gets the attempts so far.
    /// </summary>
    public interface IRenteviaDesktopDelegate : IRenteviaBaseDelegate, IRenteviaCoreDelegate, IFileSystemDelegate
    {
        void OnMountFailed(Exception exception, int mountAttempts, Action<MountingFailureRecoveryContext> completionHandler);

        void OnUnmountVolumeFailed(Exception exception, Action<MountingFailureRecoveryContext> completionHandler);

        void OnNoLocationDefined();

        void OnSessionEnd();

        void OnSessionStarted();

        void OnBusinessProviderUpgradeRequired(Plan plan, IDesktopLocation location);

        void OnRemountRequired(LocationChangedEventArgs eventArgs);

        void OnLocationMissing(LocationMissingEventArgs eventArgs);
    }
}
