/*
 * Download-failed exception for the file offline case, caught with its siblings through
 * DropboxSmartSyncDownloadFailedException and carrying the shared HResult.
 */
namespace Fenvivia.Common.IO
{
    public class DropboxSmartSyncFileOfflineException : DropboxSmartSyncDownloadFailedException
    {
        #region Constructors

        public DropboxSmartSyncFileOfflineException()
        {
        }

        #endregion

        #region Public Override Properties

        /// <summary>
        /// The localized resource text replaces the default message because the constructor passes
        /// none.
        /// </summary>
        public override string Message
        {
            get
            {
                return RenteviaServer.Localization.L.Core.DropboxSmartSyncFileOfflineException;
            }
        }

        #endregion
    }
}
