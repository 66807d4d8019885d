/*
 * An ApiException with no data of its own; Message returns the Error.TooManyDevicesException
 * resource string on each read.
 */
namespace Rentevia.Resources.Exceptions
{
    public class TooManyDevicesException : ApiException
    {
        #region TooManyDevicesException ()
        /// <summary>
        /// Constructor
        /// </summary>
        public TooManyDevicesException() : base()
        {
        }
        #endregion

        public override string Message
        {
            get
            {
                return Error.TooManyDevicesException;
            }
        }
    }
}
