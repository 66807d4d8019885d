using Fenvivia.Common.IO;
using Rentevia.Desktop.IO;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Desktop
{
    public static class PathDescriptorExtensions
    {
        /// <summary>
        /// These helpers evaluate eagerly and return new lists in the same order as the input.
        /// </summary>
        public static IList<string> AbsolutePaths(this IEnumerable<IPathDescriptor> paths)
        {
            return paths.Select(p => p.Absolute).ToList();
        }

        public static IList<string> RelativePaths(this IEnumerable<IPathDescriptor> paths)
        {
            return paths.Select(p => p.Relative).ToList();
        }

        public static IList<string> DriveLetters(this IEnumerable<IPathDescriptor> paths)
        {
            return paths.Select(p => p.DriveLetter).ToList();
        }


        /// <summary>
        /// These helpers take concrete PathDescriptor items because Physical and Virtual live only
        /// there.
        /// </summary>
        public static IList<PhysicalPath> ToPhysicalPaths(this IEnumerable<PathDescriptor> paths)
        {
            return paths.Select(p => p.Physical).ToList();
        }

        public static IList<VirtualPath> ToVirtualPaths(this IEnumerable<PathDescriptor> paths)
        {
            return paths.Select(p => p.Virtual).ToList();
        }

        /// <summary>
        /// The item as the user sees it decrypted: a folder's header file (FolderKey.bch) stands
        /// for its folder, any other path for itself.
        /// </summary>
        public static PathDescriptor DecryptedPathProvider(this PathDescriptor path)
        {
            return FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(path.Absolute)) ? path.Parent : path;
        }
    }

    /// <summary>
    /// Implements an IPathDescriptor that is the base class for VirtualPath and PhysicalPath.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Just with absolute path we cannot get the virutal path -> second base class needed")]
    public abstract class PathDescriptor : IPathDescriptor 
    {
        /// <summary>
        /// Gets the converter service to convert a PhysicalPath into a VirtualPath.
        /// </summary>
        private readonly IPathConverterService _converterService;

        /// <summary>
        /// Gets the VirtualPath.
        /// </summary>
        public abstract VirtualPath Virtual { get; }

        /// <summary>
        /// Gets the PhysicalPath.
        /// </summary>
        public abstract PhysicalPath Physical { get; }

        /// <summary>
        /// Gets the drive letter.
        /// </summary>
        public abstract string DriveLetter { get; }

        /// <summary>
        /// Gets the absolute path.
        /// </summary>
        public abstract string Absolute { get; }

        /// <summary>
        /// Gets the relative path.
        /// </summary>
        public abstract string Relative { get; }

        /// <summary>
        /// Gets the file name (the last part of the path).
        /// </summary>
        public string FileName => Path.GetFileName(Absolute);

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public abstract PathDescriptor Parent { get; }

        /// <summary>
        /// The converter service is kept so subclasses can map between physical and virtual forms
        /// and build parents.
        /// </summary>
        protected PathDescriptor(IPathConverterService converterService)
        {
            _converterService = converterService;
        }

        internal IPathConverterService Converter()
            => _converterService;
    }
}
