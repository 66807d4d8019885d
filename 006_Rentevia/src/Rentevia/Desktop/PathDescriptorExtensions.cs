/*
 * Maps a sequence of path descriptors to a list holding one of their forms, or converts virtual
 * paths to physical ones and back element by element. Each result is built eagerly with ToList, so
 * the input is enumerated once when the method is called.
 */
using Rentevia.Core.Annotations;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Desktop
{

    public static class PathDescriptorExtensions
    {

        [NotNull]
        public static IList<string> AbsolutePaths(this IEnumerable<IPathDescriptor> paths)
        {
            return paths.Select(p => p.Absolute).ToList();
        }

        [NotNull]
        public static IList<string> RelativePaths(this IEnumerable<IPathDescriptor> paths)
        {
            return paths.Select(p => p.Relative).ToList();
        }

        [NotNull]
        public static IList<string> DriveLetters(this IEnumerable<IPathDescriptor> paths)
        {
            return paths.Select(p => p.DriveLetter).ToList();
        }

        /// <summary>
        /// Each element is converted through its own converter service, and the output keeps the
        /// input order.
        /// </summary>
        [NotNull]
        public static IList<PhysicalPath> ToPhysicalPaths(this IEnumerable<VirtualPath> paths)
        {
            return paths.Select(p => p.Physical).ToList();
        }

        [NotNull]
        public static IList<VirtualPath> ToVirtualPaths(this IEnumerable<PhysicalPath> paths)
        {
            return paths.Select(p => p.Virtual).ToList();
        }

    }

}
