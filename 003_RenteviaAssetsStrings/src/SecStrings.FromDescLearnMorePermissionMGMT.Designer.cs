namespace Rentevia.Assets.Strings {
    public partial class SecStrings {

        public static string DESC_LearnMorePermissionMGMT {
            get {
                return ResourceManager.GetString("DESC_LearnMorePermissionMGMT", resourceCulture);
            }
        }

        public static string DESC_LearnMoreThirtPartyAppAccess {
            get {
                return ResourceManager.GetString("DESC_LearnMoreThirtPartyAppAccess", resourceCulture);
            }
        }

        public static string Desc_LicenseKeyLooksLikeThis {
            get {
                return ResourceManager.GetString("Desc_LicenseKeyLooksLikeThis", resourceCulture);
            }
        }

        public static string DESC_LicenseValidReviewLicenseDetailsHere {
            get {
                return ResourceManager.GetString("DESC_LicenseValidReviewLicenseDetailsHere", resourceCulture);
            }
        }

        public static string DESC_LocationNotAllowedByPolicy {
            get {
                return ResourceManager.GetString("DESC_LocationNotAllowedByPolicy", resourceCulture);
            }
        }

        public static string DESC_LocationRequiredByPolicy {
            get {
                return ResourceManager.GetString("DESC_LocationRequiredByPolicy", resourceCulture);
            }
        }

        public static string DESC_LowLevelOfRandBytes {
            get {
                return ResourceManager.GetString("DESC_LowLevelOfRandBytes", resourceCulture);
            }
        }

        public static string DESC_ManageYourBcLocations {
            get {
                return ResourceManager.GetString("DESC_ManageYourBcLocations", resourceCulture);
            }
        }

        public static string DESC_MarkFoldersAsFavorite {
            get {
                return ResourceManager.GetString("DESC_MarkFoldersAsFavorite", resourceCulture);
            }
        }

        public static string DESC_MasterKey_COLON {
            get {
                return ResourceManager.GetString("DESC_MasterKey_COLON", resourceCulture);
            }
        }

        public static string DESC_MasterKeyIsSetCompanyCanAccessAllFiles {
            get {
                return ResourceManager.GetString("DESC_MasterKeyIsSetCompanyCanAccessAllFiles", resourceCulture);
            }
        }

        public static string DESC_MinimumLengthX {
            get {
                return ResourceManager.GetString("DESC_MinimumLengthX", resourceCulture);
            }
        }

        public static string DESC_MoreInfoOnPlansAndPrices {
            get {
                return ResourceManager.GetString("DESC_MoreInfoOnPlansAndPrices", resourceCulture);
            }
        }

        public static string DESC_MyComputerThenBc {
            get {
                return ResourceManager.GetString("DESC_MyComputerThenBc", resourceCulture);
            }
        }

        public static string DESC_NameIsTooShort {
            get {
                return ResourceManager.GetString("DESC_NameIsTooShort", resourceCulture);
            }
        }

        public static string DESC_NeverCheckedForUpdatesYet {
            get {
                return ResourceManager.GetString("DESC_NeverCheckedForUpdatesYet", resourceCulture);
            }
        }

        public static string DESC_NoAccessToTheRequestedResource {
            get {
                return ResourceManager.GetString("DESC_NoAccessToTheRequestedResource", resourceCulture);
            }
        }

        public static string DESC_NoAppInstalledOpenX {
            get {
                return ResourceManager.GetString("DESC_NoAppInstalledOpenX", resourceCulture);
            }
        }

        public static string DESC_NoAppsAdded {
            get {
                return ResourceManager.GetString("DESC_NoAppsAdded", resourceCulture);
            }
        }

        public static string DESC_NoDriveidReceived {
            get {
                return ResourceManager.GetString("DESC_NoDriveidReceived", resourceCulture);
            }
        }

        public static string DESC_NoItemsToProcess {
            get {
                return ResourceManager.GetString("DESC_NoItemsToProcess", resourceCulture);
            }
        }

        public static string DESC_NoMasterKeySet {
            get {
                return ResourceManager.GetString("DESC_NoMasterKeySet", resourceCulture);
            }
        }

        public static string DESC_NoTargetUrlCouldBeDetermined {
            get {
                return ResourceManager.GetString("DESC_NoTargetUrlCouldBeDetermined", resourceCulture);
            }
        }

        public static string DESC_NotAValidUrl {
            get {
                return ResourceManager.GetString("DESC_NotAValidUrl", resourceCulture);
            }
        }

        public static string DESC_NotificationIssuesDownloadOfflineFile {
            get {
                return ResourceManager.GetString("DESC_NotificationIssuesDownloadOfflineFile", resourceCulture);
            }
        }

        public static string DESC_NotificationIssuesUploadFilesBackToCloud {
            get {
                return ResourceManager.GetString("DESC_NotificationIssuesUploadFilesBackToCloud", resourceCulture);
            }
        }

        public static string DESC_ObjectIsAlreadyShared {
            get {
                return ResourceManager.GetString("DESC_ObjectIsAlreadyShared", resourceCulture);
            }
        }

        public static string DESC_ObjectIsNotShared {
            get {
                return ResourceManager.GetString("DESC_ObjectIsNotShared", resourceCulture);
            }
        }

        public static string DESC_ObjectNotFound {
            get {
                return ResourceManager.GetString("DESC_ObjectNotFound", resourceCulture);
            }
        }

        public static string DESC_OkayGotIt {
            get {
                return ResourceManager.GetString("DESC_OkayGotIt", resourceCulture);
            }
        }

        public static string DESC_OnlyAllowCameraUploadWithWifi {
            get {
                return ResourceManager.GetString("DESC_OnlyAllowCameraUploadWithWifi", resourceCulture);
            }
        }

        public static string DESC_OnlyNumbersAreAllowed {
            get {
                return ResourceManager.GetString("DESC_OnlyNumbersAreAllowed", resourceCulture);
            }
        }

        public static string DESC_OpenBrowserChangeUserDetailsOnline {
            get {
                return ResourceManager.GetString("DESC_OpenBrowserChangeUserDetailsOnline", resourceCulture);
            }
        }

        public static string DESC_OpenInX {
            get {
                return ResourceManager.GetString("DESC_OpenInX", resourceCulture);
            }
        }

        public static string DESC_OperationFailed {
            get {
                return ResourceManager.GetString("DESC_OperationFailed", resourceCulture);
            }
        }

        public static string DESC_OperationFailedToBePerformed {
            get {
                return ResourceManager.GetString("DESC_OperationFailedToBePerformed", resourceCulture);
            }
        }

        public static string DESC_OperationHasBeenCancelled {
            get {
                return ResourceManager.GetString("DESC_OperationHasBeenCancelled", resourceCulture);
            }
        }

        public static string DESC_OrganisationNotFound {
            get {
                return ResourceManager.GetString("DESC_OrganisationNotFound", resourceCulture);
            }
        }

        public static string DESC_OrUseAnAlternativeMethod {
            get {
                return ResourceManager.GetString("DESC_OrUseAnAlternativeMethod", resourceCulture);
            }
        }

        public static string DESC_PasteLicenceKeyIntoThisTextbox {
            get {
                return ResourceManager.GetString("DESC_PasteLicenceKeyIntoThisTextbox", resourceCulture);
            }
        }

        public static string DESC_PermanentRedirectOccurred {
            get {
                return ResourceManager.GetString("DESC_PermanentRedirectOccurred", resourceCulture);
            }
        }

        public static string DESC_PIN_ProtectAppWithPin {
            get {
                return ResourceManager.GetString("DESC_PIN_ProtectAppWithPin", resourceCulture);
            }
        }

        public static string DESC_PinSaved {
            get {
                return ResourceManager.GetString("DESC_PinSaved", resourceCulture);
            }
        }

        public static string DESC_PleaseAddYourStorageProviderAgain {
            get {
                return ResourceManager.GetString("DESC_PleaseAddYourStorageProviderAgain", resourceCulture);
            }
        }

        public static string DESC_PleaseChooseAVersion {
            get {
                return ResourceManager.GetString("DESC_PleaseChooseAVersion", resourceCulture);
            }
        }

        public static string DESC_PleaseContactYourCompanyAdministrator {
            get {
                return ResourceManager.GetString("DESC_PleaseContactYourCompanyAdministrator", resourceCulture);
            }
        }

        public static string DESC_PleaseEmailEnterNew_COLON {
            get {
                return ResourceManager.GetString("DESC_PleaseEmailEnterNew_COLON", resourceCulture);
            }
        }

        public static string DESC_PleaseEnterFirstname_COLON {
            get {
                return ResourceManager.GetString("DESC_PleaseEnterFirstname_COLON", resourceCulture);
            }
        }

        public static string DESC_PleaseEnterLastname_COLON {
            get {
                return ResourceManager.GetString("DESC_PleaseEnterLastname_COLON", resourceCulture);
            }
        }

        public static string DESC_PleaseProvideYourXPassword {
            get {
                return ResourceManager.GetString("DESC_PleaseProvideYourXPassword", resourceCulture);
            }
        }

        public static string DESC_PleaseProvideYourXUsername {
            get {
                return ResourceManager.GetString("DESC_PleaseProvideYourXUsername", resourceCulture);
            }
        }

        public static string DESC_PleaseSelectNewLanguage_COLON {
            get {
                return ResourceManager.GetString("DESC_PleaseSelectNewLanguage_COLON", resourceCulture);
            }
        }

        public static string DESC_PleaseSignInAgain {
            get {
                return ResourceManager.GetString("DESC_PleaseSignInAgain", resourceCulture);
            }
        }

        public static string DESC_PleaseSpecifyWhatDoesntWork {
            get {
                return ResourceManager.GetString("DESC_PleaseSpecifyWhatDoesntWork", resourceCulture);
            }
        }

        public static string DESC_PleaseUseAnotherEmailAddress {
            get {
                return ResourceManager.GetString("DESC_PleaseUseAnotherEmailAddress", resourceCulture);
            }
        }

        public static string DESC_PostPublicQuestion {
            get {
                return ResourceManager.GetString("DESC_PostPublicQuestion", resourceCulture);
            }
        }

        public static string DESC_PressToBrowse {
            get {
                return ResourceManager.GetString("DESC_PressToBrowse", resourceCulture);
            }
        }

        public static string DESC_PrivilegedHelperTimedOut {
            get {
                return ResourceManager.GetString("DESC_PrivilegedHelperTimedOut", resourceCulture);
            }
        }

        public static string DESC_ProvidedFileNotVerifiedAsValidKey {
            get {
                return ResourceManager.GetString("DESC_ProvidedFileNotVerifiedAsValidKey", resourceCulture);
            }
        }

        public static string DESC_PROVIDER_EgnyteDomain {
            get {
                return ResourceManager.GetString("DESC_PROVIDER_EgnyteDomain", resourceCulture);
            }
        }

        public static string DESC_PROVIDER_OneDriveBusinessDomain {
            get {
                return ResourceManager.GetString("DESC_PROVIDER_OneDriveBusinessDomain", resourceCulture);
            }
        }

        public static string DESC_ProviderIsNotConnectedToRentevia {
            get {
                return ResourceManager.GetString("DESC_ProviderIsNotConnectedToRentevia", resourceCulture);
            }
        }

        public static string DESC_ProxyRequiresLoginCredentials {
            get {
                return ResourceManager.GetString("DESC_ProxyRequiresLoginCredentials", resourceCulture);
            }
        }

        public static string DESC_ReauthenticateX {
            get {
                return ResourceManager.GetString("DESC_ReauthenticateX", resourceCulture);
            }
        }

        public static string DESC_ReenterPIN {
            get {
                return ResourceManager.GetString("DESC_ReenterPIN", resourceCulture);
            }
        }

        public static string DESC_Refer {
            get {
                return ResourceManager.GetString("DESC_Refer", resourceCulture);
            }
        }

        public static string DESC_RenewLicense {
            get {
                return ResourceManager.GetString("DESC_RenewLicense", resourceCulture);
            }
        }

        public static string DESC_ReparentBetweenStoragesNotSupported {
            get {
                return ResourceManager.GetString("DESC_ReparentBetweenStoragesNotSupported", resourceCulture);
            }
        }

        public static string DESC_ResetAppAfter3Attempts {
            get {
                return ResourceManager.GetString("DESC_ResetAppAfter3Attempts", resourceCulture);
            }
        }

        public static string DESC_RightClickFileThenBcThenEncrypt {
            get {
                return ResourceManager.GetString("DESC_RightClickFileThenBcThenEncrypt", resourceCulture);
            }
        }

        public static string DESC_RightClickFolderThenBcThenEncrypt {
            get {
                return ResourceManager.GetString("DESC_RightClickFolderThenBcThenEncrypt", resourceCulture);
            }
        }

        public static string DESC_RightClickThenBcThenDecrypt {
            get {
                return ResourceManager.GetString("DESC_RightClickThenBcThenDecrypt", resourceCulture);
            }
        }

        public static string DESC_RightClickThenBcThenManagePermissions {
            get {
                return ResourceManager.GetString("DESC_RightClickThenBcThenManagePermissions", resourceCulture);
            }
        }

        public static string DESC_SaveChangesQuestion {
            get {
                return ResourceManager.GetString("DESC_SaveChangesQuestion", resourceCulture);
            }
        }

        public static string DESC_SelectBcxFolder {
            get {
                return ResourceManager.GetString("DESC_SelectBcxFolder", resourceCulture);
            }
        }

        public static string DESC_SelectBucket_COLON {
            get {
                return ResourceManager.GetString("DESC_SelectBucket_COLON", resourceCulture);
            }
        }

        public static string DESC_SelectDrive_COLON {
            get {
                return ResourceManager.GetString("DESC_SelectDrive_COLON", resourceCulture);
            }
        }

        public static string DESC_SelectEncryptedFolderToEncryptCameraData {
            get {
                return ResourceManager.GetString("DESC_SelectEncryptedFolderToEncryptCameraData", resourceCulture);
            }
        }

        public static string DESC_SelectFileAndDragToEncFolder {
            get {
                return ResourceManager.GetString("DESC_SelectFileAndDragToEncFolder", resourceCulture);
            }
        }

        public static string DESC_SelectFileAndDragToEncFolderShort {
            get {
                return ResourceManager.GetString("DESC_SelectFileAndDragToEncFolderShort", resourceCulture);
            }
        }

        public static string DESC_SelectFilesToUpload {
            get {
                return ResourceManager.GetString("DESC_SelectFilesToUpload", resourceCulture);
            }
        }

        public static string DESC_SelectFiletype {
            get {
                return ResourceManager.GetString("DESC_SelectFiletype", resourceCulture);
            }
        }

        public static string DESC_SelectFoldersToUpload {
            get {
                return ResourceManager.GetString("DESC_SelectFoldersToUpload", resourceCulture);
            }
        }

        public static string DESC_SelectNewDriveLetterForBCDrive {
            get {
                return ResourceManager.GetString("DESC_SelectNewDriveLetterForBCDrive", resourceCulture);
            }
        }

        public static string DESC_SelectNewLocation {
            get {
                return ResourceManager.GetString("DESC_SelectNewLocation", resourceCulture);
            }
        }

        public static string DESC_SelectRootFolder_COLON {
            get {
                return ResourceManager.GetString("DESC_SelectRootFolder_COLON", resourceCulture);
            }
        }

        public static string DESC_SerialNumber_COLON {
            get {
                return ResourceManager.GetString("DESC_SerialNumber_COLON", resourceCulture);
            }
        }

        public static string DESC_ServerCurrentlyNotAvailable {
            get {
                return ResourceManager.GetString("DESC_ServerCurrentlyNotAvailable", resourceCulture);
            }
        }

        public static string DESC_ServerURL {
            get {
                return ResourceManager.GetString("DESC_ServerURL", resourceCulture);
            }
        }

        public static string DESC_SetMasteKeyPolicyOnline {
            get {
                return ResourceManager.GetString("DESC_SetMasteKeyPolicyOnline", resourceCulture);
            }
        }

        public static string DESC_SetMasterKeyPasswordToGenerateMasterKey {
            get {
                return ResourceManager.GetString("DESC_SetMasterKeyPasswordToGenerateMasterKey", resourceCulture);
            }
        }

        public static string DESC_SHA1Thumbprint_COLON {
            get {
                return ResourceManager.GetString("DESC_SHA1Thumbprint_COLON", resourceCulture);
            }
        }

        public static string DESC_SignUpForBcAccountOnLocalKeyServer {
            get {
                return ResourceManager.GetString("DESC_SignUpForBcAccountOnLocalKeyServer", resourceCulture);
            }
        }

        public static string DESC_SkippedItems_COLON {
            get {
                return ResourceManager.GetString("DESC_SkippedItems_COLON", resourceCulture);
            }
        }

        public static string DESC_SpotlightHasBeenDisabled {
            get {
                return ResourceManager.GetString("DESC_SpotlightHasBeenDisabled", resourceCulture);
            }
        }

        public static string DESC_SSLErrors_COLON {
            get {
                return ResourceManager.GetString("DESC_SSLErrors_COLON", resourceCulture);
            }
        }

        public static string DESC_StorageAccessDenied {
            get {
                return ResourceManager.GetString("DESC_StorageAccessDenied", resourceCulture);
            }
        }

        public static string DESC_StorageProviderCouldNotBeAuthenticated {
            get {
                return ResourceManager.GetString("DESC_StorageProviderCouldNotBeAuthenticated", resourceCulture);
            }
        }

        public static string DESC_Subject_COLON {
            get {
                return ResourceManager.GetString("DESC_Subject_COLON", resourceCulture);
            }
        }

        public static string DESC_SwipeOrRightClickToSelect {
            get {
                return ResourceManager.GetString("DESC_SwipeOrRightClickToSelect", resourceCulture);
            }
        }

        public static string DESC_ThankYouForUsingBc {
            get {
                return ResourceManager.GetString("DESC_ThankYouForUsingBc", resourceCulture);
            }
        }

        public static string DESC_TheRenteviaDriveIsNotMounted {
            get {
                return ResourceManager.GetString("DESC_TheRenteviaDriveIsNotMounted", resourceCulture);
            }
        }

        public static string DESC_TheCallbackTimedOut {
            get {
                return ResourceManager.GetString("DESC_TheCallbackTimedOut", resourceCulture);
            }
        }

        public static string DESC_TheClientIdHasExpired {
            get {
                return ResourceManager.GetString("DESC_TheClientIdHasExpired", resourceCulture);
            }
        }

        public static string DESC_TheClientIdIsInvalid {
            get {
                return ResourceManager.GetString("DESC_TheClientIdIsInvalid", resourceCulture);
            }
        }

        public static string DESC_TheKeyHolderWasNotFound {
            get {
                return ResourceManager.GetString("DESC_TheKeyHolderWasNotFound", resourceCulture);
            }
        }

        public static string DESC_TheRequestedResourceWasNotFound {
            get {
                return ResourceManager.GetString("DESC_TheRequestedResourceWasNotFound", resourceCulture);
            }
        }

        public static string DESC_TheResourceWasNotFound {
            get {
                return ResourceManager.GetString("DESC_TheResourceWasNotFound", resourceCulture);
            }
        }

        public static string DESC_TheResourceWasNotModified {
            get {
                return ResourceManager.GetString("DESC_TheResourceWasNotModified", resourceCulture);
            }
        }

        public static string DESC_TheSelectedDirectoryIsNotEncrypted {
            get {
                return ResourceManager.GetString("DESC_TheSelectedDirectoryIsNotEncrypted", resourceCulture);
            }
        }

        public static string DESC_ThisActionIsNotAuthorized {
            get {
                return ResourceManager.GetString("DESC_ThisActionIsNotAuthorized", resourceCulture);
            }
        }

        public static string DESC_ThisFileTypeCannotBeViewed {
            get {
                return ResourceManager.GetString("DESC_ThisFileTypeCannotBeViewed", resourceCulture);
            }
        }

        public static string DESC_ThisPathIsReadOnly {
            get {
                return ResourceManager.GetString("DESC_ThisPathIsReadOnly", resourceCulture);
            }
        }

        public static string DESC_TourBrowserInfo {
            get {
                return ResourceManager.GetString("DESC_TourBrowserInfo", resourceCulture);
            }
        }

        public static string DESC_TourEncryptionInfo {
            get {
                return ResourceManager.GetString("DESC_TourEncryptionInfo", resourceCulture);
            }
        }

        public static string DESC_TourProviderInfo {
            get {
                return ResourceManager.GetString("DESC_TourProviderInfo", resourceCulture);
            }
        }

        public static string DESC_TrashHasBeenDisabled {
            get {
                return ResourceManager.GetString("DESC_TrashHasBeenDisabled", resourceCulture);
            }
        }

        public static string DESC_TypeLicenseKeyIntoThisTextbox_COLON {
            get {
                return ResourceManager.GetString("DESC_TypeLicenseKeyIntoThisTextbox_COLON", resourceCulture);
            }
        }

        public static string DESC_UnableToConnect {
            get {
                return ResourceManager.GetString("DESC_UnableToConnect", resourceCulture);
            }
        }

        public static string DESC_UnableToUploadFile {
            get {
                return ResourceManager.GetString("DESC_UnableToUploadFile", resourceCulture);
            }
        }

        public static string DESC_UnauthorisedClient {
            get {
                return ResourceManager.GetString("DESC_UnauthorisedClient", resourceCulture);
            }
        }

        public static string DESC_UnderstandRisk {
            get {
                return ResourceManager.GetString("DESC_UnderstandRisk", resourceCulture);
            }
        }

        public static string DESC_UnknownError {
            get {
                return ResourceManager.GetString("DESC_UnknownError", resourceCulture);
            }
        }

        public static string DESC_UnlinkThisDevice {
            get {
                return ResourceManager.GetString("DESC_UnlinkThisDevice", resourceCulture);
            }
        }

        public static string DESC_UnsavedChanges {
            get {
                return ResourceManager.GetString("DESC_UnsavedChanges", resourceCulture);
            }
        }

        public static string DESC_UpgradeOrRenewLicense {
            get {
                return ResourceManager.GetString("DESC_UpgradeOrRenewLicense", resourceCulture);
            }
        }

        public static string DESC_UpgradeToCreateGroups {
            get {
                return ResourceManager.GetString("DESC_UpgradeToCreateGroups", resourceCulture);
            }
        }

        public static string DESC_UpgradeToEnableFilenameEncryption {
            get {
                return ResourceManager.GetString("DESC_UpgradeToEnableFilenameEncryption", resourceCulture);
            }
        }

        public static string DESC_UpgradeToEnableMoreLocations {
            get {
                return ResourceManager.GetString("DESC_UpgradeToEnableMoreLocations", resourceCulture);
            }
        }

        public static string DESC_UseABcAccount {
            get {
                return ResourceManager.GetString("DESC_UseABcAccount", resourceCulture);
            }
        }

        public static string DESC_UseAsAdmin {
            get {
                return ResourceManager.GetString("DESC_UseAsAdmin", resourceCulture);
            }
        }

        public static string DESC_UseBcWithLocalAccount {
            get {
                return ResourceManager.GetString("DESC_UseBcWithLocalAccount", resourceCulture);
            }
        }

        public static string DESC_UsernameNotAvailable {
            get {
                return ResourceManager.GetString("DESC_UsernameNotAvailable", resourceCulture);
            }
        }

        public static string DESC_ValidFrom_COLON {
            get {
                return ResourceManager.GetString("DESC_ValidFrom_COLON", resourceCulture);
            }
        }
    }
}
