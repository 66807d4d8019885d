/*
 * Describes a file on the virtual drive as a relative path plus a function that returns the drive
 * letter. Absolute calls that function each time, so a changed drive letter shows up without
 * building a new object. Conversion to a physical path and to the parent folder goes through the
 * converter service.
 */
using System;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop
{
    /// <summary>
    /// Represents a virtual path (file on the virtual drive).
    /// </summary>
    public sealed class VirtualPath : PathDescriptor
    {
        [NotNull]
        private readonly Func<string> _driveLetter;

        [NotNull]
        private readonly string _relative;



        [Obsolete("Use IPathConverterService to create VirtualPath")]
        internal VirtualPath(string relative, [NotNull] Func<string> driveLetter, IPathConverterService pathConverterService) : base(pathConverterService)
        {
            _driveLetter = driveLetter;
            _relative = relative;
        }



        public override string DriveLetter => _driveLetter();

        public override string Absolute => Path.Combine(DriveLetter, Relative);

        public override string Relative => _relative;

        public override VirtualPath Virtual => this;

        public override PhysicalPath Physical => Converter().ToPhysicalPath(this);

        /// <summary>
        /// The parent is found from the absolute path's directory name and turned back into a
        /// virtual path through the converter.
        /// </summary>
        public override PathDescriptor Parent => Converter().ToVirtualPath(Path.GetDirectoryName(Absolute));

        public override string ToString()
        {
            return Absolute;
        }
    }
}
