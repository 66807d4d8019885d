#pragma warning disable 1591

namespace Rentevia.Assets.Strings {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -ausgeführt. Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class SecStrings {
        
        public static string MSG_YouDontHaveAccessToThisItem {
            get {
                return ResourceManager.GetString("MSG_YouDontHaveAccessToThisItem", resourceCulture);
            }
        }
        
        public static string MSG_YouDontHaveAccessToThisResource {
            get {
                return ResourceManager.GetString("MSG_YouDontHaveAccessToThisResource", resourceCulture);
            }
        }
        
        public static string MSG_YouDontHaveAccessToX {
            get {
                return ResourceManager.GetString("MSG_YouDontHaveAccessToX", resourceCulture);
            }
        }
        
        public static string MSG_YouDontHavePermissionToAccessXAccResettedFileInvalid {
            get {
                return ResourceManager.GetString("MSG_YouDontHavePermissionToAccessXAccResettedFileInvalid", resourceCulture);
            }
        }
        
        public static string MSG_YouDontHavePermissionToAccessXSignedInAsX {
            get {
                return ResourceManager.GetString("MSG_YouDontHavePermissionToAccessXSignedInAsX", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveChangedLanguageToApplyRestartApp {
            get {
                return ResourceManager.GetString("MSG_YouHaveChangedLanguageToApplyRestartApp", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveChangedSettingsRequireDriveRemount {
            get {
                return ResourceManager.GetString("MSG_YouHaveChangedSettingsRequireDriveRemount", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveEnteredWrongCredTooOftenWaitAndTryAgainLater {
            get {
                return ResourceManager.GetString("MSG_YouHaveEnteredWrongCredTooOftenWaitAndTryAgainLater", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveEnteredWrongPin {
            get {
                return ResourceManager.GetString("MSG_YouHaveEnteredWrongPin", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveNoInternetConnectionConnectAndTryAgain {
            get {
                return ResourceManager.GetString("MSG_YouHaveNoInternetConnectionConnectAndTryAgain", resourceCulture);
            }
        }
        
        public static string MSG_YouHaventDefinedLocationsGoToSettingsAndDefine {
            get {
                return ResourceManager.GetString("MSG_YouHaventDefinedLocationsGoToSettingsAndDefine", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveXAttemptsLeft {
            get {
                return ResourceManager.GetString("MSG_YouHaveXAttemptsLeft", resourceCulture);
            }
        }
        
        public static string MSG_YouHaveXRemainingUnlockAttempts {
            get {
                return ResourceManager.GetString("MSG_YouHaveXRemainingUnlockAttempts", resourceCulture);
            }
        }
        
        public static string MSG_YourBcVersionNotValidPleaseUpdate {
            get {
                return ResourceManager.GetString("MSG_YourBcVersionNotValidPleaseUpdate", resourceCulture);
            }
        }
        
        public static string TEXT_AddedToFavorites {
            get {
                return ResourceManager.GetString("TEXT_AddedToFavorites", resourceCulture);
            }
        }
        
        public static string TEXT_AllEncryptedItemsAreMarked {
            get {
                return ResourceManager.GetString("TEXT_AllEncryptedItemsAreMarked", resourceCulture);
            }
        }
        
        public static string TEXT_AppProtectionEnabledBrowseFilesApp {
            get {
                return ResourceManager.GetString("TEXT_AppProtectionEnabledBrowseFilesApp", resourceCulture);
            }
        }
        
        public static string TEXT_AppProtectionRequiresDeviceSecuritySet {
            get {
                return ResourceManager.GetString("TEXT_AppProtectionRequiresDeviceSecuritySet", resourceCulture);
            }
        }
        
        public static string TEXT_AutoDetectFailedPleaseAddNewLocation {
            get {
                return ResourceManager.GetString("TEXT_AutoDetectFailedPleaseAddNewLocation", resourceCulture);
            }
        }
        
        public static string TEXT_BccFolderDetection {
            get {
                return ResourceManager.GetString("TEXT_BccFolderDetection", resourceCulture);
            }
        }
        
        public static string TEXT_BcChecksSyncStatusOfFiles {
            get {
                return ResourceManager.GetString("TEXT_BcChecksSyncStatusOfFiles", resourceCulture);
            }
        }
        
        public static string TEXT_BcfsUpdatedButIncompatibleOrOldVersionSystem_OSX {
            get {
                return ResourceManager.GetString("TEXT_BcfsUpdatedButIncompatibleOrOldVersionSystem_OSX", resourceCulture);
            }
        }
        
        public static string TEXT_BcNeedsLoadRequiredSystemExtension_OSX {
            get {
                return ResourceManager.GetString("TEXT_BcNeedsLoadRequiredSystemExtension_OSX", resourceCulture);
            }
        }
        
        public static string TEXT_BitdefenderIncompatibility {
            get {
                return ResourceManager.GetString("TEXT_BitdefenderIncompatibility", resourceCulture);
            }
        }
        
        public static string TEXT_BoolConverterNegativeArgs {
            get {
                return ResourceManager.GetString("TEXT_BoolConverterNegativeArgs", resourceCulture);
            }
        }
        
        public static string TEXT_BoolConverterPositiveArgs {
            get {
                return ResourceManager.GetString("TEXT_BoolConverterPositiveArgs", resourceCulture);
            }
        }
        
        public static string TEXT_RenteviaKextUpdatedButIncompatibleOrOldVersionLoaded_OSX {
            get {
                return ResourceManager.GetString("TEXT_RenteviaKextUpdatedButIncompatibleOrOldVersionLoaded_OSX", resourceCulture);
            }
        }
        
        public static string TEXT_RenteviaNeedsRequiredSystemExtensionPrevented {
            get {
                return ResourceManager.GetString("TEXT_RenteviaNeedsRequiredSystemExtensionPrevented", resourceCulture);
            }
        }
        
        public static string TEXT_CameraUploadFailedItemSyncedViaICloud {
            get {
                return ResourceManager.GetString("TEXT_CameraUploadFailedItemSyncedViaICloud", resourceCulture);
            }
        }
        
        public static string TEXT_CannotDiscoverPhotosWithoutXMenu {
            get {
                return ResourceManager.GetString("TEXT_CannotDiscoverPhotosWithoutXMenu", resourceCulture);
            }
        }
        
        public static string TEXT_CloudProviderError {
            get {
                return ResourceManager.GetString("TEXT_CloudProviderError", resourceCulture);
            }
        }
        
        public static string TEXT_CloudProviderSeemsQuiteBusy {
            get {
                return ResourceManager.GetString("TEXT_CloudProviderSeemsQuiteBusy", resourceCulture);
            }
        }
        
        public static string TEXT_CloudStorageFullDeleteUnusedFilesOr {
            get {
                return ResourceManager.GetString("TEXT_CloudStorageFullDeleteUnusedFilesOr", resourceCulture);
            }
        }
        
        public static string TEXT_CongratulationsIntroduction {
            get {
                return ResourceManager.GetString("TEXT_CongratulationsIntroduction", resourceCulture);
            }
        }
        
        public static string TEXT_ControlBcWithContextMenu {
            get {
                return ResourceManager.GetString("TEXT_ControlBcWithContextMenu", resourceCulture);
            }
        }
        
        public static string TEXT_ControlFilenameEncryptionByRightclickWithoutChangeGlobalSettingsMigration {
            get {
                return ResourceManager.GetString("TEXT_ControlFilenameEncryptionByRightclickWithoutChangeGlobalSettingsMigration", resourceCulture);
            }
        }
        
        public static string TEXT_CreationCefBrowserFailed {
            get {
                return ResourceManager.GetString("TEXT_CreationCefBrowserFailed", resourceCulture);
            }
        }
        
        public static string TEXT_CustomCertificateWarning {
            get {
                return ResourceManager.GetString("TEXT_CustomCertificateWarning", resourceCulture);
            }
        }
        
        public static string TEXT_DecryptFile_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_DecryptFile_DESKTOP", resourceCulture);
            }
        }
        
        public static string TEXT_DecryptionOfEncryptedItemWarning_WIN {
            get {
                return ResourceManager.GetString("TEXT_DecryptionOfEncryptedItemWarning_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_DecryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_DecryptionSuccessMessage", resourceCulture);
            }
        }
        
        public static string TEXT_DeviceSecurityNotSetUpSecurityLeast {
            get {
                return ResourceManager.GetString("TEXT_DeviceSecurityNotSetUpSecurityLeast", resourceCulture);
            }
        }
        
        public static string TEXT_DropboxPaperFilesPaperCannotStored {
            get {
                return ResourceManager.GetString("TEXT_DropboxPaperFilesPaperCannotStored", resourceCulture);
            }
        }
        
        public static string TEXT_EncryptedFilesHighlightedGreenNowIconMigration {
            get {
                return ResourceManager.GetString("TEXT_EncryptedFilesHighlightedGreenNowIconMigration", resourceCulture);
            }
        }
        
        public static string TEXT_EncryptFile_WIN {
            get {
                return ResourceManager.GetString("TEXT_EncryptFile_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_EncryptFolder_WIN {
            get {
                return ResourceManager.GetString("TEXT_EncryptFolder_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_EncryptionOfDecryptedItemWarning_WIN {
            get {
                return ResourceManager.GetString("TEXT_EncryptionOfDecryptedItemWarning_WIN", resourceCulture);
            }
        }
        
        public static string TEXT_EncryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_EncryptionSuccessMessage", resourceCulture);
            }
        }
        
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
        
        public static string TEXT_LicenseViolationDialogDescription {
            get {
                return ResourceManager.GetString("TEXT_LicenseViolationDialogDescription", resourceCulture);
            }
        }
        
        public static string TEXT_LicenseViolationDialogRecoverySuggestion {
            get {
                return ResourceManager.GetString("TEXT_LicenseViolationDialogRecoverySuggestion", resourceCulture);
            }
        }
        
        public static string TEXT_LicenseViolationNotificationMessage {
            get {
                return ResourceManager.GetString("TEXT_LicenseViolationNotificationMessage", resourceCulture);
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
        
        public static string TEXT_OpenRenteviaCom {
            get {
                return ResourceManager.GetString("TEXT_OpenRenteviaCom", resourceCulture);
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

#pragma warning restore 1591
