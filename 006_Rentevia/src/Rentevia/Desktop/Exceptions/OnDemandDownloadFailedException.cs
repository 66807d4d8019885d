/*
 * Abstract base for on-demand download failures that records whether the target is a directory, so
 * subclasses can word their message for a file or a folder.
 */
namespace Rentevia.Desktop.Exceptions
{
    public abstract class OnDemandDownloadFailedException:OnDemandException
    {
        protected readonly bool IsDirectory;

        protected OnDemandDownloadFailedException(string providerName, bool isDirectory) : base(providerName)
        {
            IsDirectory = isDirectory;
        }
    }
}
