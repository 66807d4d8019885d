namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception handling if request timed out
    /// </summary>
    public class RequestTimedOutException : ApiException
    {
        #region RequestTimedOutException ()
        /// <summary>
        /// Constructor
        /// </summary>
        public RequestTimedOutException() : base()
        {
        }
        #endregion

        /// <summary>
        /// Kept apart from RequestAbortedException so a timeout and an abort can be caught and
        /// worded separately.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.RequestTimedOut;
            }
        }
    }
}
