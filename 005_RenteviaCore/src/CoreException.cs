using Fenvivia.Common.Exceptions;

namespace Rentevia.Core
{
    /// <summary>
    /// Common exception for RenteviaCore
    /// </summary>
    public abstract class CoreException : SecDetailedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoreException"/> class.
        /// </summary>
        protected CoreException()
        {}
    }
}
