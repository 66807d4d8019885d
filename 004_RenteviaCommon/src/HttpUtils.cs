/*
 * Classifies status codes by listing specific enum members rather than by testing numeric ranges.
 */
using System.Net;

namespace Rentevia.Common
{
	public static class HttpUtils
	{
		public static bool Is2XX(this HttpStatusCode code)
		{
			// Only 200–206 count, so a cast value such as (HttpStatusCode)207 returns false.
			return code == HttpStatusCode.OK || code == HttpStatusCode.Created || code == HttpStatusCode.Accepted || code == HttpStatusCode.NonAuthoritativeInformation || code == HttpStatusCode.NoContent || code == HttpStatusCode.ResetContent || code == HttpStatusCode.PartialContent;
		}

		public static bool Is5XX(this HttpStatusCode code)
		{
			// Only 500–505 count, so 507 or 511 returns false.
			return code == HttpStatusCode.InternalServerError || code == HttpStatusCode.NotImplemented || code == HttpStatusCode.BadGateway || code == HttpStatusCode.ServiceUnavailable || code == HttpStatusCode.GatewayTimeout || code == HttpStatusCode.HttpVersionNotSupported;
		}
	}
}
