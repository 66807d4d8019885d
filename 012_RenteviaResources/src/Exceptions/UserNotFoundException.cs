namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if the user was not found ont he server
    /// </summary>
    public class UserNotFoundException : ResourceNotFoundException
    {
        #region UserNotFoundException ()
        public UserNotFoundException()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Overrides the ResourceNotFoundException text, so handlers catching the base type still
        /// show the user-specific message.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.UserNotFound;
            }
        }
    }
}
