/*
 * Signals a smart-sync download already in progress; it derives directly from
 * DropboxSmartSyncException, so catching DropboxSmartSyncDownloadFailedException misses it.
 */
namespace Fenvivia.Common.IO
{
    public class DropboxSmartSyncAlreadyDownloadingException : DropboxSmartSyncException
    {
        #region Constructors

        public DropboxSmartSyncAlreadyDownloadingException()
        {
        }

        #endregion

        #region Public Override Properties

        /// <summary>
        /// The localized text replaces the message, since no message is passed to the base
        /// constructor.
        /// </summary>
        public override string Message
        {
            get
            {
                return RenteviaServer.Localization.L.Core.DropboxSmartSyncAlreadyDownloadingException;
            }
        }

        #endregion
    }
}
