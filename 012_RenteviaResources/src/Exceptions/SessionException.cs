namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception when problems with the user session occurs
    /// </summary>
    public class SessionException : System.Exception
    {
        #region SessionException ()
        /// <summary>
        /// Base of PasswordExpiredException; its Message stays the default System.Exception text.
        /// </summary>
        public SessionException() : base()
        {
        }
        #endregion
    }
}
