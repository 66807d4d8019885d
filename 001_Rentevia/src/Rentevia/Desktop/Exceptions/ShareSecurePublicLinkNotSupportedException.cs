/*
 * Signals that a provider cannot share secure public links; when a provider name is given, it is
 * formatted into the localized message.
 */
using Rentevia.Assets.Strings;
using System;

namespace Rentevia.Desktop.Exceptions
{
    public class ShareSecurePublicLinkNotSupportedException : Exception
    {
        /// <summary>
        /// Sets no message of its own, so the default exception message applies.
        /// </summary>
        public ShareSecurePublicLinkNotSupportedException()
        {

        }

        public ShareSecurePublicLinkNotSupportedException(string providerName) 
            : base(string.Format(SecStrings.LAB_WhisplyDoesntSupportX, providerName))
        {
        }
    }
}
