/*
 * Key-server failure exception: the parameterless form carries the shared internal-server-error
 * message, the other keeps a server description and its cause.
 */
using System;
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class KeyServerException : Exception
    {
        public KeyServerException() : base(SecStrings.MSG_InternalServerError) { }

        public KeyServerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
