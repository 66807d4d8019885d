namespace Rentevia.Core.Exceptions
{
    using Rentevia.Assets.Strings;

    public class PolicyException : SecDetailedException
    {
        /// <summary>
        /// The caller's text becomes the detail line between a fixed policy title and a fixed
        /// contact-admin hint.
        /// </summary>
        public PolicyException(string restrictonMessage)
            : base(SecStrings.LAB_PolicyRestriction, restrictonMessage, SecStrings.MSG_IfNeedAssistanceContactCompanyAdministrator)
        {
        }
    }
}
