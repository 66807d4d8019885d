/*
 * Exception whose Data dictionary stores the offending path under the key "FailedPath".
 */
using System;

namespace Rentevia.FileSystem
{
    public class PathConverterException : Exception
    {
        public PathConverterException(string failedPath, string message) : base(message)
        {
            this.Data["FailedPath"] = failedPath;
        }
    }
}
