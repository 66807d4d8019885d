/*
 * Authentication outcomes: Refreshed is kept separate from Succeeded, and Cancelled separate from
 * FailedWithError.
 */
namespace Fenvivia.Common.Storage.Enumerations
{
    public enum StorageAuthCompletionState
    {
        Succeeded,
        Refreshed,
        Cancelled,
        FailedWithError,
    }
}
