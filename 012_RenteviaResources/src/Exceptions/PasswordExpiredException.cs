namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception is thrown if the user's password expired
    /// </summary>
    public class PasswordExpiredException : SessionException
    {
        /// <summary>
        /// Stored as given, with no check, so zero or negative values pass through.
        /// </summary>
        private int passwordLengthMin;
        /// <summary>
        /// The minimum length a new password has to be
        /// </summary>
        public int PasswordLengthMin
        {
            get
            {
                return passwordLengthMin;
            }
            set
            {
                passwordLengthMin = value;
            }
        }

        /// <summary>
        /// Typed as object, so readers must cast it to whatever type the thrower stored.
        /// </summary>
        private object userObject;
        /// <summary>
        /// The JSON object containing the missing user information
        /// </summary>
        public object UserObject
        {
            get
            {
                return userObject;
            }
            set
            {
                userObject = value;
            }
        }

        /// <summary>
        /// Message is not overridden, so it falls through SessionException to the default
        /// System.Exception text.
        /// </summary>
        public PasswordExpiredException(int passwordLengthMin, object userObject)
        {
            PasswordLengthMin = passwordLengthMin;
            UserObject = userObject;
        }
    }
}
