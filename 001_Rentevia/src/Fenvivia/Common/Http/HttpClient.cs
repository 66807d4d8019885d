/*
 * Sends HttpRequest objects synchronously over System.Net.Http, building a new handler and client
 * for each attempt with the system proxy and cookies off. Execute hands the request to
 * SendRequest, which adds Basic authorization or answers a 401 Digest challenge with one resend.
 * CreateResponse then either streams the body to a file for download requests or reads it as a
 * string. When an ETag cache is set, GET requests carry If-None-Match, 200 responses with a valid
 * ETag are stored, and 304 responses are filled from the cache. On a proxy 407 failure the request
 * is retried recursively with stronger proxy credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;

namespace Fenvivia.Common.Http
{
	public class HttpClient : IHttpClient
	{
		private const string AuthorizationHeader = "Authorization";
		private const string AuthenticateHeader = "WWW-Authenticate";
		private const string ETagHeader = "ETag";
		private const string IfNoneMatchHeader = "If-None-Match";

		/// <summary>
		/// _etagCache and _useETagCache are set together by the ETagCache setter, and every cache
		/// access checks _useETagCache first, so the cache is never used while it is null.
		/// </summary>
		private IETagCache _etagCache;
		private bool _useETagCache;
		/// <summary>
		/// In offline mode every attempt uses OfflineClientHandler in place of HttpClientHandler.
		/// </summary>
		private readonly bool _offlineMode;

		public HttpClient(IETagCache etagCache = null, bool offlineMode = false)
		{
			ETagCache = etagCache;
			_offlineMode = offlineMode;
		}

		private IETagCache GetETagCache()
		{
			return _etagCache;
		}

		public IETagCache ETagCache
		{
			set
			{
				// A null value is ignored, so the constructor's default of null leaves caching
				// off, and once a cache is set this setter cannot clear it.
				if (value == null)
					return;

				_etagCache = value;
				_useETagCache = true;
			}
		}

		public HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken)
		{
			// Every public call starts at ProxyAuthentication.None, without proxy credentials; the
			// private overload escalates from there.
			return Execute(request, cancellationToken, ProxyAuthentication.None);
		}

		private HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken, ProxyAuthentication proxyAuthentication)
		{
			if (request == null)
				throw new InvalidRequestException("Request must not be null");

			// A new handler is built for each attempt, so credentials chosen for one retry do not
			// carry into the next. Redirects follow the request's AllowAutoRedirect flag.
			HttpClientHandler handler = _offlineMode ? new OfflineClientHandler() : new HttpClientHandler();
			handler.Proxy = WebRequest.GetSystemWebProxy();
			handler.AllowAutoRedirect = request.AllowAutoRedirect;
			handler.UseCookies = false;

			// proxy is null when no proxy is configured or the URL bypasses it, and then no
			// credentials are set at any stage.
			var proxy = GetProxy(request.Url, handler);
			if (TryGetProxyCredentials(proxy, proxyAuthentication, out var credentials))
				handler.Proxy.Credentials = credentials;

			using (var client = new System.Net.Http.HttpClient(handler))
			{
				HttpRequestLoggingExtensions.LogRequest(Log.Network, request);
				HttpUtils.WaitOnNetwork(15);

				HttpResponse response = null;
				try
				{
					var responseMessage = SendRequest(client, request, cancellationToken);
					HttpUtils.FixContentTypeHeaders(responseMessage);
					response = CreateResponse(responseMessage, request, cancellationToken);
				}
				catch (Exception ex)
				{
					HttpRequestLoggingExtensions.LogException(Log.Network, ex, request);
					// HandleException throws for every failure except a proxy 407 while retries
					// are allowed, so only that case reaches the switch and the retry below.
					HandleException(ex, cancellationToken, proxyAuthentication != ProxyAuthentication.Disabled);

					ProxyAuthentication nextProxyAuthentication;
					// Escalation order is None, then WindowsDefault (the current user's
					// credentials), then CredentialStore (stored or prompted credentials). At
					// CredentialStore the stored entry for this proxy is invalidated, and
					// HandleException is called with retries disallowed, which throws, so the
					// chain ends there.
					switch (proxyAuthentication)
					{
						case ProxyAuthentication.None:
							nextProxyAuthentication = ProxyAuthentication.WindowsDefault;
							break;
						case ProxyAuthentication.WindowsDefault:
							nextProxyAuthentication = ProxyAuthentication.CredentialStore;
							break;
						case ProxyAuthentication.CredentialStore:
							CredentialsManager.InvalidateProxyAuthCredentials(proxy);
							nextProxyAuthentication = ProxyAuthentication.Disabled;
							HandleException(ex, cancellationToken, false);
							break;
						default:
							throw new ArgumentOutOfRangeException(nameof(proxyAuthentication));
					}

					Log.Network.Warn(string.Format("Request failed with proxy authentication {0}, retrying with {1}", proxyAuthentication, nextProxyAuthentication), ex);
					// The same HttpRequest object is reused, so any Digest Authorization header
					// that SendRequest wrote into its Headers is sent again.
					return Execute(request, cancellationToken, nextProxyAuthentication);
				}

				HttpRequestLoggingExtensions.LogResponse(Log.Network, response, request);

				if (response == null)
					throw new InternalException();

				return response;
			}
		}

		/// <summary>
		/// Returns the host and port of the system proxy that would carry url, or null when there
		/// is no proxy or the URL is bypassed.
		/// </summary>
		private static CredentialsManager.Proxy GetProxy(string url, HttpClientHandler handler)
		{
			if (handler.Proxy == null)
				return null;

			var uri = new Uri(url);
			if (handler.Proxy.IsBypassed(uri))
				return null;

			var proxyUri = handler.Proxy.GetProxy(uri);
			return new CredentialsManager.Proxy(proxyUri.Host, proxyUri.Port);
		}

		/// <summary>
		/// Maps the escalation stage to credentials and returns true only when there is a proxy and
		/// credentials to set. For CredentialStore the manager may prompt the user, but not again
		/// after a cancelled prompt; a null result gives false.
		/// </summary>
		private static bool TryGetProxyCredentials(CredentialsManager.Proxy proxy, ProxyAuthentication proxyAuthentication, out ICredentials credentials)
		{
			if (proxy == null)
			{
				credentials = null;
				return false;
			}

			switch (proxyAuthentication)
			{
				case ProxyAuthentication.None:
					credentials = null;
					return false;
				case ProxyAuthentication.WindowsDefault:
					credentials = CredentialCache.DefaultCredentials;
					return true;
				case ProxyAuthentication.CredentialStore:
					credentials = CredentialsManager.GetProxyAuthCredentials(proxy, CredentialsManager.Options.PromptIfNotStored | CredentialsManager.Options.NoPromptAfterCancel);
					return credentials != null;
				case ProxyAuthentication.Disabled:
					credentials = null;
					return false;
				default:
					throw new ArgumentOutOfRangeException(nameof(proxyAuthentication));
			}
		}

		/// <summary>
		/// Answers from the ETag cache without any network call and marks the response as a 304
		/// with Cached set. Returns null when caching is off, the method is not GET, or the URL has
		/// no entry.
		/// </summary>
		public HttpResponse TryGetCachedResponse(HttpRequest request)
		{
			var content = GetCachedContent(request);
			if (content == null)
				return null;

			return new HttpResponse(HttpStatusCode.NotModified, content, content.Headers, true);
		}

		private HttpResponseMessage SendRequest(System.Net.Http.HttpClient client, HttpRequest request, CancellationToken cancellationToken)
		{
			var requestMessage = CreateRequestMessage(client, request, cancellationToken);

			if (request != null)
			{
				// Basic credentials are added up front for the Basic and Undefined types, unless
				// the request's own headers already put an Authorization header on the message.
				if (request.HttpAuthorization.Type == HttpAuthorization.HttpAuthorizationType.Basic || request.HttpAuthorization.Type == HttpAuthorization.HttpAuthorizationType.Undefined)
				{
					var basicAuthorization = HttpUtils.CreateBasicAuthorization(request.HttpAuthorization.Username, request.HttpAuthorization.Password);
					if (!requestMessage.Headers.Contains(AuthorizationHeader))
						requestMessage.Headers.Add(AuthorizationHeader, basicAuthorization);
				}
			}

			// AsyncHelpers.RunSync blocks on the async send, which keeps the whole client
			// synchronous.
			var responseMessage = AsyncHelpers.RunSync(() => client.SendAsync(requestMessage, cancellationToken));

			// The Digest path runs only for a 401 that carries WWW-Authenticate on a request of
			// type Digest or Undefined; every other response is returned as is. An Undefined
			// request therefore tries Basic first and falls back to Digest.
			if (responseMessage.StatusCode != HttpStatusCode.Unauthorized
				|| !responseMessage.Headers.Contains(AuthenticateHeader)
				|| request.HttpAuthorization.Type != HttpAuthorization.HttpAuthorizationType.Digest && request.HttpAuthorization.Type != HttpAuthorization.HttpAuthorizationType.Undefined)
				return responseMessage;

			var username = request.HttpAuthorization.Username;
			var password = request.HttpAuthorization.Password;
			// Only the first challenge is used. The digest body is the string content, empty when
			// there is no content, and null for content that is not a StringContent.
			var challenge = responseMessage.Headers.GetValues(AuthenticateHeader).First();
			var body = request.Content == null ? string.Empty : (request.Content as StringContent)?.ContentString;
			var digestHeader = DigestAuthorizationHandler.ComputeDigestHeader(username, password, body, request.Method, challenge, requestMessage.RequestUri);

			// The digest header is written into the request's own headers so that
			// CreateRequestMessage copies it into the resend. The resend's response is returned
			// whatever its status.
			request.Headers.Remove(AuthorizationHeader);
			request.Headers.Add(AuthorizationHeader, digestHeader);

			requestMessage = CreateRequestMessage(client, request, cancellationToken);
			responseMessage = AsyncHelpers.RunSync(() => client.SendAsync(requestMessage, cancellationToken));
			return responseMessage;
		}

		/// <summary>
		/// Download requests report Content-Length, when known, through OnContentLengthReceived and
		/// stream the body to TargetPath, leaving the returned content an empty StringContent.
		/// Other requests read the body as a string.
		/// </summary>
		private HttpResponse CreateResponse(HttpResponseMessage responseMessage, HttpRequest request, CancellationToken cancellationToken)
		{
			var content = new StringContent();
			var downloadRequest = request as HttpDownloadRequest;

			if (downloadRequest != null)
			{
				var contentLength = responseMessage.Content.Headers.ContentLength;
				if (contentLength.HasValue)
					downloadRequest.OnContentLengthReceived(contentLength.Value);

				using (Stream stream = AsyncHelpers.RunSync(() => responseMessage.Content.ReadAsStreamAsync()))
				{
					HttpUtils.SaveContentToFile(stream, cancellationToken, downloadRequest.Progress, downloadRequest.TargetPath);
				}
			}
			else
			{
				content = ReadContent(request, responseMessage);
			}

			// Headers merge in order of precedence: response headers first, then content headers,
			// then the content object's headers (the cached ones on a 304). A later duplicate key
			// is skipped, and multi-valued headers are joined with ", ".
			var headers = responseMessage.Headers.SafeToDictionary(header => header.Key, header => string.Join(", ", header.Value), null);

			foreach (var header in responseMessage.Content.Headers.SafeToDictionary(h => h.Key, h => string.Join(", ", h.Value), null))
			{
				if (!headers.ContainsKey(header.Key))
					headers.Add(header.Key, header.Value);
			}

			foreach (var header in content.Headers)
			{
				if (!headers.ContainsKey(header.Key))
					headers.Add(header.Key, header.Value);
			}

			return new HttpResponse(responseMessage.StatusCode, content, headers, false);
		}

		/// <summary>
		/// A cancellation exception, direct or inner, becomes TimeoutException when the token was
		/// not cancelled. SSL failures become InvalidSSLException, and an inner WebException or
		/// UnknownHostException becomes UnknownHostException. Anything else is rethrown. The only
		/// normal return is a proxy 407 while allowProxyAuthenticationRetry is true.
		/// </summary>
		private void HandleException(Exception exception, CancellationToken cancellationToken, bool allowProxyAuthenticationRetry)
		{
			if (exception is OperationCanceledException || exception.InnerException is OperationCanceledException)
			{
				if (!cancellationToken.IsCancellationRequested)
					throw new TimeoutException();
			}

			var sslException = InvalidSSLException.From(exception);
			if (sslException != null)
				throw sslException;

			if (allowProxyAuthenticationRetry)
			{
				if (exception.InnerException is WebException webException)
				{
					if ((webException.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
						return;
				}
			}

			if (exception.InnerException is WebException || exception.InnerException is UnknownHostException)
				throw new UnknownHostException(exception);

			throw exception;
		}

		private StringContent GetCachedContent(HttpRequest request)
		{
			if (!_useETagCache || request.Method != HttpMethod.GET)
				return null;

			if (!GetETagCache().TryGetResource(request.Url, out EtagCacheEntry entry))
				return null;

			return new StringContent(entry.ContentString) { Headers = entry.Headers };
		}

		private StringContent ReadContent(HttpRequest request, HttpResponseMessage responseMessage)
		{
			StringContent content;
			// A 304 is answered from the cache when an entry exists; otherwise its body, normally
			// empty for a 304, is read like any other.
			if (responseMessage.StatusCode == HttpStatusCode.NotModified)
			{
				content = GetCachedContent(request);
				if (content != null)
					return content;
			}

			content = new StringContent();
			var contentString = AsyncHelpers.RunSync(() => responseMessage.Content.ReadAsStringAsync());
			content.ContentString = contentString;

			// Only a 200 whose first ETag passes HttpUtils.IsValidETag is stored. It is keyed by
			// request.Url, which excludes the query parameters.
			if (!_useETagCache || !responseMessage.Headers.TryGetValues(ETagHeader, out var etags) || responseMessage.StatusCode != HttpStatusCode.OK)
				return content;

			var etag = etags.FirstOrDefault();
			if (!HttpUtils.IsValidETag(etag))
				return content;

			// Only response headers, not content headers, are stored with the body.
			var headers = responseMessage.Headers.SafeToDictionary(header => header.Key, header => string.Join(", ", header.Value), null);
			GetETagCache().CacheResource(request.Url, etag, contentString, headers);
			return content;
		}

		/// <summary>
		/// Content is built again here with the upload progress and the caller's token, replacing
		/// the content set by CreateNativeRequestMessage.
		/// </summary>
		private HttpRequestMessage CreateRequestMessage(System.Net.Http.HttpClient client, HttpRequest request, CancellationToken cancellationToken)
		{
			var requestMessage = CreateNativeRequestMessage(request);
			if (request.Content != null)
				requestMessage.Content = request.Content.CreateNativeHttpContentWithHeaders((request as HttpUploadRequest)?.Progress, cancellationToken);

			AddHeaders(client, requestMessage, request.Headers);

			// If-None-Match is sent only for a GET whose URL has a cached ETag.
			if (!_useETagCache || request.Method != HttpMethod.GET || !GetETagCache().TryGetEtag(request.Url, out var etag))
				return requestMessage;

			requestMessage.Headers.Add(IfNoneMatchHeader, etag);
			return requestMessage;
		}

		private static HttpRequestMessage CreateNativeRequestMessage(HttpRequest request)
		{
			var url = request.UrlWithParameter();
			var requestMessage = new HttpRequestMessage(request.Method.CreateNativeHttpMethod(), url);
			if (request.Content != null)
				requestMessage.Content = request.Content.CreateNativeHttpContentWithHeaders(null, CancellationToken.None);

			return requestMessage;
		}

		/// <summary>
		/// Headers the request message rejects go to client.DefaultRequestHeaders instead, which
		/// affects only this attempt's client. Content-Type is applied to the content headers,
		/// replacing the content's own, and is dropped when there is no content.
		/// </summary>
		private static void AddHeaders(System.Net.Http.HttpClient client, HttpRequestMessage requestMessage, IDictionary<string, string> headers)
		{
			foreach (var header in headers.Where(h => h.Key != HttpConstants.ContentType))
			{
				if (!requestMessage.Headers.TryAddWithoutValidation(header.Key, header.Value))
					client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
			}

			if (!headers.TryGetValue(HttpConstants.ContentType, out var contentType))
				return;

			if (requestMessage.Content != null)
			{
				requestMessage.Content.Headers.Remove(HttpConstants.ContentType);
				requestMessage.Content.Headers.Add(HttpConstants.ContentType, contentType);
			}
		}
	}
}
