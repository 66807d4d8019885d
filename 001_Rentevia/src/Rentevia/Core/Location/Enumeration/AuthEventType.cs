/*
 * Four outcomes of authentication: succeeded, refreshed, cancelled, or failed with error.
 */
namespace Rentevia.Core.Location.Enumeration
{
    public enum AuthEventType
    {
        Succeeded,
        Refreshed,
        Cancelled,
        FailedWithError
    }
}
