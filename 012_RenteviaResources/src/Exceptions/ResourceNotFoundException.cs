namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception reflecting a resource not found exception
    /// </summary>
    public class ResourceNotFoundException : ApiException
    {
        #region ResourceNotFoundException ()
        public ResourceNotFoundException() : base()
        {
        }
        #endregion

        /// <summary>
        /// Fallback text. UserNotFoundException and OrganizationNotFoundException replace it with
        /// their own.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.ResourceNotFound;
            }
        }
    }
}
