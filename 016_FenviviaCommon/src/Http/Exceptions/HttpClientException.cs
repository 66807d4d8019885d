/*
 * Base exception for HTTP client failures, which the SSL and unknown-host exceptions derive from;
 * each constructor only forwards the message and inner exception to Exception.
 */
using System;

namespace Fenvivia.Common.Http.Exceptions
{
	public class HttpClientException : Exception
	{
		public HttpClientException()
		{
		}

		public HttpClientException(string message) : base(message)
		{
		}

		public HttpClientException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
