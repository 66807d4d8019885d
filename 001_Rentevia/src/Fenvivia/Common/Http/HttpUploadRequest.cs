/*
 * A request whose Progress HttpClient passes to the content when it builds the request message.
 */
using System;

namespace Fenvivia.Common.Http
{
	public class HttpUploadRequest : HttpRequest
	{
		private IProgress<long> _progress;

		public HttpUploadRequest(HttpMethod method, string url, IProgress<long> progress) : base(method, url)
		{
			Progress = progress;
		}

		public IProgress<long> Progress { get => _progress; set => _progress = value; }
	}
}
