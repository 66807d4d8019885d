/*
 * Detailed exception for a provider linked to an account other than the expected one: the provider
 * name is formatted into the title, the description and the suggestion to continue by linking
 * another account.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;

namespace Rentevia.Desktop.Exceptions
{
    public class WrongAccountLinkedException : SecDetailedException
    {
        public WrongAccountLinkedException(string providerName) : base(
            string.Format(SecStrings.LAB_WrongXAccount, providerName),
            string.Format(SecStrings.DESC_AccountLinkedDoesNotMatchAccountOrX, providerName),
            string.Format(SecStrings.DESC_ChooseContinueToLinkToAnotherXAccount, providerName))
        {
        }
    }
}
