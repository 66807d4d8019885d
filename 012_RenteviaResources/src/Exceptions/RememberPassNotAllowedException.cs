namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if the user has set the option that the password store is not allowed 
    /// for his whole organization and he tries to set the store password option anyway.
    /// </summary>
    public class RememberPassNotAllowedException : ApiException
    {
        #region RememberPassNotAllowedException()
        /// <summary>
        /// Constructor
        /// </summary>
        public RememberPassNotAllowedException()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Always the fixed Error.PasswordStoreNotAllowed text. No organisation or user detail
        /// travels with this exception.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.PasswordStoreNotAllowed;
            }
        }
    }
}
