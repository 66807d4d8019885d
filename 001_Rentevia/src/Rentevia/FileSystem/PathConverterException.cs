/*
 * Exception that keeps the caller's message and stores the offending path in Data under the key
 * "failedPath".
 */
namespace Rentevia.FileSystem
{
    using System;

    public class PathConverterException : Exception
    {
        public PathConverterException(string failedPath, string message) : base(message)
        {
            this.Data[nameof(failedPath)] = failedPath;
        }
    }
}
