using System;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals that the entry is not a file.
    /// </summary>
    public class NotAFileException : Exception
    {
    }
}
