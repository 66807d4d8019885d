/*
 * Physical form of a path that keeps the absolute string it was given and derives the drive and
 * relative parts from it on first use, caching both. Converting to a virtual path goes through the
 * converter service on every access.
 */
using Fenvivia.Common.IO;
using System;
using System.Diagnostics;

namespace Rentevia.Desktop
{

    public sealed class PhysicalPath : PathDescriptor
    {

        private string _driveLetter;

        private string _relative;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _absolute;



        /// <summary>
        /// The absolute path is stored as given, without checks; DriveLetter and Relative are
        /// derived from it later.
        /// </summary>
        [Obsolete("Use IPathConverterService to create VirtualPath")]
        internal PhysicalPath(string absolutePath, IPathConverterService converterService) : base(converterService)
        {
            _absolute = absolutePath;
        }



        /// <summary>
        /// It is the text before the first volume separator with the separator appended, and it is
        /// cached after the first read. With ':' as the separator, "C:\data\x.txt" gives "C:".
        /// </summary>
        public override string DriveLetter => _driveLetter ?? (_driveLetter = Absolute.Split(Path.VolumeSeparatorChar)[0] + Path.VolumeSeparatorChar);

        public override string Absolute => _absolute;

        /// <summary>
        /// It is the rest of Absolute after DriveLetter, so "C:\data\x.txt" gives "\data\x.txt" in
        /// the same example.
        /// </summary>
        public override string Relative => _relative ?? (_relative = Absolute.Substring(DriveLetter.Length));

        /// <summary>
        /// The result is not cached, so each read asks the converter service again.
        /// </summary>
        public override VirtualPath Virtual => GetConverterService().ToVirtualPath(this);

        public override PhysicalPath Physical => this;



        public override string ToString()
        {
            return Absolute;
        }

    }

}
