namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception Handling if request was aborted
    /// </summary>
    public class RequestAbortedException : ApiException
    {
        #region RequestAbortedException ()
        /// <summary>
        /// Constructor
        /// </summary>
        public RequestAbortedException() : base()
        {
        }
        #endregion

        /// <summary>
        /// Always the fixed Error.RequestAborted text. No inner exception or request detail is
        /// kept.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.RequestAborted;
            }
        }
    }
}
