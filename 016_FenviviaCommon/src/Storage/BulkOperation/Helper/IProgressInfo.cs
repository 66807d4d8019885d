/*
 * Declares two settable strings describing the item currently being processed.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public interface IProgressInfo
    {
        string Subject { get; set; }

        string DisplayName { get; set; }
    }
}
