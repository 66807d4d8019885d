using System;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Desktop;
using Rentevia.Desktop.Locations;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Callbacks from the file system to the desktop app. The failure handlers get a completion
    /// action that receives the recovery context.
    /// </summary>
    public interface IRenteviaDesktopDelegate : IRenteviaBaseDelegate, IRenteviaCoreDelegate, IFileSystemDelegate
    {
        void OnMountFailed(Exception exception, Action<MountingFailureRecoveryContext> completionHandler);

        void OnUnmountVolumeFailed(Exception exception, Action<MountingFailureRecoveryContext> completionHandler);

        void OnNoLocationDefined();

        /// <summary>
        /// Async so that session teardown can be awaited.
        /// </summary>
        Task OnSessionEnd();

        Task OnSessionStarted();

        void OnRemountRequired(LocationChangedEventArgs eventArgs);

        void OnLocationMissing(LocationMissingEventArgs eventArgs);
    }
}
