namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception handling if the SSL certification is invalid
    /// </summary>
    public class SslInvalidException : ApiException
    {
        #region SslInvalidException ()
        /// <summary>
        /// Constructor
        /// </summary>
        public SslInvalidException() : base()
        {
        }
        #endregion

        /// <summary>
        /// overriding the default message
        /// </summary>
        public override string Message
        {
            // Fixed Error.SslInvalid text. No certificate or host detail is carried for display.
            get
            {
                return Error.SslInvalid;
            }
        }
    }
}
