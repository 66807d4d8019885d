using System;
using System.ComponentModel;
using System.Net;
using System.Security.Authentication;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals uppon failed secure ssl tunnel establishment. 
    /// Depending on browser/os and http this can display privacy msg or nothing.
    /// </summary>
    public sealed class InvalidSSLException : HttpClientException
    {
        public InvalidSSLException(string message) : base(message)
        {

        }

        /// <summary>
        /// Creates a new Invalid-SSL-exception from the given
        /// <paramref name="e"/> error when applicable.
        /// <para>
        ///    Examples for invalid SSL certificate exceptions are
        ///      * <see cref="AuthenticationException"/>
        ///      * <see cref="WebException"/> with status <see cref="WebExceptionStatus.SecureChannelFailure"/>
        ///      * <see cref="Win32Exception"/> with error code 
        ///    For other exceptions <c>null</c> is returned.
        /// </para>
        /// </summary>
        /// <param name="e">The original web exception.</param>
        /// <returns>An Invalid-SSL-exception or <c>null</c>.</returns>
        public static InvalidSSLException From(Exception e)
        {
            // Returns null for anything that ContainedIn does not classify as a TLS failure, so
            // callers can use the result as a test.
            if (e == null || !ContainedIn(e))
            {
                return null;
            }
            else
            {
                // An existing InvalidSSLException, directly or one level down, is reused instead
                // of wrapped. Otherwise the innermost exception's message is used.
                return 
                    // first, check if this is a InvalidSSLException
                    e as InvalidSSLException

                    // if not, check if the inner exception is an InvalidSSLException
                    ?? e.InnerException as InvalidSSLException 

                    // if not, we may have a different type of exception
                    // (although it is part of this collection in the
                    // ContainedIn(Exception) method). In this
                    // case create a new InvalidSSLException containing
                    // this exception b/c this is exactly what it does.
                    // 
                    // we use the base exception to get a precise message.
                    ?? new InvalidSSLException(e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Returns if a <see cref="InvalidSSLException"/> is contained in
        /// the given exception <paramref name="e"/>.
        /// <para>
        ///    Examples for invalid SSL certificate exceptions are
        ///      * <see cref="AuthenticationException"/>
        ///      * <see cref="WebException"/> with status <see cref="WebExceptionStatus.SecureChannelFailure"/>
        ///      * <see cref="Win32Exception"/> with error code 
        /// </para>
        /// </summary>
        /// <param name="e">The original web exception.</param>
        /// <returns><c>true</c> if an invalid SSL error is contained; otherwise <c>false</c>.</returns>
        public static bool ContainedIn(Exception e)
        {
            if (e == null)
            {
                return false;
            }

            // Only one level of InnerException is checked for an existing InvalidSSLException. The
            // other checks look at the innermost exception in the chain.
            if (e is InvalidSSLException || e.InnerException is InvalidSSLException)
            {
                return true;
            }
            
            Exception baseException = e.GetBaseException();

            if (baseException is AuthenticationException)
            {
                return true;
            }

            WebException we = baseException as WebException;
            if (we != null && we.Status == WebExceptionStatus.SecureChannelFailure) 
            {
                return true;
            }

            Win32Exception w32e = baseException as Win32Exception;
            // Only this exact Win32 error code counts as a TLS failure; any other Win32Exception
            // does not.
            return w32e != null && w32e.ErrorCode == -2147467259;
        }
    }
}
