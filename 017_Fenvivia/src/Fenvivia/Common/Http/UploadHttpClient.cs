/*
 * Declares an HttpClient subtype whose constructors forward their arguments unchanged to the base
 * class.
 */
namespace Fenvivia.Common.Http
{
    public class UploadHttpClient : HttpClient
    {
        public UploadHttpClient(SSLVerifier sslVerifier, bool obfuscateLog = true) : base(sslVerifier, obfuscateLog)
        {
        }

        public UploadHttpClient(SSLVerifier sslVerifier, IETagCache etagCache) : base(sslVerifier, etagCache)
        {
        }
    }
}
