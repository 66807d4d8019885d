/*
 * Download-failed exception for the file not-running case; its implicit base constructor chain
 * still sets the shared HResult in DropboxSmartSyncException.
 */
namespace Fenvivia.Common.IO
{
    public class DropboxSmartSyncFileNotRunningException : DropboxSmartSyncDownloadFailedException
    {
        #region Constructors

        public DropboxSmartSyncFileNotRunningException()
        {
        }

        #endregion

        #region Public Override Properties

        /// <summary>
        /// The message is read from the localization resource on every access instead of being
        /// stored.
        /// </summary>
        public override string Message
        {
            get
            {
                return RenteviaServer.Localization.L.Core.DropboxSmartSyncFileNotRunningException;
            }
        }

        #endregion
    }
}
