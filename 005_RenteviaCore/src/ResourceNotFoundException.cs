/*
 * Reports a resource that was not found, overriding Message with a fixed localized text, so no
 * message is passed in.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class ResourceNotFoundException : KeyServerException
    {
        public ResourceNotFoundException()
        {
        }

        public override string Message
        {
            get
            {
                var result = SecStrings.MSG_InternalErrorResourceNotFound;

                return result;
            }
        }
    }
}
