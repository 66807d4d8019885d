/*
 * Exception that carries only a caller-supplied message, with no inner exception.
 */
namespace Fenvivia.Common.Cryptography
{
    using System;

    public class SecCryptoException : Exception
    {
        public SecCryptoException(string message) : base(message)
        {
        }
    }
}
