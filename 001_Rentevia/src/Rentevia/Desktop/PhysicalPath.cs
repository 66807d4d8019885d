using Fenvivia.Common.IO;
using System;

namespace Rentevia.Desktop
{
    /// <summary>
    /// Implements an PhysicalPath.
    /// </summary>
    public sealed class PhysicalPath : PathDescriptor
    {
        /// <summary>
        /// Both values are computed lazily from Absolute and cached. Absolute never changes, so the
        /// cache stays valid.
        /// </summary>
        private string _driveLetter;
        private string _relative;

        /// <summary>
        /// Gets a non-nullable string gurnateed to be ended with <see cref="Path.VolumeSeparatorChar"/>.
        /// </summary>
        public override string DriveLetter => _driveLetter ?? (_driveLetter = Absolute.Split(Path.VolumeSeparatorChar)[0] + Path.VolumeSeparatorChar);

        /// <summary>
        /// Gets the absolute path.
        /// </summary>
        public override string Absolute { get; }

        /// <summary>
        /// Gets the relative path.
        /// </summary>
        public override string Relative => _relative ?? (_relative = Absolute.Substring(DriveLetter.Length));

        /// <summary>
        /// Gets the VirtualPath.
        /// </summary>
        public override VirtualPath Virtual => Converter().ToVirtualPath(this);

        /// <summary>
        /// Gets the PhysicalPath.
        /// </summary>
        public override PhysicalPath Physical => this;

        /// <summary>
        /// The parent is built through the converter. For a root, GetDirectoryName returns null,
        /// and that null is passed on.
        /// </summary>
        public override PathDescriptor Parent => Converter().ToPhysicalPath(Path.GetDirectoryName(Absolute));

        /// <summary>
        /// Use only via IPathConverterService
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Made internal to prevent direct creation.")]
        [Obsolete("Use IPathConverterService to create VirtualPath")]
        internal PhysicalPath(string path, IPathConverterService converterService) : base(converterService)
        {
            // The path is stored as given, without normalization. DriveLetter takes the text
            // before the first volume separator, e.g. "C:\a\b" gives "C:" and Relative gives
            // "\a\b".
            Absolute = path;
        }

        public override string ToString() => this.Absolute;
    }
}
