using Fenvivia.Common;

namespace Rentevia.Desktop.Exceptions
{
    /// <summary>
    /// Expected exception when file system didn't allow to set reparse point for mount point on local file system
    /// </summary>
    public class ReparsePointException : IOException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReparsePointException"/> class.
        /// </summary>
        public ReparsePointException()
        {
            // Every constructor sets the same HResult, so callers matching on the code catch this
            // exception however it was built.
            HResult = -2147022976;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReparsePointException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ReparsePointException(string message) : base(message)
        {
            // Same HResult as the other constructors; keep all three in step.
            HResult = -2147022976;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReparsePointException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The innerException.</param>
        public ReparsePointException(string message, System.Exception innerException) : base(message, innerException)
        {
            // Same HResult as the other constructors; keep all three in step.
            HResult = -2147022976;
        }
    }
}
