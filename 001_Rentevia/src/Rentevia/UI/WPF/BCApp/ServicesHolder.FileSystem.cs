using Rentevia.Core;
using Rentevia.Desktop;
using Rentevia.FileSystem;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The encrypted drive's services: the file system service that mounts the drive, the
    /// converter between the drive's paths and the locations' paths, and the location service
    /// that mounts and unmounts with the session and serves the drive's jobs.
    /// </summary>
    public static partial class ServicesHolder
    {
        public static IFileSystemService FileSystemService { get; private set; }

        public static IPathConverterService PathConverterService { get; private set; }

        public static LocationService LocationService { get; private set; }

#pragma warning disable CS0618 // the constructors that only ServicesHolder may call
        private static void InitializeFileSystem(IRenteviaDesktopDelegate @delegate)
        {
            // Each service reads the ones before it from here while it is constructed.
            FileSystemService = new FileSystemService(@delegate);
            PathConverterService = new PathConverterService();
            LocationService = new LocationService(Core, @delegate, CoreDelegate);
        }
#pragma warning restore CS0618
    }
}
