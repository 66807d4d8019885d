namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if the organisation was not found on the server
    /// </summary>
    public class OrganizationNotFoundException : ResourceNotFoundException
    {
        #region OrganizationNotFoundException ()
        public OrganizationNotFoundException() : base()
        {
        }
        #endregion

        /// <summary>
        /// Overrides the generic not-found text, so a handler catching ResourceNotFoundException
        /// still shows the organisation wording.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.OrganizationNotFound;
            }
        }
    }
}
