namespace Rentevia.Assets.Strings {
    public partial class SecStrings
    {
		public static string MSG_AreYouSureYouWantToSignOut {
			get {
				string culture = ResourceManager.GetString("MSG_AreYouSureYouWantToSignOut", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ASharedLinkDoesAlreadyExistForThisFile {
			get {
				string culture = ResourceManager.GetString("MSG_ASharedLinkDoesAlreadyExistForThisFile", resourceCulture);
				return culture;
			}
		}

		public static string MSG_AtLeastTwoEntriesSameNameFoundInDirectory {
			get {
				string culture = ResourceManager.GetString("MSG_AtLeastTwoEntriesSameNameFoundInDirectory", resourceCulture);
				return culture;
			}
		}

		public static string MSG_AuthSuccessfulTakesTimeUntilLocationEnabled {
			get {
				string culture = ResourceManager.GetString("MSG_AuthSuccessfulTakesTimeUntilLocationEnabled", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BadRequest {
			get {
				string culture = ResourceManager.GetString("MSG_BadRequest", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BadStorageProviderResponse {
			get {
				string culture = ResourceManager.GetString("MSG_BadStorageProviderResponse", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcAccountBusinessLicenseRequiredGroupMembersX {
			get {
				string culture = ResourceManager.GetString("MSG_BcAccountBusinessLicenseRequiredGroupMembersX", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcAddsSmallIconMenuBarExtrasPreferences {
			get {
				string culture = ResourceManager.GetString("MSG_BcAddsSmallIconMenuBarExtrasPreferences", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BCCannotMountDriverMightRequireRestart {
			get {
				string culture = ResourceManager.GetString("MSG_BCCannotMountDriverMightRequireRestart", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcCreatesVirtualFolderMacAccessFiles {
			get {
				string culture = ResourceManager.GetString("MSG_BcCreatesVirtualFolderMacAccessFiles", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcDiskMustMountedEnableOrDisableSpotlight {
			get {
				string culture = ResourceManager.GetString("MSG_BcDiskMustMountedEnableOrDisableSpotlight", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcDownMaintenance {
			get {
				string culture = ResourceManager.GetString("MSG_BcDownMaintenance", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcDriveCouldNotBeMounted {
			get {
				string culture = ResourceManager.GetString("MSG_BcDriveCouldNotBeMounted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcDriveCouldNotBeMountedAllUsersMountManage {
			get {
				string culture = ResourceManager.GetString("MSG_BcDriveCouldNotBeMountedAllUsersMountManage", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcEncsDataDeviceBeforeSynchronizedCloud {
			get {
				string culture = ResourceManager.GetString("MSG_BcEncsDataDeviceBeforeSynchronizedCloud", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcFreeAccountOneProvider {
			get {
				string culture = ResourceManager.GetString("MSG_BcFreeAccountOneProvider", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcLikeAccessCamera {
			get {
				string culture = ResourceManager.GetString("MSG_BcLikeAccessCamera", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcMountDriveFailedDriveLetterInUse {
			get {
				string culture = ResourceManager.GetString("MSG_BcMountDriveFailedDriveLetterInUse", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcMustMountedSpecialFlagsSoMountedAsLocal {
			get {
				string culture = ResourceManager.GetString("MSG_BcMustMountedSpecialFlagsSoMountedAsLocal", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcMustMountedSpecialFlagsSoSpotlightIndex {
			get {
				string culture = ResourceManager.GetString("MSG_BcMustMountedSpecialFlagsSoSpotlightIndex", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcMustMountedSpecialFlagsSoTrashUsed {
			get {
				string culture = ResourceManager.GetString("MSG_BcMustMountedSpecialFlagsSoTrashUsed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcMustOpenCameraUpload {
			get {
				string culture = ResourceManager.GetString("MSG_BcMustOpenCameraUpload", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BCNeedsTempAccessToWindowsRegistryToImproveBrowserCompatibility {
			get {
				string culture = ResourceManager.GetString("MSG_BCNeedsTempAccessToWindowsRegistryToImproveBrowserCompatibility", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcNoCompatibleVirusbarriersRealtimeScanningFeature {
			get {
				string culture = ResourceManager.GetString("MSG_BcNoCompatibleVirusbarriersRealtimeScanningFeature", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcOnlineAgain {
			get {
				string culture = ResourceManager.GetString("MSG_BcOnlineAgain", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcRecievedDebugLog {
			get {
				string culture = ResourceManager.GetString("MSG_BcRecievedDebugLog", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcRequiresAccessSecurelyTransferFilesWhisply {
			get {
				string culture = ResourceManager.GetString("MSG_BcRequiresAccessSecurelyTransferFilesWhisply", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcServerNotAvailable {
			get {
				string culture = ResourceManager.GetString("MSG_BcServerNotAvailable", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcUpdateAvailabe {
			get {
				string culture = ResourceManager.GetString("MSG_BcUpdateAvailabe", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcUserLoginRequired {
			get {
				string culture = ResourceManager.GetString("MSG_BcUserLoginRequired", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BcVersionInvalidUpdateToLatestVersion {
			get {
				string culture = ResourceManager.GetString("MSG_BcVersionInvalidUpdateToLatestVersion", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BCWillStayOpenSoYouCanSaveData {
			get {
				string culture = ResourceManager.GetString("MSG_BCWillStayOpenSoYouCanSaveData", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BecauseSkippedFilesDuringDecSoureDirNotDeleted {
			get {
				string culture = ResourceManager.GetString("MSG_BecauseSkippedFilesDuringDecSoureDirNotDeleted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BecauseSkippedFilesDuringEncExistingFileNoDeleted {
			get {
				string culture = ResourceManager.GetString("MSG_BecauseSkippedFilesDuringEncExistingFileNoDeleted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BecauseSkippedFilesDuringEncSoureDirNotDeleted {
			get {
				string culture = ResourceManager.GetString("MSG_BecauseSkippedFilesDuringEncSoureDirNotDeleted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BetaDecryptFolders {
			get {
				string culture = ResourceManager.GetString("MSG_BetaDecryptFolders", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BetaDownloadFolders {
			get {
				string culture = ResourceManager.GetString("MSG_BetaDownloadFolders", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BetaEncryptFolders {
			get {
				string culture = ResourceManager.GetString("MSG_BetaEncryptFolders", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BetaUploadFolders {
			get {
				string culture = ResourceManager.GetString("MSG_BetaUploadFolders", resourceCulture);
				return culture;
			}
		}

		public static string MSG_RenteviaRequiresAccessToRenteviaDrive {
			get {
				string culture = ResourceManager.GetString("MSG_RenteviaRequiresAccessToRenteviaDrive", resourceCulture);
				return culture;
			}
		}

		public static string MSG_BrowseIntoXBeforeRenaming {
			get {
				string culture = ResourceManager.GetString("MSG_BrowseIntoXBeforeRenaming", resourceCulture);
				return culture;
			}
		}

		public static string MSG_browser_error_classic_folder_download_message {
			get {
				string culture = ResourceManager.GetString("MSG_browser_error_classic_folder_download_message", resourceCulture);
				return culture;
			}
		}

		public static string MSG_browser_error_classic_folder_open_message {
			get {
				string culture = ResourceManager.GetString("MSG_browser_error_classic_folder_open_message", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CameraUploadRequiresAccessPhotos {
			get {
				string culture = ResourceManager.GetString("MSG_CameraUploadRequiresAccessPhotos", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CameraUploadRequiresAccessToYourPhotos {
			get {
				string culture = ResourceManager.GetString("MSG_CameraUploadRequiresAccessToYourPhotos", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotAddItemsHere {
			get {
				string culture = ResourceManager.GetString("MSG_CannotAddItemsHere", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotBeEmptyProvidNrGreaterThan1 {
			get {
				string culture = ResourceManager.GetString("MSG_CannotBeEmptyProvidNrGreaterThan1", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotCreateFolderInDriveRoot {
			get {
				string culture = ResourceManager.GetString("MSG_CannotCreateFolderInDriveRoot", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotDeleteFolder {
			get {
				string culture = ResourceManager.GetString("MSG_CannotDeleteFolder", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotPermanentlyDownloadFileMissingFunctionality {
			get {
				string culture = ResourceManager.GetString("MSG_CannotPermanentlyDownloadFileMissingFunctionality", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotUseWhisplyDueCompanyPolicy {
			get {
				string culture = ResourceManager.GetString("MSG_CannotUseWhisplyDueCompanyPolicy", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CannotWriteToDriveRoot {
			get {
				string culture = ResourceManager.GetString("MSG_CannotWriteToDriveRoot", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CantOpenInSelectedApp {
			get {
				string culture = ResourceManager.GetString("MSG_CantOpenInSelectedApp", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangeLanguageRestart {
			get {
				string culture = ResourceManager.GetString("MSG_ChangeLanguageRestart", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangePasswordSuccess {
			get {
				string culture = ResourceManager.GetString("MSG_ChangePasswordSuccess", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangingEmailFailed {
			get {
				string culture = ResourceManager.GetString("MSG_ChangingEmailFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangingFirstNameFailed {
			get {
				string culture = ResourceManager.GetString("MSG_ChangingFirstNameFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangingLanguageFailed {
			get {
				string culture = ResourceManager.GetString("MSG_ChangingLanguageFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangingLastNameFailed {
			get {
				string culture = ResourceManager.GetString("MSG_ChangingLastNameFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangingPasswordFailed {
			get {
				string culture = ResourceManager.GetString("MSG_ChangingPasswordFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChangingSettingRequiresRemountBcDisk {
			get {
				string culture = ResourceManager.GetString("MSG_ChangingSettingRequiresRemountBcDisk", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CheckTheActivityTabToSeeWhatWentWrong {
			get {
				string culture = ResourceManager.GetString("MSG_CheckTheActivityTabToSeeWhatWentWrong", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ChooseFileOrFolderLocationWithinBcDisk {
			get {
				string culture = ResourceManager.GetString("MSG_ChooseFileOrFolderLocationWithinBcDisk", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickHereEditBcLocations {
			get {
				string culture = ResourceManager.GetString("MSG_ClickHereEditBcLocations", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickhereEditSettingsManageBcLocations {
			get {
				string culture = ResourceManager.GetString("MSG_ClickhereEditSettingsManageBcLocations", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickHereFixPermissions {
			get {
				string culture = ResourceManager.GetString("MSG_ClickHereFixPermissions", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickHereForMoreInformation {
			get {
				string culture = ResourceManager.GetString("MSG_ClickHereForMoreInformation", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickHereToContactOurSupportForHelp {
			get {
				string culture = ResourceManager.GetString("MSG_ClickHereToContactOurSupportForHelp", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickSaveToFixAnyInvalidPermissions {
			get {
				string culture = ResourceManager.GetString("MSG_ClickSaveToFixAnyInvalidPermissions", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ClickToGetNewVersion {
			get {
				string culture = ResourceManager.GetString("MSG_ClickToGetNewVersion", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CloseFileAndTryAgain {
			get {
				string culture = ResourceManager.GetString("MSG_CloseFileAndTryAgain", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CloudStorageCapacityReached {
			get {
				string culture = ResourceManager.GetString("MSG_CloudStorageCapacityReached", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ConfirmPassword {
			get {
				string culture = ResourceManager.GetString("MSG_ConfirmPassword", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ConfirmPin {
			get {
				string culture = ResourceManager.GetString("MSG_ConfirmPin", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ConfirmToResetApp {
			get {
				string culture = ResourceManager.GetString("MSG_ConfirmToResetApp", resourceCulture);
				return culture;
			}
		}

		public static string MSG_Conflict {
			get {
				string culture = ResourceManager.GetString("MSG_Conflict", resourceCulture);
				return culture;
			}
		}

		public static string MSG_ConnectionClosedInvalidSSL {
			get {
				string culture = ResourceManager.GetString("MSG_ConnectionClosedInvalidSSL", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CopyFileAlreadyExists {
			get {
				string culture = ResourceManager.GetString("MSG_CopyFileAlreadyExists", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CopyFolderAlreadyExists {
			get {
				string culture = ResourceManager.GetString("MSG_CopyFolderAlreadyExists", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CopyingIntoEncDirNotAllowed {
			get {
				string culture = ResourceManager.GetString("MSG_CopyingIntoEncDirNotAllowed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CopyingPlainFileToEncFolderNotPossible {
			get {
				string culture = ResourceManager.GetString("MSG_CopyingPlainFileToEncFolderNotPossible", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CopyMoveNotAllowed {
			get {
				string culture = ResourceManager.GetString("MSG_CopyMoveNotAllowed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotCommunicateServerTryAgainLater {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotCommunicateServerTryAgainLater", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotEncryptItem {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotEncryptItem", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotGetConnectionPrivilegedHelper {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotGetConnectionPrivilegedHelper", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotGetImageDataFromAsset {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotGetImageDataFromAsset", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotLoadConfiguration {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotLoadConfiguration", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotLoadUserOrGroup {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotLoadUserOrGroup", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotOpenLinkInBrowser {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotOpenLinkInBrowser", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotResolveSharedFileFromUrl {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotResolveSharedFileFromUrl", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotStartBrowserWithCommandX {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotStartBrowserWithCommandX", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotTakePhoto {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotTakePhoto", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotUnlinkDevice {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotUnlinkDevice", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotUploadErrorDuringFileImport {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotUploadErrorDuringFileImport", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotUploadItem {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotUploadItem", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotUploadNoAccessToDeviceStorage {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotUploadNoAccessToDeviceStorage", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldNotVerifyLicense {
			get {
				string culture = ResourceManager.GetString("MSG_CouldNotVerifyLicense", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CouldntSigninAuthenticateYourself {
			get {
				string culture = ResourceManager.GetString("MSG_CouldntSigninAuthenticateYourself", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CreateAccountFailed {
			get {
				string culture = ResourceManager.GetString("MSG_CreateAccountFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CreateAPasswordForTheKeyFile_COLON {
			get {
				string culture = ResourceManager.GetString("MSG_CreateAPasswordForTheKeyFile_COLON", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CreateDirectoryFailed {
			get {
				string culture = ResourceManager.GetString("MSG_CreateDirectoryFailed", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CurrentIPRestricted {
			get {
				string culture = ResourceManager.GetString("MSG_CurrentIPRestricted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CustomKeysLowBytesLeft {
			get {
				string culture = ResourceManager.GetString("MSG_CustomKeysLowBytesLeft", resourceCulture);
				return culture;
			}
		}

		public static string MSG_CustomKeysNoBytesLeft {
			get {
				string culture = ResourceManager.GetString("MSG_CustomKeysNoBytesLeft", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DcimFolderNotFound {
			get {
				string culture = ResourceManager.GetString("MSG_DcimFolderNotFound", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DeactivatedToPreventAccidentalDeletion {
			get {
				string culture = ResourceManager.GetString("MSG_DeactivatedToPreventAccidentalDeletion", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DecCanceledButNewFileNoDeleted {
			get {
				string culture = ResourceManager.GetString("MSG_DecCanceledButNewFileNoDeleted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DecCanceledButNewFolderNoDeleted {
			get {
				string culture = ResourceManager.GetString("MSG_DecCanceledButNewFolderNoDeleted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DecryptionAbortedOrFailedNewFolderNotDeleted {
			get {
				string culture = ResourceManager.GetString("MSG_DecryptionAbortedOrFailedNewFolderNotDeleted", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DeleteGroup {
			get {
				string culture = ResourceManager.GetString("MSG_DeleteGroup", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DeleteItManually {
			get {
				string culture = ResourceManager.GetString("MSG_DeleteItManually", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DescriptionHowToAddBcLocationsToAccessEncDataIsFoundHere_COLON {
			get {
				string culture = ResourceManager.GetString("MSG_DescriptionHowToAddBcLocationsToAccessEncDataIsFoundHere_COLON", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DeviceUnlinkedExternally {
			get {
				string culture = ResourceManager.GetString("MSG_DeviceUnlinkedExternally", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DidKnowIcloudDriveAutomaticallySyncDocumentsFolder {
			get {
				string culture = ResourceManager.GetString("MSG_DidKnowIcloudDriveAutomaticallySyncDocumentsFolder", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DirectoryIsNotLocatedInTheRenteviaDisk {
			get {
				string culture = ResourceManager.GetString("MSG_DirectoryIsNotLocatedInTheRenteviaDisk", resourceCulture);
				return culture;
			}
		}

		public static string MSG_Disable3dPartySoftwareCouldSolveProblem {
			get {
				string culture = ResourceManager.GetString("MSG_Disable3dPartySoftwareCouldSolveProblem", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DisablingRecycleBinWillDeleteAllFiles {
			get {
				string culture = ResourceManager.GetString("MSG_DisablingRecycleBinWillDeleteAllFiles", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DisablingTrashWillDeleteAllFilesBcTrash {
			get {
				string culture = ResourceManager.GetString("MSG_DisablingTrashWillDeleteAllFilesBcTrash", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DoNotHaveKeyfile {
			get {
				string culture = ResourceManager.GetString("MSG_DoNotHaveKeyfile", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DoNotPermissionPerformActionSharedItem {
			get {
				string culture = ResourceManager.GetString("MSG_DoNotPermissionPerformActionSharedItem", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DontPermissionsCreateMountpoint {
			get {
				string culture = ResourceManager.GetString("MSG_DontPermissionsCreateMountpoint", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DontUseStarInYourName {
			get {
				string culture = ResourceManager.GetString("MSG_DontUseStarInYourName", resourceCulture);
				return culture;
			}
		}

		public static string MSG_DownloadXBeforeOverwriting {
			get {
				string culture = ResourceManager.GetString("MSG_DownloadXBeforeOverwriting", resourceCulture);
				return culture;
			}
		}
    }
}
