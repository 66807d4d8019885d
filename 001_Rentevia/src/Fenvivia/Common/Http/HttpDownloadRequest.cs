/*
 * A request whose response body HttpClient streams to TargetPath instead of reading it as a
 * string, reporting progress through Progress. ContentLengthReceived fires only when the response
 * carries a Content-Length.
 */
using System;

namespace Fenvivia.Common.Http
{

	public class HttpDownloadRequest : HttpRequest
	{
		private readonly IProgress<long> _progress;
		private readonly string _targetPath;

		public HttpDownloadRequest(string url, string targetPath, IProgress<long> progress, HttpMethod method = HttpMethod.GET) : base(method, url)
		{
			_progress = progress;
			_targetPath = targetPath;
		}

		public IProgress<long> Progress => _progress;

		public string TargetPath => _targetPath;
		private EventHandler<long> _contentLengthReceived;
		public event EventHandler<long> ContentLengthReceived
		{
			add => _contentLengthReceived += value;
			remove => _contentLengthReceived -= value;
		}
		public void OnContentLengthReceived(long length)
		{
			_contentLengthReceived?.Invoke(this, length);
		}
	}
}
