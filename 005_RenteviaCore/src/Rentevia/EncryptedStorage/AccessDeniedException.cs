/*
 * Exception type that carries no message or extra data of its own.
 */
namespace Rentevia.EncryptedStorage
{
    using System;

    public class AccessDeniedException : Exception
    {
        #region Constructors

        public AccessDeniedException()
        {
        }

        #endregion
    }
}
