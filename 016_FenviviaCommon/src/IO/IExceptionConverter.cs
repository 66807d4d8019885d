using System;
using Rentevia.Core;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Interface for classes providing the ConvertException method.
    /// </summary>
    public interface IExceptionConverter
    {
        /// <summary>
        /// Maps a caught exception to another exception, for example a native error turned into
        /// SharingViolationException. Callers throw the result in place of the original.
        /// </summary>
        Exception ConvertException(Exception e);
    }
}
