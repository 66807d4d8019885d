/*
 * Wraps a byte array in a new GzipContent and returns it as AbstractHttpContent to callers of
 * IHttpContentFactory.
 */
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Fenvivia.Common.Http.Content
{
    public class HttpContentFactoryImpl : IHttpContentFactory
    {
        public HttpContentFactoryImpl()
        {

        }

        public AbstractHttpContent CreateGzipContent (byte[] bytes)
        {
            // Each call builds its own instance, and the factory keeps no state between calls.
            AbstractHttpContent content = new GzipContent (bytes);

            return content;
        }
    }
}
