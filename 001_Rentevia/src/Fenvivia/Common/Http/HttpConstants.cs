/*
 * Shared header names, media types and default part names used when building requests and their
 * content. AuthorizationBearer ends with a space so a token can be appended directly.
 */
namespace Fenvivia.Common.Http
{
	public class HttpConstants
	{
		public static readonly string MultipartBoundary = "---04b87436b21d49b1806eaf717b8b5244";
		public static readonly string ContentType = "Content-Type";
		public static readonly string Authorization = "Authorization";
		public static readonly string ContentEncoding = "Content-Encoding";
		public static readonly string ContentDisposition = "Content-Disposition";
		public static readonly string Accept = "Accept";
		public static readonly string AcceptLanguage = "Accept-Language";
		public static readonly string UserAgent = "User-Agent";
		public static readonly string AuthorizationBearer = "Bearer ";
		public static readonly string ContentApplicationOctetStream = "application/octet-stream";
		public static readonly string ContentApplicationXml = "application/xml";
		public static readonly string ContentApplicationJson = "application/json";
		public static readonly string ContentApplicationWwwFormUrlencoded = "application/x-www-form-urlencoded";
		/// <summary>
		/// Static initializers run in textual order, so MultipartBoundary must stay above these two
		/// lines. Moved below them, they would be built with an empty boundary. Any multipart body
		/// sent with these types must use that same boundary.
		/// </summary>
		public static readonly string ContentMultipartRelated = $"multipart/related; boundary={MultipartBoundary}";
		public static readonly string ContentMultipartMixed = $"multipart/mixed; boundary={MultipartBoundary}";
		public static readonly string ContentTextPlain = "text/plain";
		public static readonly string Utf8 = "utf-8";
		/// <summary>
		/// DefaultTextcontentName and DefaultDatacontentName hold the same value.
		/// </summary>
		public static readonly string DefaultTextcontentName = "default";
		public static readonly string DefaultDatacontentName = "default";
		public static readonly string DefaultFormcontentName = "---";
	}
}
