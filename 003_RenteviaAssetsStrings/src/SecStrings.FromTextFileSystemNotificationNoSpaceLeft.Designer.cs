namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        public static string TEXT_FileSystemNotificationNoSpaceLeft {
            get {
                return ResourceManager.GetString("TEXT_FileSystemNotificationNoSpaceLeft", resourceCulture);
            }
        }
        
        public static string TEXT_FNERestrictionWithUpgradeLink {
            get {
                return ResourceManager.GetString("TEXT_FNERestrictionWithUpgradeLink", resourceCulture);
            }
        }
        
        public static string TEXT_InitializationCefFailed {
            get {
                return ResourceManager.GetString("TEXT_InitializationCefFailed", resourceCulture);
            }
        }
        
        public static string TEXT_IntendAccessEncFilesIphoneOrIpad_OSX {
            get {
                return ResourceManager.GetString("TEXT_IntendAccessEncFilesIphoneOrIpad_OSX", resourceCulture);
            }
        }
        
        public static string TEXT_InternetConnectionTooSlowOrSwitch {
            get {
                return ResourceManager.GetString("TEXT_InternetConnectionTooSlowOrSwitch", resourceCulture);
            }
        }
        
        public static string TEXT_KeyFileExplanation {
            get {
                return ResourceManager.GetString("TEXT_KeyFileExplanation", resourceCulture);
            }
        }
        
        public static string TEXT_LocalAccountCreationProcedure {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountCreationProcedure", resourceCulture);
            }
        }
        
        public static string TEXT_LocalAccountLostKeyFilePasswordConfirmationWarning {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountLostKeyFilePasswordConfirmationWarning", resourceCulture);
            }
        }
        
        public static string TEXT_LocalAccountSetupIntroduction1_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountSetupIntroduction1_WIN_PHONE", resourceCulture);
            }
        }
        
        public static string TEXT_LocalAccountSetupIntroduction3_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountSetupIntroduction3_WIN_PHONE", resourceCulture);
            }
        }
        
        public static string TEXT_LocalAccountUsageProcedure_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountUsageProcedure_WIN_PHONE", resourceCulture);
            }
        }
        
        public static string TEXT_LocalAccoutConfirmationInfo {
            get {
                return ResourceManager.GetString("TEXT_LocalAccoutConfirmationInfo", resourceCulture);
            }
        }
        
        public static string TEXT_MakeSureFileSyncedUsingSameAccountAsInstalled_OSX {
            get {
                return ResourceManager.GetString("TEXT_MakeSureFileSyncedUsingSameAccountAsInstalled_OSX", resourceCulture);
            }
        }
        
        public static string TEXT_ManageGroupsRenteviaCom {
            get {
                return ResourceManager.GetString("TEXT_ManageGroupsRenteviaCom", resourceCulture);
            }
        }
        
        public static string TEXT_MaximumLocationRestrictionWithUpgradeLink {
            get {
                return ResourceManager.GetString("TEXT_MaximumLocationRestrictionWithUpgradeLink", resourceCulture);
            }
        }
        
        public static string TEXT_MoreLocationsNotAllowedCompanySetX {
            get {
                return ResourceManager.GetString("TEXT_MoreLocationsNotAllowedCompanySetX", resourceCulture);
            }
        }
        
        public static string TEXT_MultipleElementsDecryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_MultipleElementsDecryptionSuccessMessage", resourceCulture);
            }
        }
        
        public static string TEXT_MultipleElementsEncryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_MultipleElementsEncryptionSuccessMessage", resourceCulture);
            }
        }
        
        public static string TEXT_NameDecryptionFailedMessage {
            get {
                return ResourceManager.GetString("TEXT_NameDecryptionFailedMessage", resourceCulture);
            }
        }
        
        public static string TEXT_NameDecryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_NameDecryptionSuccessMessage", resourceCulture);
            }
        }
        
        public static string TEXT_NameEncryptionFailedMessage {
            get {
                return ResourceManager.GetString("TEXT_NameEncryptionFailedMessage", resourceCulture);
            }
        }
        
        public static string TEXT_NameEncryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_NameEncryptionSuccessMessage", resourceCulture);
            }
        }
        
        public static string TEXT_NoTargetSpecifiedActionAvailable {
            get {
                return ResourceManager.GetString("TEXT_NoTargetSpecifiedActionAvailable", resourceCulture);
            }
        }
        
        public static string TEXT_OnlineOnlyFilesNotSupported {
            get {
                return ResourceManager.GetString("TEXT_OnlineOnlyFilesNotSupported", resourceCulture);
            }
        }
        
        public static string TEXT_OpenDrive_WIN {
            get {
                return ResourceManager.GetString("TEXT_OpenDrive_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_OperationFailedOnCloudProvider {
            get {
                return ResourceManager.GetString("TEXT_OperationFailedOnCloudProvider", resourceCulture);
            }
        }
        
        public static string TEXT_OperationFailedOnCloudProviderContactUs {
            get {
                return ResourceManager.GetString("TEXT_OperationFailedOnCloudProviderContactUs", resourceCulture);
            }
        }
        
        public static string TEXT_PageCantReached {
            get {
                return ResourceManager.GetString("TEXT_PageCantReached", resourceCulture);
            }
        }
        
        public static string TEXT_PageIsntWorking {
            get {
                return ResourceManager.GetString("TEXT_PageIsntWorking", resourceCulture);
            }
        }
        
        public static string TEXT_PageLoadFailed {
            get {
                return ResourceManager.GetString("TEXT_PageLoadFailed", resourceCulture);
            }
        }
        
        public static string TEXT_PasswordNeverLeavesDevice_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_PasswordNeverLeavesDevice_DESKTOP", resourceCulture);
            }
        }
        
        public static string TEXT_PasswordNeverLeavesDevice_MOBILE {
            get {
                return ResourceManager.GetString("TEXT_PasswordNeverLeavesDevice_MOBILE", resourceCulture);
            }
        }
        
        public static string TEXT_PasswordSecureStorageAdvice {
            get {
                return ResourceManager.GetString("TEXT_PasswordSecureStorageAdvice", resourceCulture);
            }
        }
        
        public static string Text_PersistenDebugLogDisableQuestion {
            get {
                return ResourceManager.GetString("Text_PersistenDebugLogDisableQuestion", resourceCulture);
            }
        }
        
        public static string TEXT_PoolCloudStorageInBcDrive {
            get {
                return ResourceManager.GetString("TEXT_PoolCloudStorageInBcDrive", resourceCulture);
            }
        }
        
        public static string TEXT_ProhibitedEncryption_Dropbox_SharedFolder {
            get {
                return ResourceManager.GetString("TEXT_ProhibitedEncryption_Dropbox_SharedFolder", resourceCulture);
            }
        }
        
        public static string TEXT_ProhibitedEncryption_Dropbox_TeamFolder {
            get {
                return ResourceManager.GetString("TEXT_ProhibitedEncryption_Dropbox_TeamFolder", resourceCulture);
            }
        }
        
        public static string TEXT_RateUs {
            get {
                return ResourceManager.GetString("TEXT_RateUs", resourceCulture);
            }
        }
        
        public static string TEXT_RateUs_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_RateUs_WIN_PHONE", resourceCulture);
            }
        }
        
        public static string TEXT_RateUs_WIN_RT {
            get {
                return ResourceManager.GetString("TEXT_RateUs_WIN_RT", resourceCulture);
            }
        }
        
        public static string TEXT_RemovedFromFavorites {
            get {
                return ResourceManager.GetString("TEXT_RemovedFromFavorites", resourceCulture);
            }
        }
        
        public static string TEXT_SETUP_DotNet4Required {
            get {
                return ResourceManager.GetString("TEXT_SETUP_DotNet4Required", resourceCulture);
            }
        }
        
        public static string TEXT_ShareFile_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_ShareFile_DESKTOP", resourceCulture);
            }
        }
        
        public static string TEXT_ShowNondecryptableFilenameFilesInBcDriveMigration {
            get {
                return ResourceManager.GetString("TEXT_ShowNondecryptableFilenameFilesInBcDriveMigration", resourceCulture);
            }
        }
        
        public static string TEXT_SignWithYourXAccountToEnableFeatureMakeSure {
            get {
                return ResourceManager.GetString("TEXT_SignWithYourXAccountToEnableFeatureMakeSure", resourceCulture);
            }
        }
        
        public static string TEXT_SSL_CustomBCCertificateWarning1_2 {
            get {
                return ResourceManager.GetString("TEXT_SSL_CustomBCCertificateWarning1_2", resourceCulture);
            }
        }
        
        public static string TEXT_SSL_CustomBCCertificateWarning2_2 {
            get {
                return ResourceManager.GetString("TEXT_SSL_CustomBCCertificateWarning2_2", resourceCulture);
            }
        }
        
        public static string TEXT_SystemInstabilityDetectedCausedByBc_OSX {
            get {
                return ResourceManager.GetString("TEXT_SystemInstabilityDetectedCausedByBc_OSX", resourceCulture);
            }
        }
        
        public static string TEXT_Tour_Account_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Account_Portable", resourceCulture);
            }
        }
        
        public static string TEXT_Tour_Activity_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Activity_Portable", resourceCulture);
            }
        }
        
        public static string TEXT_Tour_Browser_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Browser_Portable", resourceCulture);
            }
        }
        
        public static string TEXT_Tour_Encryption_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Encryption_Portable", resourceCulture);
            }
        }
        
        public static string TEXT_Tour_Provider_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Provider_Portable", resourceCulture);
            }
        }
        
        public static string TEXT_TourBrowserText_MOBILE {
            get {
                return ResourceManager.GetString("TEXT_TourBrowserText_MOBILE", resourceCulture);
            }
        }
        
        public static string TEXT_TourBrowserText_WIN {
            get {
                return ResourceManager.GetString("TEXT_TourBrowserText_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_TourBrowserText_WIN_RT {
            get {
                return ResourceManager.GetString("TEXT_TourBrowserText_WIN_RT", resourceCulture);
            }
        }
        
        public static string TEXT_TourEncryption {
            get {
                return ResourceManager.GetString("TEXT_TourEncryption", resourceCulture);
            }
        }
        
        public static string TEXT_TourEncryptionText {
            get {
                return ResourceManager.GetString("TEXT_TourEncryptionText", resourceCulture);
            }
        }
        
        public static string TEXT_TourEncryptPageDescription {
            get {
                return ResourceManager.GetString("TEXT_TourEncryptPageDescription", resourceCulture);
            }
        }
        
        public static string TEXT_TourProvider_AND {
            get {
                return ResourceManager.GetString("TEXT_TourProvider_AND", resourceCulture);
            }
        }
        
        public static string TEXT_TourProvider_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_TourProvider_WIN_PHONE", resourceCulture);
            }
        }
        
        public static string TEXT_TourProvider_WIN_RT {
            get {
                return ResourceManager.GetString("TEXT_TourProvider_WIN_RT", resourceCulture);
            }
        }
        
        public static string TEXT_TourShareDescription {
            get {
                return ResourceManager.GetString("TEXT_TourShareDescription", resourceCulture);
            }
        }
        
        public static string TEXT_TourTrayIconDescription_WIN {
            get {
                return ResourceManager.GetString("TEXT_TourTrayIconDescription_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_TourVirtualDriveCreation_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_TourVirtualDriveCreation_DESKTOP", resourceCulture);
            }
        }
        
        public static string TEXT_TourWorkCoopNeedToManagePermissions {
            get {
                return ResourceManager.GetString("TEXT_TourWorkCoopNeedToManagePermissions", resourceCulture);
            }
        }
        
        public static string TEXT_UntrustedCertificateError {
            get {
                return ResourceManager.GetString("TEXT_UntrustedCertificateError", resourceCulture);
            }
        }
        
        public static string TEXT_UsabilitySecurityAccountSync {
            get {
                return ResourceManager.GetString("TEXT_UsabilitySecurityAccountSync", resourceCulture);
            }
        }
        
        public static string TEXT_WeDontSavePasswordYouCannotRestoreIt {
            get {
                return ResourceManager.GetString("TEXT_WeDontSavePasswordYouCannotRestoreIt", resourceCulture);
            }
        }
        
        public static string TEXT_WhatsNewAppProtection {
            get {
                return ResourceManager.GetString("TEXT_WhatsNewAppProtection", resourceCulture);
            }
        }
        
        public static string TEXT_WhatsNewTakePhotoBulk {
            get {
                return ResourceManager.GetString("TEXT_WhatsNewTakePhotoBulk", resourceCulture);
            }
        }
        
        public static string TEXT_WhisplyEnablesToSecurelyShareFilesRightClick {
            get {
                return ResourceManager.GetString("TEXT_WhisplyEnablesToSecurelyShareFilesRightClick", resourceCulture);
            }
        }
        
        public static string TEXT_WithBCFreeCannotUseMoreThanXDevices {
            get {
                return ResourceManager.GetString("TEXT_WithBCFreeCannotUseMoreThanXDevices", resourceCulture);
            }
        }
        
        public static string TXT_CopyRight {
            get {
                return ResourceManager.GetString("TXT_CopyRight", resourceCulture);
            }
        }
        
        public static string TXT_RegisteredOffice {
            get {
                return ResourceManager.GetString("TXT_RegisteredOffice", resourceCulture);
            }
        }
        
        public static string TXT_SynozaAddress {
            get {
                return ResourceManager.GetString("TXT_SynozaAddress", resourceCulture);
            }
        }
        
        public static string TXT_SupportMail {
            get {
                return ResourceManager.GetString("TXT_SupportMail", resourceCulture);
            }
        }
    }
}
