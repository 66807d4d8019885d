using System.Threading;
using System.Threading.Tasks;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop
{
    /// <summary>
    /// Makes online-only files of a cloud client's on-demand folder locally available.
    /// </summary>
    public static class OnDemandHelper
    {
        /// <summary>
        /// Reading the placeholder to its end makes the sync client download it; the provider is
        /// then told the file was opened. An IO failure of the sync client is thrown as the
        /// matching on-demand exception.
        /// </summary>
        public static Task MakeFileLocalAsync(string physicalPath, AbstractProviderLoader provider, CancellationToken cancellationToken)
        {
            return Task.Run(async () =>
            {
                try
                {
                    using (var stream = File.Open(physicalPath, FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete))
                    {
                        await stream.CopyToAsync(System.IO.Stream.Null, 81920, cancellationToken);
                    }
                }
                catch (System.IO.IOException e) when (OnDemandDownloadFailedException.TryCreate(physicalPath, e, out var onDemandException))
                {
                    throw onDemandException;
                }

                provider.OnFileOpened(physicalPath);
            }, cancellationToken);
        }
    }
}
