using System;
using Rentevia.Core;
using Rentevia.Desktop.Exceptions;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// What the virtual drive tells the desktop program: the drive came and went, and the
    /// requests it could not serve as the user meant them.
    /// </summary>
    public interface IFileSystemDelegate
    {
        void OnVolumeMounted();

        void OnVolumeUnmounted();

        void OnItemFailedToCreateInRoot(string virtualPath, string processName, bool isDirectory);

        void OnProviderRestrictionViolation(ProviderRestrictionViolationException violationException);

        void OnDelayedWriteFailed(string virtualPath);

        void OnFileSystemException(Exception exception, DebugLevel level);
    }
}
