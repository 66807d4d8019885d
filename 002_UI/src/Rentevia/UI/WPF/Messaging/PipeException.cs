/*
 * An exception carrying the numeric error code returned by a messenger pipe call.
 */
using System;

namespace Rentevia.UI.WPF.Messaging
{
    public class PipeException : Exception
    {
        public readonly uint Code;

        public PipeException(uint code)
        {
            Code = code;
        }
    }
}
