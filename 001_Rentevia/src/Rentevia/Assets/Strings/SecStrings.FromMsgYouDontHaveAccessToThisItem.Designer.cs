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
                return ResourceManager.GetString("MSG_YouDontHaveAccessToThisItem", apn);
            }
        }
        
        public static string MSG_YouDontHaveAccessToThisResource {
            get {
                return ResourceManager.GetString("MSG_YouDontHaveAccessToThisResource", apn);
            }
        }
        
        public static string MSG_YouDontHaveAccessToX {
            get {
                return ResourceManager.GetString("MSG_YouDontHaveAccessToX", apn);
            }
        }
        
        public static string MSG_YouDontHavePermissionToAccessXAccResettedFileInvalid {
            get {
                return ResourceManager.GetString("MSG_YouDontHavePermissionToAccessXAccResettedFileInvalid", apn);
            }
        }
        
        public static string MSG_YouDontHavePermissionToAccessXSignedInAsX {
            get {
                return ResourceManager.GetString("MSG_YouDontHavePermissionToAccessXSignedInAsX", apn);
            }
        }
        
        public static string MSG_YouHaveChangedLanguageToApplyRestartApp {
            get {
                return ResourceManager.GetString("MSG_YouHaveChangedLanguageToApplyRestartApp", apn);
            }
        }
        
        public static string MSG_YouHaveChangedSettingsRequireDriveRemount {
            get {
                return ResourceManager.GetString("MSG_YouHaveChangedSettingsRequireDriveRemount", apn);
            }
        }
        
        public static string MSG_YouHaveEnteredWrongCredTooOftenWaitAndTryAgainLater {
            get {
                return ResourceManager.GetString("MSG_YouHaveEnteredWrongCredTooOftenWaitAndTryAgainLater", apn);
            }
        }
        
        public static string MSG_YouHaveEnteredWrongPin {
            get {
                return ResourceManager.GetString("MSG_YouHaveEnteredWrongPin", apn);
            }
        }
        
        public static string MSG_YouHaveNoInternetConnectionConnectAndTryAgain {
            get {
                return ResourceManager.GetString("MSG_YouHaveNoInternetConnectionConnectAndTryAgain", apn);
            }
        }
        
        public static string MSG_YouHaventDefinedLocationsGoToSettingsAndDefine {
            get {
                return ResourceManager.GetString("MSG_YouHaventDefinedLocationsGoToSettingsAndDefine", apn);
            }
        }
        
        public static string MSG_YouHaveXAttemptsLeft {
            get {
                return ResourceManager.GetString("MSG_YouHaveXAttemptsLeft", apn);
            }
        }
        
        public static string MSG_YouHaveXRemainingUnlockAttempts {
            get {
                return ResourceManager.GetString("MSG_YouHaveXRemainingUnlockAttempts", apn);
            }
        }
        
        public static string MSG_YourBcVersionNotValidPleaseUpdate {
            get {
                return ResourceManager.GetString("MSG_YourBcVersionNotValidPleaseUpdate", apn);
            }
        }
        
        public static string TEXT_AddedToFavorites {
            get {
                return ResourceManager.GetString("TEXT_AddedToFavorites", apn);
            }
        }
        
        public static string TEXT_AllEncryptedItemsAreMarked {
            get {
                return ResourceManager.GetString("TEXT_AllEncryptedItemsAreMarked", apn);
            }
        }
        
        public static string TEXT_AppProtectionEnabledBrowseFilesApp {
            get {
                return ResourceManager.GetString("TEXT_AppProtectionEnabledBrowseFilesApp", apn);
            }
        }
        
        public static string TEXT_AppProtectionRequiresDeviceSecuritySet {
            get {
                return ResourceManager.GetString("TEXT_AppProtectionRequiresDeviceSecuritySet", apn);
            }
        }
        
        public static string TEXT_AutoDetectFailedPleaseAddNewLocation {
            get {
                return ResourceManager.GetString("TEXT_AutoDetectFailedPleaseAddNewLocation", apn);
            }
        }
        
        public static string TEXT_BccFolderDetection {
            get {
                return ResourceManager.GetString("TEXT_BccFolderDetection", apn);
            }
        }
        
        public static string TEXT_BcChecksSyncStatusOfFiles {
            get {
                return ResourceManager.GetString("TEXT_BcChecksSyncStatusOfFiles", apn);
            }
        }
        
        public static string TEXT_BcfsUpdatedButIncompatibleOrOldVersionSystem_OSX {
            get {
                return ResourceManager.GetString("TEXT_BcfsUpdatedButIncompatibleOrOldVersionSystem_OSX", apn);
            }
        }
        
        public static string TEXT_BcNeedsLoadRequiredSystemExtension_OSX {
            get {
                return ResourceManager.GetString("TEXT_BcNeedsLoadRequiredSystemExtension_OSX", apn);
            }
        }
        
        public static string TEXT_BitdefenderIncompatibility {
            get {
                return ResourceManager.GetString("TEXT_BitdefenderIncompatibility", apn);
            }
        }
        
        public static string TEXT_BoolConverterNegativeArgs {
            get {
                return ResourceManager.GetString("TEXT_BoolConverterNegativeArgs", apn);
            }
        }
        
        public static string TEXT_BoolConverterPositiveArgs {
            get {
                return ResourceManager.GetString("TEXT_BoolConverterPositiveArgs", apn);
            }
        }
        
        public static string TEXT_RenteviaKextUpdatedButIncompatibleOrOldVersionLoaded_OSX {
            get {
                return ResourceManager.GetString("TEXT_RenteviaKextUpdatedButIncompatibleOrOldVersionLoaded_OSX", apn);
            }
        }
        
        public static string TEXT_RenteviaNeedsRequiredSystemExtensionPrevented {
            get {
                return ResourceManager.GetString("TEXT_RenteviaNeedsRequiredSystemExtensionPrevented", apn);
            }
        }
        
        public static string TEXT_CameraUploadFailedItemSyncedViaICloud {
            get {
                return ResourceManager.GetString("TEXT_CameraUploadFailedItemSyncedViaICloud", apn);
            }
        }
        
        public static string TEXT_CannotDiscoverPhotosWithoutXMenu {
            get {
                return ResourceManager.GetString("TEXT_CannotDiscoverPhotosWithoutXMenu", apn);
            }
        }
        
        public static string TEXT_CloudProviderError {
            get {
                return ResourceManager.GetString("TEXT_CloudProviderError", apn);
            }
        }
        
        public static string TEXT_CloudProviderSeemsQuiteBusy {
            get {
                return ResourceManager.GetString("TEXT_CloudProviderSeemsQuiteBusy", apn);
            }
        }
        
        public static string TEXT_CloudStorageFullDeleteUnusedFilesOr {
            get {
                return ResourceManager.GetString("TEXT_CloudStorageFullDeleteUnusedFilesOr", apn);
            }
        }
        
        public static string TEXT_CongratulationsIntroduction {
            get {
                return ResourceManager.GetString("TEXT_CongratulationsIntroduction", apn);
            }
        }
        
        public static string TEXT_ControlBcWithContextMenu {
            get {
                return ResourceManager.GetString("TEXT_ControlBcWithContextMenu", apn);
            }
        }
        
        public static string TEXT_ControlFilenameEncryptionByRightclickWithoutChangeGlobalSettingsMigration {
            get {
                return ResourceManager.GetString("TEXT_ControlFilenameEncryptionByRightclickWithoutChangeGlobalSettingsMigration", apn);
            }
        }
        
        public static string TEXT_CreationCefBrowserFailed {
            get {
                return ResourceManager.GetString("TEXT_CreationCefBrowserFailed", apn);
            }
        }
        
        public static string TEXT_CustomCertificateWarning {
            get {
                return ResourceManager.GetString("TEXT_CustomCertificateWarning", apn);
            }
        }
        
        public static string TEXT_DecryptFile_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_DecryptFile_DESKTOP", apn);
            }
        }
        
        public static string TEXT_DecryptionOfEncryptedItemWarning_WIN {
            get {
                return ResourceManager.GetString("TEXT_DecryptionOfEncryptedItemWarning_WIN", apn);
            }
        }
        
        public static string TEXT_DecryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_DecryptionSuccessMessage", apn);
            }
        }
        
        public static string TEXT_DeviceSecurityNotSetUpSecurityLeast {
            get {
                return ResourceManager.GetString("TEXT_DeviceSecurityNotSetUpSecurityLeast", apn);
            }
        }
        
        public static string TEXT_DropboxPaperFilesPaperCannotStored {
            get {
                return ResourceManager.GetString("TEXT_DropboxPaperFilesPaperCannotStored", apn);
            }
        }
        
        public static string TEXT_EncryptedFilesHighlightedGreenNowIconMigration {
            get {
                return ResourceManager.GetString("TEXT_EncryptedFilesHighlightedGreenNowIconMigration", apn);
            }
        }
        
        public static string TEXT_EncryptFile_WIN {
            get {
                return ResourceManager.GetString("TEXT_EncryptFile_WIN", apn);
            }
        }
        
        public static string TEXT_EncryptFolder_WIN {
            get {
                return ResourceManager.GetString("TEXT_EncryptFolder_WIN", apn);
            }
        }
        
        public static string TEXT_EncryptionOfDecryptedItemWarning_WIN {
            get {
                return ResourceManager.GetString("TEXT_EncryptionOfDecryptedItemWarning_WIN", apn);
            }
        }
        
        public static string TEXT_EncryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_EncryptionSuccessMessage", apn);
            }
        }
        
        public static string TEXT_FileSystemNotificationNoSpaceLeft {
            get {
                return ResourceManager.GetString("TEXT_FileSystemNotificationNoSpaceLeft", apn);
            }
        }
        
        public static string TEXT_FNERestrictionWithUpgradeLink {
            get {
                return ResourceManager.GetString("TEXT_FNERestrictionWithUpgradeLink", apn);
            }
        }
        
        public static string TEXT_InitializationCefFailed {
            get {
                return ResourceManager.GetString("TEXT_InitializationCefFailed", apn);
            }
        }
        
        public static string TEXT_IntendAccessEncFilesIphoneOrIpad_OSX {
            get {
                return ResourceManager.GetString("TEXT_IntendAccessEncFilesIphoneOrIpad_OSX", apn);
            }
        }
        
        public static string TEXT_InternetConnectionTooSlowOrSwitch {
            get {
                return ResourceManager.GetString("TEXT_InternetConnectionTooSlowOrSwitch", apn);
            }
        }
        
        public static string TEXT_KeyFileExplanation {
            get {
                return ResourceManager.GetString("TEXT_KeyFileExplanation", apn);
            }
        }
        
        public static string TEXT_LicenseViolationDialogDescription {
            get {
                return ResourceManager.GetString("TEXT_LicenseViolationDialogDescription", apn);
            }
        }
        
        public static string TEXT_LicenseViolationDialogRecoverySuggestion {
            get {
                return ResourceManager.GetString("TEXT_LicenseViolationDialogRecoverySuggestion", apn);
            }
        }
        
        public static string TEXT_LicenseViolationNotificationMessage {
            get {
                return ResourceManager.GetString("TEXT_LicenseViolationNotificationMessage", apn);
            }
        }
        
        public static string TEXT_LocalAccountCreationProcedure {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountCreationProcedure", apn);
            }
        }
        
        public static string TEXT_LocalAccountLostKeyFilePasswordConfirmationWarning {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountLostKeyFilePasswordConfirmationWarning", apn);
            }
        }
        
        public static string TEXT_LocalAccountSetupIntroduction1_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountSetupIntroduction1_WIN_PHONE", apn);
            }
        }
        
        public static string TEXT_LocalAccountSetupIntroduction3_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountSetupIntroduction3_WIN_PHONE", apn);
            }
        }
        
        public static string TEXT_LocalAccountUsageProcedure_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_LocalAccountUsageProcedure_WIN_PHONE", apn);
            }
        }
        
        public static string TEXT_LocalAccoutConfirmationInfo {
            get {
                return ResourceManager.GetString("TEXT_LocalAccoutConfirmationInfo", apn);
            }
        }
        
        public static string TEXT_MakeSureFileSyncedUsingSameAccountAsInstalled_OSX {
            get {
                return ResourceManager.GetString("TEXT_MakeSureFileSyncedUsingSameAccountAsInstalled_OSX", apn);
            }
        }
        
        public static string TEXT_ManageGroupsRenteviaCom {
            get {
                return ResourceManager.GetString("TEXT_ManageGroupsRenteviaCom", apn);
            }
        }
        
        public static string TEXT_MaximumLocationRestrictionWithUpgradeLink {
            get {
                return ResourceManager.GetString("TEXT_MaximumLocationRestrictionWithUpgradeLink", apn);
            }
        }
        
        public static string TEXT_MoreLocationsNotAllowedCompanySetX {
            get {
                return ResourceManager.GetString("TEXT_MoreLocationsNotAllowedCompanySetX", apn);
            }
        }
        
        public static string TEXT_MultipleElementsDecryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_MultipleElementsDecryptionSuccessMessage", apn);
            }
        }
        
        public static string TEXT_MultipleElementsEncryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_MultipleElementsEncryptionSuccessMessage", apn);
            }
        }
        
        public static string TEXT_NameDecryptionFailedMessage {
            get {
                return ResourceManager.GetString("TEXT_NameDecryptionFailedMessage", apn);
            }
        }
        
        public static string TEXT_NameDecryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_NameDecryptionSuccessMessage", apn);
            }
        }
        
        public static string TEXT_NameEncryptionFailedMessage {
            get {
                return ResourceManager.GetString("TEXT_NameEncryptionFailedMessage", apn);
            }
        }
        
        public static string TEXT_NameEncryptionSuccessMessage {
            get {
                return ResourceManager.GetString("TEXT_NameEncryptionSuccessMessage", apn);
            }
        }
        
        public static string TEXT_NoTargetSpecifiedActionAvailable {
            get {
                return ResourceManager.GetString("TEXT_NoTargetSpecifiedActionAvailable", apn);
            }
        }
        
        public static string TEXT_OnlineOnlyFilesNotSupported {
            get {
                return ResourceManager.GetString("TEXT_OnlineOnlyFilesNotSupported", apn);
            }
        }
        
        public static string TEXT_OpenRenteviaCom {
            get {
                return ResourceManager.GetString("TEXT_OpenRenteviaCom", apn);
            }
        }
        
        public static string TEXT_OpenDrive_WIN {
            get {
                return ResourceManager.GetString("TEXT_OpenDrive_WIN", apn);
            }
        }
        
        public static string TEXT_OperationFailedOnCloudProvider {
            get {
                return ResourceManager.GetString("TEXT_OperationFailedOnCloudProvider", apn);
            }
        }
        
        public static string TEXT_OperationFailedOnCloudProviderContactUs {
            get {
                return ResourceManager.GetString("TEXT_OperationFailedOnCloudProviderContactUs", apn);
            }
        }
        
        public static string TEXT_PageCantReached {
            get {
                return ResourceManager.GetString("TEXT_PageCantReached", apn);
            }
        }
        
        public static string TEXT_PageIsntWorking {
            get {
                return ResourceManager.GetString("TEXT_PageIsntWorking", apn);
            }
        }
        
        public static string TEXT_PageLoadFailed {
            get {
                return ResourceManager.GetString("TEXT_PageLoadFailed", apn);
            }
        }
        
        public static string TEXT_PasswordNeverLeavesDevice_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_PasswordNeverLeavesDevice_DESKTOP", apn);
            }
        }
        
        public static string TEXT_PasswordNeverLeavesDevice_MOBILE {
            get {
                return ResourceManager.GetString("TEXT_PasswordNeverLeavesDevice_MOBILE", apn);
            }
        }
        
        public static string TEXT_PasswordSecureStorageAdvice {
            get {
                return ResourceManager.GetString("TEXT_PasswordSecureStorageAdvice", apn);
            }
        }
        
        public static string Text_PersistenDebugLogDisableQuestion {
            get {
                return ResourceManager.GetString("Text_PersistenDebugLogDisableQuestion", apn);
            }
        }
        
        public static string TEXT_PoolCloudStorageInBcDrive {
            get {
                return ResourceManager.GetString("TEXT_PoolCloudStorageInBcDrive", apn);
            }
        }
        
        public static string TEXT_ProhibitedEncryption_Dropbox_SharedFolder {
            get {
                return ResourceManager.GetString("TEXT_ProhibitedEncryption_Dropbox_SharedFolder", apn);
            }
        }
        
        public static string TEXT_ProhibitedEncryption_Dropbox_TeamFolder {
            get {
                return ResourceManager.GetString("TEXT_ProhibitedEncryption_Dropbox_TeamFolder", apn);
            }
        }
        
        public static string TEXT_RateUs {
            get {
                return ResourceManager.GetString("TEXT_RateUs", apn);
            }
        }
        
        public static string TEXT_RateUs_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_RateUs_WIN_PHONE", apn);
            }
        }
        
        public static string TEXT_RateUs_WIN_RT {
            get {
                return ResourceManager.GetString("TEXT_RateUs_WIN_RT", apn);
            }
        }
        
        public static string TEXT_RemovedFromFavorites {
            get {
                return ResourceManager.GetString("TEXT_RemovedFromFavorites", apn);
            }
        }
        
        public static string TEXT_SETUP_DotNet4Required {
            get {
                return ResourceManager.GetString("TEXT_SETUP_DotNet4Required", apn);
            }
        }
        
        public static string TEXT_ShareFile_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_ShareFile_DESKTOP", apn);
            }
        }
        
        public static string TEXT_ShowNondecryptableFilenameFilesInBcDriveMigration {
            get {
                return ResourceManager.GetString("TEXT_ShowNondecryptableFilenameFilesInBcDriveMigration", apn);
            }
        }
        
        public static string TEXT_SignWithYourXAccountToEnableFeatureMakeSure {
            get {
                return ResourceManager.GetString("TEXT_SignWithYourXAccountToEnableFeatureMakeSure", apn);
            }
        }
        
        public static string TEXT_SSL_CustomBCCertificateWarning1_2 {
            get {
                return ResourceManager.GetString("TEXT_SSL_CustomBCCertificateWarning1_2", apn);
            }
        }
        
        public static string TEXT_SSL_CustomBCCertificateWarning2_2 {
            get {
                return ResourceManager.GetString("TEXT_SSL_CustomBCCertificateWarning2_2", apn);
            }
        }
        
        public static string TEXT_SystemInstabilityDetectedCausedByBc_OSX {
            get {
                return ResourceManager.GetString("TEXT_SystemInstabilityDetectedCausedByBc_OSX", apn);
            }
        }
        
        public static string TEXT_Tour_Account_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Account_Portable", apn);
            }
        }
        
        public static string TEXT_Tour_Activity_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Activity_Portable", apn);
            }
        }
        
        public static string TEXT_Tour_Browser_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Browser_Portable", apn);
            }
        }
        
        public static string TEXT_Tour_Encryption_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Encryption_Portable", apn);
            }
        }
        
        public static string TEXT_Tour_Provider_Portable {
            get {
                return ResourceManager.GetString("TEXT_Tour_Provider_Portable", apn);
            }
        }
        
        public static string TEXT_TourBrowserText_MOBILE {
            get {
                return ResourceManager.GetString("TEXT_TourBrowserText_MOBILE", apn);
            }
        }
        
        public static string TEXT_TourBrowserText_WIN {
            get {
                return ResourceManager.GetString("TEXT_TourBrowserText_WIN", apn);
            }
        }
        
        public static string TEXT_TourBrowserText_WIN_RT {
            get {
                return ResourceManager.GetString("TEXT_TourBrowserText_WIN_RT", apn);
            }
        }
        
        public static string TEXT_TourEncryption {
            get {
                return ResourceManager.GetString("TEXT_TourEncryption", apn);
            }
        }
        
        public static string TEXT_TourEncryptionText {
            get {
                return ResourceManager.GetString("TEXT_TourEncryptionText", apn);
            }
        }
        
        public static string TEXT_TourEncryptPageDescription {
            get {
                return ResourceManager.GetString("TEXT_TourEncryptPageDescription", apn);
            }
        }
        
        public static string TEXT_TourProvider_AND {
            get {
                return ResourceManager.GetString("TEXT_TourProvider_AND", apn);
            }
        }
        
        public static string TEXT_TourProvider_WIN_PHONE {
            get {
                return ResourceManager.GetString("TEXT_TourProvider_WIN_PHONE", apn);
            }
        }
        
        public static string TEXT_TourProvider_WIN_RT {
            get {
                return ResourceManager.GetString("TEXT_TourProvider_WIN_RT", apn);
            }
        }
        
        public static string TEXT_TourShareDescription {
            get {
                return ResourceManager.GetString("TEXT_TourShareDescription", apn);
            }
        }
        
        public static string TEXT_TourTrayIconDescription_WIN {
            get {
                return ResourceManager.GetString("TEXT_TourTrayIconDescription_WIN", apn);
            }
        }
        
        public static string TEXT_TourVirtualDriveCreation_DESKTOP {
            get {
                return ResourceManager.GetString("TEXT_TourVirtualDriveCreation_DESKTOP", apn);
            }
        }
        
        public static string TEXT_TourWorkCoopNeedToManagePermissions {
            get {
                return ResourceManager.GetString("TEXT_TourWorkCoopNeedToManagePermissions", apn);
            }
        }
        
        public static string TEXT_UntrustedCertificateError {
            get {
                return ResourceManager.GetString("TEXT_UntrustedCertificateError", apn);
            }
        }
        
        public static string TEXT_UsabilitySecurityAccountSync {
            get {
                return ResourceManager.GetString("TEXT_UsabilitySecurityAccountSync", apn);
            }
        }
        
        public static string TEXT_WeDontSavePasswordYouCannotRestoreIt {
            get {
                return ResourceManager.GetString("TEXT_WeDontSavePasswordYouCannotRestoreIt", apn);
            }
        }
        
        public static string TEXT_WhatsNewAppProtection {
            get {
                return ResourceManager.GetString("TEXT_WhatsNewAppProtection", apn);
            }
        }
        
        public static string TEXT_WhatsNewTakePhotoBulk {
            get {
                return ResourceManager.GetString("TEXT_WhatsNewTakePhotoBulk", apn);
            }
        }
        
        public static string TEXT_WhisplyEnablesToSecurelyShareFilesRightClick {
            get {
                return ResourceManager.GetString("TEXT_WhisplyEnablesToSecurelyShareFilesRightClick", apn);
            }
        }
        
        public static string TEXT_WithBCFreeCannotUseMoreThanXDevices {
            get {
                return ResourceManager.GetString("TEXT_WithBCFreeCannotUseMoreThanXDevices", apn);
            }
        }
        
        public static string TXT_CopyRight {
            get {
                return ResourceManager.GetString("TXT_CopyRight", apn);
            }
        }
        
        public static string TXT_RegisteredOffice {
            get {
                return ResourceManager.GetString("TXT_RegisteredOffice", apn);
            }
        }
        
        public static string TXT_SynozaAddress {
            get {
                return ResourceManager.GetString("TXT_SynozaAddress", apn);
            }
        }
        
        public static string TXT_SupportMail {
            get {
                return ResourceManager.GetString("TXT_SupportMail", apn);
            }
        }
    }
}

#pragma warning restore 1591
