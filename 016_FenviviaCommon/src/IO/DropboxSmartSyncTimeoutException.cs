/*
 * Signals a smart-sync timeout; it sits directly under DropboxSmartSyncException, outside the
 * download-failed branch, so it needs its own catch.
 */
namespace Fenvivia.Common.IO
{
    public class DropboxSmartSyncTimeoutException : DropboxSmartSyncException
    {
        #region Constructors

        public DropboxSmartSyncTimeoutException()
        {
        }

        #endregion

        #region Public Override Properties

        /// <summary>
        /// Returns the localized resource text as the message on each access.
        /// </summary>
        public override string Message
        {
            get
            {
                return RenteviaServer.Localization.L.Core.DropboxSmartSyncTimeoutException;
            }
        }

        #endregion
    }
}
