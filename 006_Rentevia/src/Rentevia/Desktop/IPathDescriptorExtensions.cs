using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Desktop
{
    /// <summary>
    /// Extensions for the paths.
    /// </summary>
    public static class IPathDescriptorExtensions
    {
        /// <summary>
        /// Paths to their absolute path for each element.
        /// </summary>
        /// <param name="paths">The paths.</param>
        /// <returns>A list with the absolute paths.</returns>
        public static IList<string> AbsolutePaths(this IEnumerable<IPathDescriptor> paths)
        {
            // ToList runs the projection immediately, so later changes to the source do not affect
            // the result. Empty input gives an empty list, and a null element throws.
            var absolute = paths.Select(x => x.Absolute).ToList();
            return absolute;
        }

        /// <summary>
        /// Paths to their relative path for each element.
        /// </summary>
        /// <param name="paths">The paths.</param>
        /// <returns>A list with the relative paths.</returns>
        public static IList<string> RelativePaths(this IEnumerable<IPathDescriptor> paths)
        {
            // Evaluated eagerly like AbsolutePaths; the order of the input is kept.
            var relative = paths.Select(x => x.Relative).ToList();
            return relative;
        }

        /// <summary>
        /// Paths to their drive letter for each element.
        /// </summary>
        /// <param name="paths">The paths.</param>
        /// <returns>A list with the drive letters.</returns>
        public static IList<string> DriveLetters(this IEnumerable<IPathDescriptor> paths)
        {
            // One entry per path, so duplicate drive letters stay in the list.
            var driveLetters = paths.Select(x => x.DriveLetter).ToList();
            return driveLetters;
        }

        /// <summary>
        /// Convert virtual paths to physical paths.
        /// </summary>
        /// <param name="paths">The paths.</param>
        /// <returns>A physical path list.</returns>
        public static IList<PhysicalPath> ToPhysicalPaths(this IEnumerable<VirtualPath> paths)
        {
            // Each path is converted by its own converter service, so paths from different
            // services can be mixed. ToList runs every conversion now, and the first failing
            // conversion stops the whole call.
            var physicalPaths = paths.Select(x => x.ConverterService.ToPhysicalPath(x)).ToList();
            return physicalPaths;
        }

        /// <summary>
        /// Convert physical paths to virtual paths.
        /// </summary>
        /// <param name="paths">The paths.</param>
        /// <returns>A virtual path list.</returns>
        public static IList<VirtualPath> ToVirtualPaths(this IEnumerable<PhysicalPath> paths)
        {
            // Evaluated eagerly with each path's own service, the mirror of ToPhysicalPaths.
            var virtualPaths = paths.Select(x => x.ConverterService.ToVirtualPath(x)).ToList();
            return virtualPaths;
        }

        /// <summary>
        /// Convert physical path to virtual path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>A virtual path</returns>
        public static VirtualPath ToVirtualPath(this PhysicalPath path)
        {
            // Uses the service stored in the path itself, so a path created by one service
            // converts back through that same service.
            var virtualPath = path.ConverterService.ToVirtualPath(path);
            return virtualPath;
        }

        /// <summary>
        /// Convert virtual path to physical path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>A physical path</returns>
        public static PhysicalPath ToPhysicalPath(this VirtualPath path)
        {
            var physicalPath = path.ConverterService.ToPhysicalPath(path);
            return physicalPath;
        }
    }
}
