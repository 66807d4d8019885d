using System.Diagnostics;

namespace Rentevia.Desktop
{
    /// <summary>
    /// Base class for absolute and relative paths.
    /// </summary>
    /// <seealso cref="Rentevia.Desktop.IPathDescriptor" />
    public abstract class BasePathDescriptor : IPathDescriptor
    {
        /// <summary>
        /// Hidden from the debugger's variable view so inspecting a path shows only its drive
        /// letter and path strings.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPathConverterService _converterService;

        /// <summary>
        /// Gets the drive letter of the virtual drive.
        /// </summary>
        /// <value>
        /// The drive letter.
        /// </value>
        public abstract string DriveLetter { get; }
        /// <summary>
        /// Gets the absolute path.
        /// </summary>
        /// <value>
        /// The absolute.
        /// </value>
        public abstract string Absolute { get; }
        /// <summary>
        /// Gets the relative path for URL scheme.
        /// </summary>
        /// <value>
        /// The relative.
        /// </value>
        public abstract string Relative { get; }

        /// <summary>
        /// Gets the converter service.
        /// </summary>
        internal IPathConverterService ConverterService
        {
            // Internal so the conversion extensions can reach the service that created each path,
            // without exposing it outside the assembly.
            get { return _converterService; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePathDescriptor"/> class.
        /// </summary>
        /// <param name="converterService">The converter service.</param>
        protected BasePathDescriptor(IPathConverterService converterService)
        {
            // Stored as given and never replaced; every later conversion of this path goes through
            // this same service.
            _converterService = converterService;
        }
    }
}
