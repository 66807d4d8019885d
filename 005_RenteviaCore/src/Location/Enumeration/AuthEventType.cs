/*
 * Lists four authentication event outcomes; Succeeded is the default value.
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
