/*
 * Marker subtype of HttpClientException with no constructors of its own, so it carries only the
 * default message.
 */
namespace Fenvivia.Common.Http.Exceptions
{
    public class UnknownHostException : HttpClientException
    {
        
    }
}
