using System;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals that the requested resource was not found.
    /// </summary>
    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException(string message) : base(message)
        {

        }

        public ResourceNotFoundException() : base("Resource not found at the specified URL.")
        {

        }
    }
}
