/*
 * Turns a user's company policies into exceptions that stop an action before it runs. Each static
 * ThrowIf method tests one policy flag on the given IUser. When the flag blocks the action, it
 * throws a PolicyException. Otherwise it returns normally, so callers invoke it just before the
 * guarded operation. The upgrade link passed to the private constructor decides both the wording
 * of the error and whether the restriction counts as a free-license one.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core.UserManagement.Domain;

namespace Rentevia.Core.Exceptions
{
    public class PolicyException : SecDetailedException
    {
        private readonly string _upgradeLicenseLink;

        /// <summary>
        /// A non-empty link selects the free-accounts restriction label and no assistance message.
        /// A null or empty link selects the generic policy label plus the advice to contact the
        /// company administrator.
        /// </summary>
        private PolicyException(string details, string upgradeLicenseLink) : base(string.IsNullOrEmpty(upgradeLicenseLink) ? SecStrings.LAB_PolicyRestriction : SecStrings.LAB_RestrictionForFreeAccounts, details, string.IsNullOrEmpty(upgradeLicenseLink) ? SecStrings.MSG_IfNeedAssistanceContactCompanyAdministrator : null)
        {
            _upgradeLicenseLink = upgradeLicenseLink;
        }

        public static void ThrowIfDecryptionIsProhibited(IUser user)
        {
            if (user.HasPolicy(PolicyKey.EncryptionRequired))
            {
                throw new PolicyException(SecStrings.MSG_FilesAlwaysBeingEncDueCompanyPolicy, null);
            }
        }

        public static void ThrowIfFilenameDecryptionIsProhibited(IUser user)
        {
            if (user.HasPolicy(PolicyKey.FilenameEncryptionRequired))
            {
                throw new PolicyException(SecStrings.MSG_FilenamesAlwaysBeingEncDueCompanyPolicy, null);
            }
        }

        public static void ThrowIfFilenameEncryptionIsProhibited(IUser user)
        {
            // This check is the reverse of the others: nothing happens unless the "forbidden"
            // policy is present.
            if (!user.HasPolicy(PolicyKey.FilenameEncryptionForbidden))
            {
                return;
            }

            // Free accounts get the upgrade link, so DueToFreeLicense is true. Every other account
            // gets the company-disabled message with no link.
            if (user.HasFreeAccount)
            {
                throw new PolicyException(SecStrings.MSG_FilenameEncNotSupportedFreeVisitWebsiteUpgrade, Internals.Url_UpgradeToEnableFilenameEncryption);
            }

            throw new PolicyException(SecStrings.MSG_FilenameEncNotSupportedDisabledByCompany, null);
        }

        public static void ThrowIfShareSecurePublicLinkIsProhibited(IUser user)
        {
            if (user.HasPolicy(PolicyKey.ShareSecurePublicLinkDisabled))
            {
                throw new PolicyException(SecStrings.MSG_CannotUseWhisplyDueCompanyPolicy, null);
            }
        }

        /// <summary>
        /// In the code shown, this is true only for the free-account branch of
        /// ThrowIfFilenameEncryptionIsProhibited, because every other throw passes a null link.
        /// </summary>
        public bool DueToFreeLicense => !string.IsNullOrEmpty(UpgradeLicenseLink);

        public string UpgradeLicenseLink => _upgradeLicenseLink;
    }
}
