/*
 * Holds the result of a request: status code, content (an empty StringContent for downloads) and
 * the merged header dictionary. HttpClient sets Cached only for responses served from the ETag
 * cache with no network call; a 304 filled from the cache during a request has it false.
 */
using System.Collections.Generic;
using System.Net;

namespace Fenvivia.Common.Http
{
	public class HttpResponse
	{
		private readonly Dictionary<string, string> _headers;
		private readonly HttpStatusCode _statusCode;
		private readonly AbstractHttpContent _content;
		private readonly bool _cached;

		public HttpResponse(
			HttpStatusCode statusCode,
			AbstractHttpContent content,
			Dictionary<string, string> headers,
			bool cached = false)
		{
			_statusCode = statusCode;
			_content = content;
			_headers = headers;
			_cached = cached;
		}

		public Dictionary<string, string> Headers => _headers;
		public HttpStatusCode StatusCode => _statusCode;
		public AbstractHttpContent Content => _content;
		public bool Cached => _cached;
	}
}
