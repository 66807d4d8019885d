namespace Rentevia.Core
{
    using Rentevia.Assets.Strings;

    public class GroupMembershipNotFoundException : KeyServerException
    {
        public GroupMembershipNotFoundException()
        {
        }

        /// <summary>
        /// Message is constant; no details about the missing membership are carried.
        /// </summary>
        public override string Message
        {
            get
            {
                return SecStrings.MSG_InternalErrorGroupMembershipNotFound;
            }
        }
    }
}
