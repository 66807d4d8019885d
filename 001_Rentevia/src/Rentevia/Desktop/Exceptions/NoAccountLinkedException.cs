/*
 * Plain exception whose message is always the fixed provider-not-connected description; it takes
 * no arguments.
 */
using Rentevia.Assets.Strings;
using System;

namespace Rentevia.Desktop.Exceptions
{
    public class NoAccountLinkedException : Exception
    {
        public NoAccountLinkedException() : base(SecStrings.DESC_ProviderIsNotConnectedToRentevia)
        {
        }
    }
}
