using System;

namespace Rentevia.Core.IKeyServer.Exceptions
{
    /// <summary>
    /// Base type for key server failures, so one catch handles the loading and not-found cases.
    /// </summary>
    public class KeyServerException : Exception
    {
        public KeyServerException(string str, Exception exception) : base(str, exception) { }

        public KeyServerException(string str) : base(str) { }
    }
}
