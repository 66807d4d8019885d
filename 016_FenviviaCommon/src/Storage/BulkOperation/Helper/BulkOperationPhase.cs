/*
 * Two operation phases; Preparing is 0 and so is the default.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public enum BulkOperationPhase
    {
        Preparing = 0,
        Executing = 1,
    }
}
