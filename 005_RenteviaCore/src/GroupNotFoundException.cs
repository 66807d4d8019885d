namespace Rentevia.Core
{
    using Rentevia.Assets.Strings;

    public class GroupNotFoundException : KeyServerException
    {
        public GroupNotFoundException()
        {
        }

        /// <summary>
        /// Always reports the same localized text.
        /// </summary>
        public override string Message => SecStrings.MSG_GroupNotFound;
    }
}
