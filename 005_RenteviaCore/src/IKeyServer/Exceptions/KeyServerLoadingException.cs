using System;

namespace Rentevia.Core.IKeyServer.Exceptions
{
    /// <summary>
    /// Always wraps an inner exception holding the underlying load failure.
    /// </summary>
    public class KeyServerLoadingException : KeyServerException
    {
        public KeyServerLoadingException(string str, Exception exception)
            : base(str, exception)
        {
        }
    }
}
