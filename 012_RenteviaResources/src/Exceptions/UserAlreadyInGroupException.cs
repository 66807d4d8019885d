using Rentevia.Resources;

namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if the user was already to a organisation
    /// </summary>
    public class UserAlreadyInGroupException : ApiException
    {
        private string email;
        /// <summary>
        /// The email of the user
        /// </summary>
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        #region UserAlreadyInGroupException ()
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="email">
        /// The email of the user
        /// </param>
        public UserAlreadyInGroupException(string email) : base()
        {
            this.Email = email;
        }
        #endregion

        public override string Message
        {
            get
            {
                // Email goes where the resource text has its format item, and a null Email becomes
                // empty text. A malformed resource text makes string.Format throw when Message is
                // read.
                return string.Format(Error.Exception_UserAlreadyInGroup, Email);
            }
        }
    }
}
