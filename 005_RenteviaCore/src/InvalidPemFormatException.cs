/*
 * Detailed exception that overrides FailureReason rather than Message, always returning the
 * SecStrings.MSG_InvalidPEMStructureHeaderFooterIncorrect resource.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class InvalidPemFormatException : SecDetailedException
    {
        public InvalidPemFormatException () { }

        public override string FailureReason
        {
            get
            {
                return SecStrings.MSG_InvalidPEMStructureHeaderFooterIncorrect;
            }
        }
    }
}
