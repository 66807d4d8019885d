namespace Rentevia.Core
{
    public static class RenteviaConstants
    {
        /// <summary>
        /// Added to a parsed key server reply to tell whether it came from the cache.
        /// </summary>
        public const string ApiResultCached = "cached";
        /// <summary>
        /// Values of the Server header by which a reply is known to come from the key server.
        /// </summary>
        public const string KestrelHttpServer = "Kestrel";
        public const string UnknownHttpServer = "unknown";
        public const string ErrorSecApiUnknownHttpStatusCode = "Error: Unknown HTTP status code {0}.";
        public const string ErrorSecApiArtifactLocationMissing = "Error: No artifact location was received.";
    }
}
