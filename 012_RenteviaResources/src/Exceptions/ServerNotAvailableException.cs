namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception handling if the service is down (503)
    /// </summary>
    public class ServerNotAvailableException : ApiException
    {
        #region ServerNotAvailableException ()
        /// <summary>
        /// Constructor
        /// </summary>
        public ServerNotAvailableException() : base()
        {
        }
        #endregion

        /// <summary>
        /// Fixed text. The status code is not stored, unlike UnknownServerException.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.ServerNotAvailable;
            }
        }
    }
}
