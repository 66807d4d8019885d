namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if we try to register a local user while we already have a user
    /// </summary>
    public class MaxOneUserAllowedException : FileKeyServerException
    {
        #region MaxOneUserAllowedException ()
        public MaxOneUserAllowedException() : base()
        {
        }
        #endregion

        /// <summary>
        /// Replaces any base text with the fixed Error.MaxOnUserAllowed resource, so no user detail
        /// appears.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.MaxOnUserAllowed;
            }
        }
    }
}
