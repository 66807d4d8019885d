/*
 * Sends HttpRequest objects through one shared System.Net.Http.HttpClient and turns the replies
 * into HttpResponse objects. Execute waits for the network, then has BuildClientRequestMessage
 * build the message: parameters go into the URL, headers are copied, the body comes from the
 * Build*Content helpers and If-None-Match from the ETag cache. Execute adds Basic credentials when
 * needed and sends synchronously. BuildHttpResponse then answers a Digest challenge, writes
 * downloads to disk or reads the body, and reads or fills the ETag cache. The cache is consulted
 * only after a non-null cache has been assigned through ETagCache, and a timeout is retried once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Fenvivia.Common.Async;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Helper;
using ByteArrayContent = Fenvivia.Common.Http.Content.ByteArrayContent;
using FileMode = Fenvivia.Common.Storage.FileMode;

namespace Fenvivia.Common.Http
{
	/// <summary>
	/// Wrapper class for HTTP communication, that figures out what type of communication should be 
	/// done based on the type of HttpRequest. Its a very simple request <=> response handler.
	/// </summary>
	public class HttpClient : IHttpClient
	{
		/// <summary>
		/// Upper bound, in one-second waits, on how long Execute polls for network availability
		/// before giving up with TimeoutException; 15 means at most about 15 seconds.
		/// </summary>
		private const int MaxWait = 15;
		private readonly bool _obfuscateLog;
		/// <summary>
		/// Static, so every instance of this class shares one underlying client and its
		/// DefaultRequestHeaders; it is created by the first constructor call that finds it null.
		/// </summary>
		private static System.Net.Http.HttpClient _httpClient;
		/// <summary>
		/// Set to true only by the ETagCache setter when a non-null cache is assigned; every cache
		/// lookup and store checks it first, so ETagCache is not read while no cache is set.
		/// </summary>
		private bool _useEtagCache;
		private IETagCache _eTagCache;

		/// <summary>
		/// Chains to the cache constructor with a null cache, so instances made this way start with
		/// ETag caching off until ETagCache is assigned; the log flag is set after the chained
		/// constructor has run.
		/// </summary>
		public HttpClient(SSLVerifier sslVerifier, bool obfuscateLog = true) : this(sslVerifier, null)
		{
			_obfuscateLog = obfuscateLog;
		}

		public HttpClient(SSLVerifier sslVerifier, IETagCache etagCache)
		{
			if (_httpClient == null)
			{
				_httpClient = new System.Net.Http.HttpClient();
			}
			if (sslVerifier != null)
			{
				SSLVerifierHelper.AddSSLVerifier(sslVerifier);
			}
			ETagCache = etagCache;
		}

		public IETagCache ETagCache
		{
			private get { return _eTagCache; }
			// Null is ignored rather than clearing the cache, so once enabled, caching can be
			// switched to another cache but not turned off through this property.
			set
			{
				if (value == null)
				{
					return;
				}

				_eTagCache = value;
				_useEtagCache = true;
			}
		}

		/// <summary>
		/// Returns a non-null response or throws: TimeoutException when the network stays down or a
		/// timeout repeats, InvalidSSLException, UnknownHostException or InternalException for the
		/// mapped failures, and the original exception otherwise.
		/// </summary>
		public HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken)
		{
			// Collects request, response or error text into one log entry, written once at the end
			// of the try block or in the catch block.
			var httpLog = new StringBuilder();
			if (Log.Enabled)
			{
				httpLog.AppendLine("------- REQUEST --------");
				if (request == null)
				{
					httpLog.AppendLine("<no request>");
				}
				else
				{
					httpLog.AppendLine(request.ToString(_obfuscateLog));
				}
			}

			// Polls once per second while the network is down, up to MaxWait times; if it is still
			// down afterwards, no request is attempted.
			for (int i = 0; !EnvironmentUtils.IsNetworkAvailable() && i < MaxWait; i++)
			{
				Log.Network.Warn("Network not available.... (waiting)");
				// A fresh, never-signalled event is used only as a one-second blocking sleep.
				new ManualResetEvent(false).WaitOne(TimeSpan.FromSeconds(1));
			}

			if (!EnvironmentUtils.IsNetworkAvailable())
			{
				throw new TimeoutException();
			}

			// Allows exactly one retry: the first timeout sets this flag and jumps back to retry,
			// and a second timeout becomes TimeoutException.
			bool hasRetried = false;
			HttpResponse httpResponse = null;

			retry:
			try
			{
				// The message is rebuilt on each attempt because an HttpRequestMessage cannot be
				// sent twice by HttpClient.
				var httpRequestMessage = BuildClientRequestMessage(request, cancellationToken);
				// Basic credentials are added up front for Basic or Undefined authorization,
				// unless the headers already carry Authorization, for example a Digest header
				// stored on the request by an earlier exchange.
				if (request != null && (request.HttpAuthorization.Type == HttpAuthorization.HttpAuthorizationType.Basic || request.HttpAuthorization.Type == HttpAuthorization.HttpAuthorizationType.Undefined) && !httpRequestMessage.Headers.Contains("Authorization"))
				{
					HandleBasicAuthorization(httpRequestMessage, request);
				}

				// Blocks the calling thread until the whole body has been buffered
				// (ResponseContentRead), so BuildHttpResponse can read it without further network
				// waits.
				var response = AsyncHelpers.RunSync(
					() => _httpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseContentRead, cancellationToken));

				// BuildHttpResponse may send a second request to answer a Digest challenge, so
				// this call can involve two round trips.
				httpResponse = BuildHttpResponse(response, httpRequestMessage, request, cancellationToken);

				//it's important to clear the default headers of _httpClient here, as http://blog.francium.tech/dedicated-dont-reuse-httpclient-instances-f1d012d05a25 describes
				// these might be lost otherwise.
				_httpClient.DefaultRequestHeaders.Clear();

				if (Log.Enabled)
				{
					httpLog.AppendLine("------- RESPONSE -------");
					if (httpResponse == null)
					{
						httpLog.AppendLine("<no response>");
					}
					else
					{
						httpLog.AppendLine(httpResponse.ToString(_obfuscateLog));
					}
					Log.Network.Info(httpLog.ToString());
				}
			}
			catch (Exception e)
			{
				if (Log.Enabled)
				{
					httpLog.AppendLine("------- ERROR ----------");
					httpLog.AppendLine(Log.ExceptionToString(e));
					Log.Network.Error(httpLog.ToString());
				}

				// if we can't reach the request, we get an OperationCancelException, we
				// cancel regardless how many re-tries we've made.
				if (e is OperationCanceledException || e.InnerException is OperationCanceledException)
				{
					// A cancelled token means the caller asked to stop, so the exception is
					// rethrown without a retry; otherwise the cancellation is treated as a request
					// timeout.
					if (cancellationToken.IsCancellationRequested)
					{
						throw;
					}

					if (!hasRetried)
					{
						Log.Network.Warn("Request has been timed out, trying again in second...");
						new ManualResetEvent(false).WaitOne(TimeSpan.FromSeconds(1));
						hasRetried = true;
						goto retry;
					}
					else
					{
						throw new TimeoutException();
					}
				}
				else
				{
					// catch SSL Exception
					if (SSLVerifierHelper.IsSSLException(e))
					{
						// The base exception's message is carried over so the reason for the SSL
						// failure survives the wrapping.
						throw new InvalidSSLException(e.GetBaseException().Message);
					}
					// A WebException inside the error is reported as an unknown host; any other
					// error is rethrown unchanged.
					if (e.InnerException is WebException)
					{
						throw new UnknownHostException();
					}
					throw;
				}
			}
			// Guards against a null response, so the caller gets InternalException rather
			// than null.
			if (httpResponse == null)
			{
				throw new InternalException();
			}
			return httpResponse;
		}

		/// <summary>
		/// Answers a GET from the ETag cache without any network call. It returns a 304 NotModified
		/// response carrying the cached body and headers, or null when caching is off, the method
		/// is not GET or the base URL has no entry. The message is built only to obtain the final
		/// URL with its parameters.
		/// </summary>
		public HttpResponse TryGetCachedResponse(HttpRequest request)
		{
			var httpClientRequest = BuildClientRequestMessage(request, new CancellationToken());
			// Cache entries are looked up by the base URL from HttpUtils.GetBaseUrl, the same key
			// that BuildClientRequestMessage and BuildHttpResponse use for their lookups.
			var baseUrl = HttpUtils.GetBaseUrl(httpClientRequest.RequestUri.ToString());
			EtagCacheEntry etagCacheEntry = null;
			var useCachedResource = _useEtagCache && ETagCache.TryGetResource(baseUrl, out etagCacheEntry) && request.Method == HttpMethod.GET;
			var cachedContent = new StringContent();

			if (useCachedResource && etagCacheEntry != null)
			{
				cachedContent.ContentString = etagCacheEntry.ContentString;
				cachedContent.Headers = etagCacheEntry.Headers;
				var cachedHttpResponse = new HttpResponse(HttpStatusCode.NotModified, cachedContent, etagCacheEntry.Headers);
				return cachedHttpResponse;
			}

			return null;
		}

		/// <summary>
		/// A 401 carrying WWW-Authenticate under Digest or Undefined authorization is answered
		/// once. The Digest header is computed and stored in request.Headers, where it stays on the
		/// caller's request, then the message is rebuilt and resent. The body then goes to a file
		/// for HttpDownloadRequest, comes from the cache on a 304, or is read as a string and
		/// cached when a 200 carries a valid ETag.
		/// </summary>
		private HttpResponse BuildHttpResponse(HttpResponseMessage httpResponseMessage, HttpRequestMessage httpClientRequest, HttpRequest request, CancellationToken cancellationToken)
		{
			var content = new StringContent();

			if (request.HttpAuthorization.Type == HttpAuthorization.HttpAuthorizationType.Digest || request.HttpAuthorization.Type == HttpAuthorization.HttpAuthorizationType.Undefined)
			{
				if (httpResponseMessage.Headers.Contains("WWW-Authenticate") && httpResponseMessage.StatusCode == HttpStatusCode.Unauthorized)
				{
					var digestAutHandler = new DigestAuthorizationHandler();
					var authorizationHeader = digestAutHandler.ComputeDigestHeader(httpClientRequest, httpResponseMessage, request, cancellationToken);
					request.Headers.Remove("Authorization");
					request.Headers.Add("Authorization", authorizationHeader);
					httpClientRequest = BuildClientRequestMessage(request, cancellationToken);

					// This resend uses ResponseHeadersRead, unlike Execute, so the body is read
					// from the connection only when SaveContentToFile or ReadAsStringAsync
					// consumes it.
					httpResponseMessage = AsyncHelpers.RunSync(
						() => _httpClient.SendAsync(httpClientRequest, HttpCompletionOption.ResponseHeadersRead, cancellationToken));
				}
			}
			// Must run before ReadAsStringAsync below, which relies on the charset in
			// Content-Type.
			httpResponseMessage = FixHeaders(httpResponseMessage);

			if (request is HttpDownloadRequest)
			{
				var downloadRequest = (HttpDownloadRequest)request;
				SaveContentToFile(downloadRequest, httpResponseMessage, cancellationToken);
			}
			else
			{
				// use cached content from somewhere
				EtagCacheEntry etagCacheEntry = null;
				var baseUrl = HttpUtils.GetBaseUrl(httpClientRequest.RequestUri.ToString());
				// The cached body is used only when a GET got 304 NotModified and the cache holds
				// an entry for the base URL; a 304 without an entry falls through and reads the
				// body the server sent.
				var useCachedResource = _useEtagCache && ETagCache.TryGetResource(baseUrl, out etagCacheEntry) && request.Method == HttpMethod.GET && httpResponseMessage.StatusCode == HttpStatusCode.NotModified;
				if (useCachedResource)
				{
					content.ContentString = etagCacheEntry.ContentString;
					content.Headers = etagCacheEntry.Headers;
				}
				// set new content
				else
				{
					var contentText = AsyncHelpers.RunSync(() => httpResponseMessage.Content.ReadAsStringAsync());
					content.ContentString = contentText;

					// and cache it
					IEnumerable<string> etagValues;
					// Only 200 OK replies with an ETag header are cached, and only when caching is
					// enabled; other statuses just return the body read above.
					if (_useEtagCache && httpResponseMessage.Headers.TryGetValues("ETag", out etagValues) && httpResponseMessage.StatusCode == HttpStatusCode.OK)
					{
						var etag = etagValues.FirstOrDefault();
						if (HttpUtils.IsValidETag(etag))
						{
							// we have to take only the first header value and build a new dictionary
							// if more than only one value is defined,  because the ETagCache is only defined to deal with single headers
							// and we need the same key and count of headers then in the responses when getting cached content
							var responseHeaders = httpResponseMessage.Headers.ToDictionary(header => header.Key, header => string.Join(" ", header.Value));

							ETagCache.CacheResource(request.Url, etag, contentText, responseHeaders);
						}
					}
				}
			}

			// Multi-valued headers are flattened by joining their values with a space; for example
			// two Via values "a" and "b" become "a b".
			var responseHttpHeaders = httpResponseMessage.Headers.ToDictionary(header => header.Key, header => string.Join(" ", header.Value));
			var contentHttpHeaders = httpResponseMessage.Content.Headers.ToDictionary(header => header.Key, header => string.Join(" ", header.Value));

			// Content headers such as Content-Type and Content-Length are merged in, and on a key
			// clash the response-level header wins.
			foreach (var contentKvp in contentHttpHeaders)
			{
				if (!responseHttpHeaders.ContainsKey(contentKvp.Key))
				{
					responseHttpHeaders.Add(contentKvp.Key, contentKvp.Value);
				}
			}

			return new HttpResponse(httpResponseMessage.StatusCode, content, responseHttpHeaders);
		}

		private HttpResponseMessage FixHeaders(HttpResponseMessage response)
		{
			// workaround: .NET uses '"utf-8"' while HTML style guides uses 'UTF-8' hence response.Content.ReadAsStringAsync() fails
			IEnumerable<string> values;
			if (response.Content.Headers.TryGetValues("Content-Type", out values))
			{
				foreach (var contentType in values)
				{
					if (contentType.Contains("\"utf-8\""))
					{
						// Example: text/html; charset="utf-8" becomes text/html; charset=UTF-8.
						// The response is changed in place and the same instance is returned.
						var fixedContentType = contentType.Replace("\"utf-8\"", "UTF-8");
						response.Content.Headers.Remove("Content-Type");
						response.Content.Headers.Add("Content-Type", fixedContentType);
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Copies every header except Content-Type onto the request message. Content-Type is held
		/// back because it belongs on the content object and can only be applied after BuildContent
		/// has created the body. A message without content simply drops it.
		/// </summary>
		private HttpRequestMessage BuildClientRequestMessage(HttpRequest request, CancellationToken cancellationToken)
		{
			var url = HttpUtils.ParameterDictionaryToUrl(request.Url, request.Parmeters);
			var requestMethod = BuildRequestMethod(request.Method);
			var httpClientRequest = new HttpRequestMessage(requestMethod, url);

			string contentType = null;
			foreach (var kvp in request.Headers)
			{
				if (kvp.Key.Equals("Content-Type"))
				{
					contentType = kvp.Value;
					continue;
				}
				try
				{
					// Headers.Add validates the value's format; on FormatException the value is
					// added without validation instead.
					httpClientRequest.Headers.Add(kvp.Key, kvp.Value);
				}
				catch (FormatException)
				{
					// Some servers do not accept Hostnames in the header like while the specification says it is possible 
					httpClientRequest.Headers.TryAddWithoutValidation(kvp.Key, kvp.Value);
				}
			}
			// we can't add a Content Type to GET requests
			if (request.Content != null)
			{
				httpClientRequest.Content = BuildContent(request, cancellationToken);
			}

			// set the content type of used by the content object
			if (request.Headers.ContainsKey("Content-Type") && httpClientRequest.Content != null)
			{
				// Replaces whatever Content-Type the content builder set, for example text/plain
				// from StringContent, with the caller's value.
				httpClientRequest.Content.Headers.Remove("Content-Type");
				httpClientRequest.Content.Headers.Add("Content-Type", contentType);
			}

			// if cache enabled, lookup e-tag of a GET in cache and put it as "If-None-Match"
			if (_useEtagCache && request.Method == HttpMethod.GET)
			{
				var baseUrl = HttpUtils.GetBaseUrl(url);
				string eTag;
				// A cached ETag for this base URL turns the GET into a conditional request, so an
				// unchanged resource comes back as 304 and BuildHttpResponse serves it from the
				// cache.
				var hasEtag = ETagCache.TryGetEtag(baseUrl, out eTag);
				if (hasEtag)
				{
					httpClientRequest.Headers.Add("If-None-Match", eTag);
				}
			}

			return httpClientRequest;
		}

		/// <summary>
		/// Streams the response body into TargetPath in 4096-byte chunks and reports the running
		/// byte total to Progress after each chunk; for example, a 10000-byte body reports 4096,
		/// 8192 and then 10000.
		/// </summary>
		private static void SaveContentToFile(HttpDownloadRequest downloadRequest, HttpResponseMessage httpHeaderResponseMessage, CancellationToken cancellationToken)
		{
			var fileSystemOperator = StorageService.GetLocalStorage();
			// Create target
			using (var destinationStream = fileSystemOperator.Open(downloadRequest.TargetPath, FileMode.OpenOrCreate))
			{
				// OpenOrCreate keeps existing bytes, so the file is truncated first; otherwise a
				// shorter download would leave old data at its end.
				destinationStream.SetLength(0);
				// Copy content
				using (var contentStream = AsyncHelpers.RunSync(() => httpHeaderResponseMessage.Content.ReadAsStreamAsync()))
				{
					const int bufferSize = 4096;
					var buffer = new byte[bufferSize];
					var read = 0;
					long totalDownloaded = 0;

					while ((read = contentStream.Read(buffer, 0, buffer.Length)) > 0)
					{
						// Cancellation is checked after each read, before writing, and leaves the
						// chunks written so far in the file.
						if (cancellationToken.IsCancellationRequested)
						{
							cancellationToken.ThrowIfCancellationRequested();
						}

						destinationStream.Write(buffer, 0, read);
						totalDownloaded += read;

						if (downloadRequest.Progress != null)
						{
							downloadRequest.Progress.Report(totalDownloaded);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the library's method enum to System.Net.Http methods; the extended verbs are built
		/// from their names because System.Net.Http.HttpMethod has no static members for them, and
		/// unmapped values throw InvalidOperationException.
		/// </summary>
		private static System.Net.Http.HttpMethod BuildRequestMethod(HttpMethod method)
		{
			switch (method)
			{
				case HttpMethod.GET:
					return System.Net.Http.HttpMethod.Get;

				case HttpMethod.POST:
					return System.Net.Http.HttpMethod.Post;

				case HttpMethod.PUT:
					return System.Net.Http.HttpMethod.Put;

				case HttpMethod.DELETE:
					return System.Net.Http.HttpMethod.Delete;

				case HttpMethod.PATCH:
					return new System.Net.Http.HttpMethod("PATCH");

				case HttpMethod.MOVE:
					return new System.Net.Http.HttpMethod("MOVE");

				case HttpMethod.COPY:
					return new System.Net.Http.HttpMethod("COPY");

				case HttpMethod.PROPFIND:
					return new System.Net.Http.HttpMethod("PROPFIND");

				case HttpMethod.MKCOL:
					return new System.Net.Http.HttpMethod("MKCOL");
			}

			throw new InvalidOperationException();
		}

		/// <summary>
		/// Picks a builder by the runtime type of request.Content, tested in a fixed order so the
		/// first matching type wins; only an HttpUploadRequest supplies a progress reporter, and
		/// unknown content types throw InvalidOperationException.
		/// </summary>
		private static HttpContent BuildContent(HttpRequest request, CancellationToken cancellationToken)
		{
			IProgress<long> progress = null;
			if (request is HttpUploadRequest)
			{
				progress = ((HttpUploadRequest)request).Progress;
			}

			//FileContent
			if (request.Content is FileContent)
			{
				return BuildFileContent(request.Content, progress, cancellationToken);
			}
			//FormDataContent
			if (request.Content is FormDataContent)
			{
				return BuildFormDataContent(request.Content);
			}
			//MultipartContent
			if (request.Content is MultipartContent)
			{
				return BuildMultipartContent(request.Content, progress, cancellationToken);
			}
			//MultipartFormDataContent
			if (request.Content is MultipartFormDataContent)
			{
				return BuildMultipartFormDataContent(request.Content, progress, cancellationToken);
			}
			//ByteArrayContent
			if (request.Content is ByteArrayContent)
			{
				return BuildByteArrayContent(request.Content, progress, cancellationToken);
			}
			//StringContent
			if (request.Content is StringContent)
			{
				return BuildStringContent(request.Content);
			}

			throw new InvalidOperationException();
		}

		/// <summary>
		/// With a progress reporter, the file is opened through the storage overload that takes
		/// progress and the token, otherwise with plain Open; the returned StreamContent owns the
		/// stream.
		/// </summary>
		private static StreamContent BuildFileContent(AbstractHttpContent content, IProgress<long> progress, CancellationToken cancellationToken)
		{
			var fileStorage = StorageService.GetLocalStorage();
			var fileContent = (FileContent)content;

			var fileStream = progress == null
				? fileStorage.Open(fileContent.FilePath, FileMode.Open)
				: fileStorage.Open(fileContent.FilePath, progress, cancellationToken);

			var result = new StreamContent(fileStream);
			result = (StreamContent)InsertHeaders(result, content.Headers);
			return result;
		}

		private static HttpContent BuildByteArrayContent(AbstractHttpContent content, IProgress<long> progress, CancellationToken cancellationToken)
		{
			if (progress == null)
			{
				var result = new System.Net.Http.ByteArrayContent(((ByteArrayContent)content).ByteContent);
				result = (System.Net.Http.ByteArrayContent)InsertHeaders(result, content.Headers);
				return result;
			}
			// With progress, the bytes are wrapped in a MemoryStream inside CountingOutputStream
			// and sent as StreamContent, so progress is reported as the stream is read rather than
			// all at once.
			Stream memoryStream = new CountingOutputStream(new MemoryStream(((ByteArrayContent)content).ByteContent), progress, cancellationToken);
			var streamingContent = new StreamContent(memoryStream);
			streamingContent = (StreamContent)InsertHeaders(streamingContent, content.Headers);
			return streamingContent;
		}

		private static System.Net.Http.StringContent BuildStringContent(AbstractHttpContent content)
		{
			// Caller headers are applied first and UnwantedHeaders are stripped afterwards, so a
			// key that appears in both ends up removed.
			var result = new System.Net.Http.StringContent(((Http.StringContent)content).ContentString);
			result = (System.Net.Http.StringContent)InsertHeaders(result, content.Headers);
			result = (System.Net.Http.StringContent)RemoveHeaders(result, content.UnwantedHeaders);
			return result;
		}

		private static FormUrlEncodedContent BuildFormDataContent(AbstractHttpContent content)
		{
			var result = new FormUrlEncodedContent(((FormDataContent)content).Content);
			result = (FormUrlEncodedContent)InsertHeaders(result, content.Headers);
			return result;
		}

		private static System.Net.Http.MultipartFormDataContent BuildMultipartFormDataContent(AbstractHttpContent content, IProgress<long> progress, CancellationToken cancellationToken)
		{
			var httpContent = new System.Net.Http.MultipartFormDataContent();
			httpContent = (System.Net.Http.MultipartFormDataContent)InsertHeaders(httpContent, content.Headers);
			// Parts are built by type and share one progress reporter and token. File, form,
			// byte-array and string parts get a form name, defaulting to "data", "form", "data" or
			// "text" when Name is empty. Nested multipart parts are added without a name.
			foreach (var childContent in ((MultipartFormDataContent)content).Contents)
			{
				if (childContent is FileContent)
				{
					httpContent.Add(BuildFileContent(childContent, progress, cancellationToken), string.IsNullOrEmpty(childContent.Name) ? "data" : childContent.Name);
				}
				else if (childContent is FormDataContent)
				{
					httpContent.Add(BuildFormDataContent(childContent), string.IsNullOrEmpty(childContent.Name) ? "form" : childContent.Name);
				}
				else if (childContent is MultipartContent)
				{
					httpContent.Add(BuildMultipartContent(childContent, progress, cancellationToken));
				}
				else if (childContent is MultipartFormDataContent)
				{
					httpContent.Add(BuildMultipartFormDataContent(childContent, progress, cancellationToken));
				}
				else if (childContent is ByteArrayContent)
				{
					httpContent.Add(BuildByteArrayContent(childContent, progress, cancellationToken), string.IsNullOrEmpty(childContent.Name) ? "data" : childContent.Name);
				}
				else if (childContent is Http.StringContent)
				{
					httpContent.Add(BuildStringContent(childContent), string.IsNullOrEmpty(childContent.Name) ? "text" : childContent.Name);
				}
				else
				{
					throw new InvalidOperationException();
				}
			}
			return httpContent;
		}

		private static System.Net.Http.MultipartContent BuildMultipartContent(AbstractHttpContent content, IProgress<long> progress, CancellationToken cancellationToken)
		{
			var httpContent = new System.Net.Http.MultipartContent();
			httpContent = (System.Net.Http.MultipartContent)InsertHeaders(httpContent, content.Headers);
			// Uses the same dispatch as BuildMultipartFormDataContent, except that every part is
			// added without a name.
			foreach (var childContent in ((MultipartContent)content).Contents)
			{
				if (childContent is FileContent)
				{
					httpContent.Add(BuildFileContent(childContent, progress, cancellationToken));
				}
				else if (childContent is FormDataContent)
				{
					httpContent.Add(BuildFormDataContent(childContent));
				}
				else if (childContent is MultipartContent)
				{
					httpContent.Add(BuildMultipartContent(childContent, progress, cancellationToken));
				}
				else if (childContent is MultipartFormDataContent)
				{
					httpContent.Add(BuildMultipartFormDataContent(childContent, progress, cancellationToken));
				}
				else if (childContent is ByteArrayContent)
				{
					httpContent.Add(BuildByteArrayContent(childContent, progress, cancellationToken));
				}
				else if (childContent is Http.StringContent)
				{
					httpContent.Add(BuildStringContent(childContent));
				}
				else
				{
					throw new InvalidOperationException();
				}
			}
			return httpContent;
		}

		/// <summary>
		/// Each header replaces any existing value for its key, because Add would otherwise append
		/// a second value; the same instance is returned so callers can cast it back to its
		/// concrete type.
		/// </summary>
		private static HttpContent InsertHeaders(HttpContent content, Dictionary<string, string> headers)
		{
			foreach (var kvp in headers)
			{
				if (content.Headers.Contains(kvp.Key))
				{
					content.Headers.Remove(kvp.Key);
				}
				content.Headers.Add(kvp.Key, kvp.Value);
			}
			return content;
		}

		private static HttpContent RemoveHeaders(HttpContent content, IEnumerable<string> headersToRemoveKeys)
		{
			// Remove returns false for keys that are absent, so missing headers are simply
			// skipped.
			foreach (var key in headersToRemoveKeys)
			{
				content.Headers.Remove(key);
			}
			return content;
		}

		/// <summary>
		/// Builds "Basic " plus the Base64 of the UTF-8 text username:password; for example user
		/// "a" with password "b" gives "Basic YTpi".
		/// </summary>
		private static void HandleBasicAuthorization(HttpRequestMessage clientRequest, HttpRequest request)
		{
			var credentials = String.Format("{0}:{1}", request.HttpAuthorization.Username, request.HttpAuthorization.Password);
			var encodedUserAuth = String.Format("Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));

			clientRequest.Headers.Add("Authorization", encodedUserAuth);
		}
	}
}
