/*
 * An exception type whose message is always "Analytics disabled", optionally wrapping an inner
 * exception as the underlying cause.
 */
namespace Rentevia.Core.Analytics
{
    public class AnalyticsDisabledException : System.Exception
    {
        public AnalyticsDisabledException() : base("Analytics disabled")
        {
        }

        public AnalyticsDisabledException(System.Exception innerException) : base("Analytics disabled", innerException)
        {
        }
    }
}
