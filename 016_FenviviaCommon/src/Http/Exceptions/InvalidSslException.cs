/*
 * Recognises SSL failures among arbitrary exceptions and turns them into one InvalidSSLException,
 * so callers need to test for a single type.
 */
using System;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Http.Exceptions
{
	public sealed class InvalidSSLException : HttpClientException
	{
		public InvalidSSLException([NotNull] string message)
			: base(message)
		{
			
		}

		[CanBeNull]
		public static InvalidSSLException From([CanBeNull] Exception e)
		{
			// An existing InvalidSSLException is reused, first the exception itself and then its
			// direct inner one. Otherwise a new one is built, preferring the inner exception's
			// message.
			return e == null || !IsInvalidSslException(e)
				? null
				: e as InvalidSSLException ??
				  e.InnerException as InvalidSSLException ??
				  new InvalidSSLException(e.InnerException?.Message ?? e.Message);
		}

		static bool IsInvalidSslException([CanBeNull] Exception e)
		{
			// The innermost exception is matched by simple type name, not by type, so a class with
			// that name from any namespace counts.
			return e != null &&
				(e is InvalidSSLException ||
				 e.InnerException is InvalidSSLException ||
				 e.GetBaseException().GetType().Name == "CryptographicException");
		}
	}
}
