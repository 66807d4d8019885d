/*
 * Creates HTTP content objects; gzip content compresses the given bytes when it is built.
 */
namespace Fenvivia.Common.Http.Content
{
	public class HttpContentFactoryImpl : IHttpContentFactory
	{
		public HttpContentFactoryImpl()
		{
		}

		public AbstractHttpContent CreateGzipContent(byte[] bytes)
		{
			return new GzipContent(bytes);
		}
	}
}
