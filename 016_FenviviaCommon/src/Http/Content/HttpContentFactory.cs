/*
 * Forwards gzip content creation to whichever IHttpContentFactory is assigned to the static
 * Implementation field.
 */
namespace Fenvivia.Common.Http.Content
{
    public static class HttpContentFactory
    {
        /// <summary>
        /// Starts null, so assign it before calling CreateGzipContent, or that call throws
        /// NullReferenceException.
        /// </summary>
        public static IHttpContentFactory Implementation = null;

        public static AbstractHttpContent CreateGzipContent(byte[] data)
        {
            AbstractHttpContent content = Implementation.CreateGzipContent(data);
            return content;
        }
    }

    public interface IHttpContentFactory
    {
        AbstractHttpContent CreateGzipContent(byte[] bytes);
    }
}
