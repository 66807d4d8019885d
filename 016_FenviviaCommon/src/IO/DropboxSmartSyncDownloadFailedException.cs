/*
 * Abstract base that lets callers catch the file and folder offline or not-running exceptions
 * together.
 */
namespace Fenvivia.Common.IO
{
    public abstract class DropboxSmartSyncDownloadFailedException : DropboxSmartSyncException
    {
        #region Constructors

        protected DropboxSmartSyncDownloadFailedException()
        {
        }

        #endregion
    }
}
