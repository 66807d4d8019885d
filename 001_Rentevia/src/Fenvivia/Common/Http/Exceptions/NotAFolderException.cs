using System;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals that the entry is not a folder.
    /// </summary>
    public class NotAFolderException : Exception
    {
    }
}
