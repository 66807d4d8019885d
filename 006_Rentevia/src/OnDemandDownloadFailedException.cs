/*
 * Turns a failed access to an on-demand path into one of three typed exceptions: cancelled,
 * provider not running, or offline. One TryCreate classifies an IOException by matching its native
 * error code against each subclass's NativeErrorCodes list. The other infers the cause from the
 * location's on-demand state, whether the sync app is running, and the elapsed time. Both give up
 * unless the path has a provider, and both let ForceCreate pick the subclass and message.
 */
using System;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Net45.Helpers;

public abstract class OnDemandDownloadFailedException : OnDemandException
{
    public abstract uint NativeErrorCode { get; }

    protected OnDemandDownloadFailedException(string message) : base(message)
    {
    }

    protected OnDemandDownloadFailedException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Returns false and leaves the out value null when the code matches no list or no provider
    /// loader owns the path.
    /// </summary>
    public static bool TryCreate(string path, System.IO.IOException ioException, out OnDemandDownloadFailedException onDemandException)
    {
        onDemandException = null;

        var errorCode = NativeMethods.GetCodeFromException(ioException);

        var isCancelled = OnDemandDownloadCancelledException.NativeErrorCodes.Contains(errorCode);
        var notRunning = OnDemandNotRunningException.NativeErrorCodes.Contains(errorCode);
        var isOffline = OnDemandOfflineException.NativeErrorCodes.Contains(errorCode);

        if (!isCancelled && !notRunning && !isOffline)
        {
            return false;
        }

        var provider = DesktopLocationManager.Instance.GetProviderLoaderForPhysicalPath(path);
        if (provider == null)
        {
            return false;
        }

        // isOffline is not passed on: any matched code that is neither cancelled nor not-running
        // falls through to the offline branch.
        onDemandException = ForceCreate(path, provider, isCancelled, notRunning, ioException);
        return true;
    }

    /// <summary>
    /// Succeeds only when the path's location has a provider and the entry is still Online, meaning
    /// it was not fetched.
    /// </summary>
    public static bool TryCreate(string path, Exception innerException, DateTime startDateTime, out OnDemandDownloadFailedException onDemandException)
    {
        onDemandException = null;

        var location = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
        if (location?.Provider == null)
        {
            return false;
        }

        if (location.GetOnDemandState(path) != OnDemandState.Online)
        {
            return false;
        }

        var notRunning = !location.Provider.IsSyncAppRunning();

        // A failure more than one second after startDateTime is passed as isCancelled and becomes
        // the cancelled exception. For example, 1.5 s elapsed gives cancelled, while 0.4 s gives
        // not-running or offline.
        var isTimeout = DateTime.UtcNow - startDateTime > TimeSpan.FromSeconds(1);

        onDemandException = ForceCreate(path, location.Provider, isTimeout, notRunning, innerException);
        return true;
    }

    [NotNull]
    private static OnDemandDownloadFailedException ForceCreate(string path, AbstractProviderLoader provider, bool isCancelled, bool notRunning, Exception innerException)
    {
        OnDemandDownloadFailedException onDemandException;

        if (isCancelled)
        {
            onDemandException = new OnDemandDownloadCancelledException(innerException);
        }
        else
        {
            // The folder-or-file choice of message comes from the file name alone, through the
            // header-filename check.
            var isDirectory = FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(path));
            var providerName = provider.GetName();

            if (notRunning)
            {
                onDemandException = new OnDemandNotRunningException(providerName, isDirectory, innerException);
            }
            else
            {
                onDemandException = new OnDemandOfflineException(isDirectory, innerException);
            }
        }

        return onDemandException;
    }
}
