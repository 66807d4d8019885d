/*
 * Base for descriptors that give one path in virtual, physical, drive-letter, absolute and
 * relative forms. It only stores the converter service, which subclasses use to turn one form into
 * the other.
 */
using Rentevia.Core.Annotations;
using System.Diagnostics;

namespace Rentevia.Desktop
{

    public abstract class PathDescriptor : IPathDescriptor
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPathConverterService _converterService;

        [NotNull]
        public abstract VirtualPath Virtual { get; }

        [NotNull]
        public abstract PhysicalPath Physical { get; }

        public abstract string DriveLetter { get; }

        public abstract string Absolute { get; }

        public abstract string Relative { get; }



        protected PathDescriptor(IPathConverterService converterService)
        {
            _converterService = converterService;
        }

        /// <summary>
        /// This internal accessor is how subclasses such as PhysicalPath reach the converter, while
        /// the field itself stays private.
        /// </summary>
        internal IPathConverterService GetConverterService()
        {
            return _converterService;
        }
    }

}
