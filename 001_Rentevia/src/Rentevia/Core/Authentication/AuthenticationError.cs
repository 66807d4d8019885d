using System;

namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents a base class for errors which can occur during the authentication process.
    /// Inherited classes specify the exact type of the error.
    /// </summary>
    public abstract class AuthenticationError
    {
        /// <summary>
        /// Null is stored as given, so a derived error may carry no exception; consumers reading
        /// Exception must allow for null.
        /// </summary>
        private readonly Exception exception;

        /// <summary>
        /// Initilizes an authentication error instance.
        /// </summary>
        /// <param name="exception">An exception that occured which caused the error.</param>
        protected AuthenticationError(Exception exception)
        {
            this.exception = exception;
        }

        /// <summary>
        /// The exception that caused the error.
        /// </summary>
        public Exception Exception => exception;
    }
}
