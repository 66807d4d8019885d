/*
 * Abstract base for authentication failures that pairs the causing exception with the source of
 * the error; both are set once at construction and exposed read-only.
 */
using System;

namespace Rentevia.Core.Authentication
{
    public abstract class AuthenticationError
    {
        private readonly AuthenticationErrorSource errorSource;
        private readonly Exception innerException;

        /// <summary>
        /// The source defaults to AuthenticationErrorSource.Default, and the exception is stored as
        /// passed, so a null argument makes Exception return null.
        /// </summary>
        protected AuthenticationError(Exception exception, AuthenticationErrorSource authenticationErrorSource = AuthenticationErrorSource.Default)
        {
            innerException = exception;
            errorSource = authenticationErrorSource;
        }

        public AuthenticationErrorSource AuthenticationErrorSource
        {
            get
            {
                return errorSource;
            }
        }

        public Exception Exception
        {
            get
            {
                return innerException;
            }
        }
    }
}
