/*
 * Key server exception whose Message always returns the same localized resource-not-found text.
 */
using Rentevia.Assets.Strings;
using Fenvivia.Common.Logging;

namespace Rentevia.Core
{
    public class ResourceNotFoundException : KeyServerException
    {
        public ResourceNotFoundException() { }

        public override string Message
        {
            get  { return SecStrings.MSG_InternalErrorResourceNotFound; }
        }
  }
}
