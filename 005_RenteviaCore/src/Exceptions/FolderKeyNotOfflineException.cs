/*
 * Defines a file-operation exception whose message is always read from the SecStrings resource,
 * not supplied by the caller.
 */
using Rentevia.Assets.Strings;


namespace Rentevia.Core.Exceptions
{
    public class FolderKeyNotOfflineException : FileOperationsException
    {
        #region CONSTRUCTOR

        public FolderKeyNotOfflineException() : base()
        {
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Overriding Message means any text given to the base exception is ignored; the value is
        /// fetched anew on each read.
        /// </summary>
        public override string Message
        {
            get
            {
                var message = SecStrings.MSG_OperationNotCompletedCauseOnlineOnlyMakeOffline;
                return message;
            }
        }

        #endregion
    }
}
