namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// The exception when trying to mount pnp but Rentevia is not admin
    /// </summary>
    public class MountAsPnpFailedException : FileSystemException
    {
        #region MountAsPnpFailedException ()
        public MountAsPnpFailedException()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Shares the general mount title with other mount failures, so only the message tells this
        /// case apart.
        /// </summary>
        public override string Title
        {
            get
            {
                return Error.FileSystemException_GeneralMount_Title;
            }
        }

        /// <summary>
        /// The pnp-specific text comes from the Error resources and follows their culture.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.FileSystemException_MountAsPnp_Message;
            }
        }
    }
}
