/*
 * Parameterless marker exception with no message or inner exception, so only its type carries
 * meaning.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class FilesSkippedException : Exception
    {
        public FilesSkippedException()
        {
            
        }
    }
}
