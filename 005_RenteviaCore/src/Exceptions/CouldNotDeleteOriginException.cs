/*
 * Parameterless marker exception that sets no message, so only its type identifies the failure.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class CouldNotDeleteOriginException : Exception
    {
        public CouldNotDeleteOriginException()
        {

        }
    }
}
