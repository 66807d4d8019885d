/*
 * Key server exception: with no arguments it carries the SecStrings.MSG_InternalServerError text;
 * otherwise it keeps the given message and cause.
 */
using System;
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class KeyServerException : Exception
    {
        public KeyServerException() : base(SecStrings.MSG_InternalServerError)
        {
        }

        public KeyServerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
