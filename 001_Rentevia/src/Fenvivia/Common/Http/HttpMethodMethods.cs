/*
 * Converts the HttpMethod enum to System.Net.Http.HttpMethod by name, so GET becomes "GET".
 */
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
