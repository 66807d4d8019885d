/*
 * An ApiException without fields; Message returns the Error.TooManyInvalidRequestsException
 * resource string, so unlike UnknownServerException it carries no request method, path or status.
 */
namespace Rentevia.Resources.Exceptions
{
    public class TooManyInvalidRequestsException : ApiException
    {
        #region TooManyInvalidRequestsException ()
        /// <summary>
        /// Constructor
        /// </summary>
        public TooManyInvalidRequestsException() : base()
        {
        }
        #endregion

        public override string Message
        {
            get
            {
                return Error.TooManyInvalidRequestsException;
            }
        }
    }
}
