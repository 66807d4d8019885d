/*
 * Exception for cloud storage failures; the three-argument constructor stores string forms of the
 * request and response in Data and keeps the response for callers.
 */
using System;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Storage.Exceptions
{
	public class CloudStorageException : Exception
	{
		/// <summary>
		/// Stays null when the message-only constructor is used.
		/// </summary>
		public HttpResponse Response;

		public CloudStorageException(string message)
			: base(message)
		{
		}

		public CloudStorageException(string message, HttpRequest request, HttpResponse response) : base(message)
		{
			Data[DataKeys.fo(210708234)] = request.ToObfuscatedString();
			Data[DataKeys.fo(210708244)] = response.ToObfuscatedString();
			Response = response;
		}
	}
}
