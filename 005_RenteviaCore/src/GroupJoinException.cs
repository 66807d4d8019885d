namespace Rentevia.Core
{
    using Rentevia.Assets.Strings;

    public class GroupJoinException : CoreException
    {
        /// <summary>
        /// Holds the email passed in; it is inserted into the recovery suggestion text.
        /// </summary>
        private readonly string members;

        public GroupJoinException(string email)
        {
            this.members = email;
        }

        public override string FailureReason => SecStrings.MSG_UserEitherFreePersonalOrRestrictedByCompanyAdmin;

        public override string RecoverySuggestion => string.Format(SecStrings.DESC_ContactXToUpgradeOrAskAdminRemoveRestriction, this.members);
    }
}
