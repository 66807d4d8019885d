/*
 * Outcome categories a pipe stage can report after handling data.
 */
namespace Fenvivia.Common.Analytics.Pipe.Base
{
    public enum AnalyticsStatusCode
    {
        Processed,
        CannotProcess,
        TryAgainLater,
        Error
    }
}
