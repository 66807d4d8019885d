/*
 * Converts the project's HttpMethod into System.Net.Http.HttpMethod by passing its ToString text
 * as the method name.
 */
using Rentevia.Legacy.Api.Generic.Models.Http;

namespace Fenvivia.Common.Http
{
	public static class HttpMethodMethods
	{
		public static System.Net.Http.HttpMethod CreateNativeHttpMethod(this HttpMethod method)
		{
			return new System.Net.Http.HttpMethod(method.ToString());
		}
	}
}
