namespace Rentevia.Core
{
    using Rentevia.Assets.Strings;
    using Rentevia.Core.UserManagement;

    public class GroupLeaveAsLastOwnerException : KeyServerException
    {
        private readonly IGroup group;

        public GroupLeaveAsLastOwnerException(IGroup group)
        {
            this.group = group;
        }

        /// <summary>
        /// group must be non-null, otherwise reading Message throws while formatting.
        /// </summary>
        public override string Message => string.Format(SecStrings.MSG_LastGroupOwnerLeavingNotAllowed, this.group.DisplayName);
    }
}
