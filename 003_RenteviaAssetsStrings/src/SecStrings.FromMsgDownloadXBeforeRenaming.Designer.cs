namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.FromMsgCouldNotGetImageDataFromAsset.Designer.cs)
        public static string MSG_DownloadXBeforeRenaming {
            get {
                string value = ResourceManager.GetString("MSG_DownloadXBeforeRenaming", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouReallyCancelDownload {
            get {
                string value = ResourceManager.GetString("MSG_DoYouReallyCancelDownload", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouReallyWantToDeleteThisFile {
            get {
                string value = ResourceManager.GetString("MSG_DoYouReallyWantToDeleteThisFile", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouReallyWantToDeleteThisFolder {
            get {
                string value = ResourceManager.GetString("MSG_DoYouReallyWantToDeleteThisFolder", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouWantEncrypt {
            get {
                string value = ResourceManager.GetString("MSG_DoYouWantEncrypt", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouWantRevokeAccessForX {
            get {
                string value = ResourceManager.GetString("MSG_DoYouWantRevokeAccessForX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouWantToEncryptThePhoto {
            get {
                string value = ResourceManager.GetString("MSG_DoYouWantToEncryptThePhoto", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouWantToEncryptTheVideo {
            get {
                string value = ResourceManager.GetString("MSG_DoYouWantToEncryptTheVideo", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouWantToEncryptX {
            get {
                string value = ResourceManager.GetString("MSG_DoYouWantToEncryptX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DoYouWantToOverwriteTheFile {
            get {
                string value = ResourceManager.GetString("MSG_DoYouWantToOverwriteTheFile", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DriveletterXNotSupportedAvailableLettersX {
            get {
                string value = ResourceManager.GetString("MSG_DriveletterXNotSupportedAvailableLettersX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DropboxAccountNoVerified {
            get {
                string value = ResourceManager.GetString("MSG_DropboxAccountNoVerified", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DueIcloudLimitationsDownloadFileFirst {
            get {
                string value = ResourceManager.GetString("MSG_DueIcloudLimitationsDownloadFileFirst", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DueRestrictionsByAppleFilesIcloudDriveAvailableMac {
            get {
                string value = ResourceManager.GetString("MSG_DueRestrictionsByAppleFilesIcloudDriveAvailableMac", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_DueRestrictionsByAppleIcloudCannotEnabled {
            get {
                string value = ResourceManager.GetString("MSG_DueRestrictionsByAppleIcloudCannotEnabled", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EmailAddressNotAcceptedByProvider {
            get {
                string value = ResourceManager.GetString("MSG_EmailAddressNotAcceptedByProvider", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EmailAlreadyRegisteredForBcAccount {
            get {
                string value = ResourceManager.GetString("MSG_EmailAlreadyRegisteredForBcAccount", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EmailProvidedMayNoValidX {
            get {
                string value = ResourceManager.GetString("MSG_EmailProvidedMayNoValidX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnableBcExtensionSystemPreferencesOrClickMore {
            get {
                string value = ResourceManager.GetString("MSG_EnableBcExtensionSystemPreferencesOrClickMore", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncCanceledButNewFileNoDeleted {
            get {
                string value = ResourceManager.GetString("MSG_EncCanceledButNewFileNoDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncCanceledButNewFolderNoDeleted {
            get {
                string value = ResourceManager.GetString("MSG_EncCanceledButNewFolderNoDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncFilesModifiedCloseOpenFiles {
            get {
                string value = ResourceManager.GetString("MSG_EncFilesModifiedCloseOpenFiles", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncFileWillBeModifiedEnsureNotOpen {
            get {
                string value = ResourceManager.GetString("MSG_EncFileWillBeModifiedEnsureNotOpen", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncrpytionNotCompletedSuccessfully {
            get {
                string value = ResourceManager.GetString("MSG_EncrpytionNotCompletedSuccessfully", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncryptedBCFilesNotAllowedInBcDrive {
            get {
                string value = ResourceManager.GetString("MSG_EncryptedBCFilesNotAllowedInBcDrive", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EncryptionAbortedOrFailedNewFolderNotDeleted {
            get {
                string value = ResourceManager.GetString("MSG_EncryptionAbortedOrFailedNewFolderNotDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterAccessKey {
            get {
                string value = ResourceManager.GetString("MSG_EnterAccessKey", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterAPassword {
            get {
                string value = ResourceManager.GetString("MSG_EnterAPassword", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterComputerAdministratorCredentialsBcFinishInstalling {
            get {
                string value = ResourceManager.GetString("MSG_EnterComputerAdministratorCredentialsBcFinishInstalling", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterCredentialsForProxyX {
            get {
                string value = ResourceManager.GetString("MSG_EnterCredentialsForProxyX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterKeyFileName {
            get {
                string value = ResourceManager.GetString("MSG_EnterKeyFileName", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterKeyWithXBit {
            get {
                string value = ResourceManager.GetString("MSG_EnterKeyWithXBit", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterNewPasswordTwice {
            get {
                string value = ResourceManager.GetString("MSG_EnterNewPasswordTwice", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterSecretKey {
            get {
                string value = ResourceManager.GetString("MSG_EnterSecretKey", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterYourFirstName {
            get {
                string value = ResourceManager.GetString("MSG_EnterYourFirstName", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterYourLastName {
            get {
                string value = ResourceManager.GetString("MSG_EnterYourLastName", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterYourPassword {
            get {
                string value = ResourceManager.GetString("MSG_EnterYourPassword", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_EnterYourUsername {
            get {
                string value = ResourceManager.GetString("MSG_EnterYourUsername", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorAccessingKeyServer {
            get {
                string value = ResourceManager.GetString("MSG_ErrorAccessingKeyServer", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorCouldNotCompleteAuth {
            get {
                string value = ResourceManager.GetString("MSG_ErrorCouldNotCompleteAuth", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorCouldNotSaveFile {
            get {
                string value = ResourceManager.GetString("MSG_ErrorCouldNotSaveFile", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorCreatingLocalKeyFile {
            get {
                string value = ResourceManager.GetString("MSG_ErrorCreatingLocalKeyFile", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorDetectingPath {
            get {
                string value = ResourceManager.GetString("MSG_ErrorDetectingPath", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorDuringDecryption {
            get {
                string value = ResourceManager.GetString("MSG_ErrorDuringDecryption", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorDuringEncryption {
            get {
                string value = ResourceManager.GetString("MSG_ErrorDuringEncryption", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorLoadingConfigurationFile_COLON {
            get {
                string value = ResourceManager.GetString("MSG_ErrorLoadingConfigurationFile_COLON", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorLoadingCustomRandomFile {
            get {
                string value = ResourceManager.GetString("MSG_ErrorLoadingCustomRandomFile", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorLoadingLocalKeyFile {
            get {
                string value = ResourceManager.GetString("MSG_ErrorLoadingLocalKeyFile", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorLoadingPath {
            get {
                string value = ResourceManager.GetString("MSG_ErrorLoadingPath", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorLoadingSettings {
            get {
                string value = ResourceManager.GetString("MSG_ErrorLoadingSettings", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorOccuredDuring {
            get {
                string value = ResourceManager.GetString("MSG_ErrorOccuredDuring", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorOccuredPleaseTryAgain {
            get {
                string value = ResourceManager.GetString("MSG_ErrorOccuredPleaseTryAgain", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorOpenBrowser {
            get {
                string value = ResourceManager.GetString("MSG_ErrorOpenBrowser", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorStoringDeletingPassword {
            get {
                string value = ResourceManager.GetString("MSG_ErrorStoringDeletingPassword", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorWritingConfigurationFileTryAgainContactSupport {
            get {
                string value = ResourceManager.GetString("MSG_ErrorWritingConfigurationFileTryAgainContactSupport", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ErrorX {
            get {
                string value = ResourceManager.GetString("MSG_ErrorX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ExcelNoSaveFileBecausePathTooLong {
            get {
                string value = ResourceManager.GetString("MSG_ExcelNoSaveFileBecausePathTooLong", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ExistingFilesHaveNotBeenModified {
            get {
                string value = ResourceManager.GetString("MSG_ExistingFilesHaveNotBeenModified", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_ExternalWriteAccessDenial {
            get {
                string value = ResourceManager.GetString("MSG_ExternalWriteAccessDenial", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedAuthenticateProviderAnotherApplication {
            get {
                string value = ResourceManager.GetString("MSG_FailedAuthenticateProviderAnotherApplication", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedChangePasswordYourNew {
            get {
                string value = ResourceManager.GetString("MSG_FailedChangePasswordYourNew", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedEstablishConnectionProvidedServerAddressDueX {
            get {
                string value = ResourceManager.GetString("MSG_FailedEstablishConnectionProvidedServerAddressDueX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToChangePermissions {
            get {
                string value = ResourceManager.GetString("MSG_FailedToChangePermissions", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToCopyXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToCopyXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToCreateFolderXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToCreateFolderXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToDecryptTooLongFileName {
            get {
                string value = ResourceManager.GetString("MSG_FailedToDecryptTooLongFileName", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToDecryptXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToDecryptXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToDeleteXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToDeleteXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToDownloadXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToDownloadXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToEncryptXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToEncryptXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToInviteX {
            get {
                string value = ResourceManager.GetString("MSG_FailedToInviteX", resourceCulture);
                return value;
            }
        }
        #endif
        
        public static string MSG_FailedToMountDrive {
            get {
                string value = ResourceManager.GetString("MSG_FailedToMountDrive", resourceCulture);
                return value;
            }
        }
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.FromMsgCouldNotGetImageDataFromAsset.Designer.cs)
        public static string MSG_FailedToMoveXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToMoveXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToRegisterDeviceSlot_OSX {
            get {
                string value = ResourceManager.GetString("MSG_FailedToRegisterDeviceSlot_OSX", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToRemoveGroup {
            get {
                string value = ResourceManager.GetString("MSG_FailedToRemoveGroup", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToRemoveUser {
            get {
                string value = ResourceManager.GetString("MSG_FailedToRemoveUser", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToRenameXToXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToRenameXToXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FailedToUploadXRetry {
            get {
                string value = ResourceManager.GetString("MSG_FailedToUploadXRetry", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileAlreadyExists {
            get {
                string value = ResourceManager.GetString("MSG_FileAlreadyExists", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileCouldNotBeCreated {
            get {
                string value = ResourceManager.GetString("MSG_FileCouldNotBeCreated", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileCouldNotBeDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FileCouldNotBeDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FiledToRenameGroup {
            get {
                string value = ResourceManager.GetString("MSG_FiledToRenameGroup", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileInUse {
            get {
                string value = ResourceManager.GetString("MSG_FileInUse", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileIsNotLocatedInTheRenteviaDisk {
            get {
                string value = ResourceManager.GetString("MSG_FileIsNotLocatedInTheRenteviaDisk", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilenameEncNotSupportedDisabledByCompany {
            get {
                string value = ResourceManager.GetString("MSG_FilenameEncNotSupportedDisabledByCompany", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilenameEncNotSupportedFreeVisitWebsiteUpgrade {
            get {
                string value = ResourceManager.GetString("MSG_FilenameEncNotSupportedFreeVisitWebsiteUpgrade", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilenameExists {
            get {
                string value = ResourceManager.GetString("MSG_FilenameExists", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilenamesAlwaysBeingEncDueCompanyPolicy {
            get {
                string value = ResourceManager.GetString("MSG_FilenamesAlwaysBeingEncDueCompanyPolicy", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileNoReadyUpdate {
            get {
                string value = ResourceManager.GetString("MSG_FileNoReadyUpdate", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileNoSyncedProvider {
            get {
                string value = ResourceManager.GetString("MSG_FileNoSyncedProvider", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileOrFolderDoesNotExistCloudStorage {
            get {
                string value = ResourceManager.GetString("MSG_FileOrFolderDoesNotExistCloudStorage", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileOrFolderNotFoundAtTheSpecifiedPath {
            get {
                string value = ResourceManager.GetString("MSG_FileOrFolderNotFoundAtTheSpecifiedPath", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilesAlwaysBeingEncDueCompanyPolicy {
            get {
                string value = ResourceManager.GetString("MSG_FilesAlwaysBeingEncDueCompanyPolicy", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilesBchFileExtensionNoAllowedBcDrive {
            get {
                string value = ResourceManager.GetString("MSG_FilesBchFileExtensionNoAllowedBcDrive", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilesImportedSuccessImportAnotherFolder {
            get {
                string value = ResourceManager.GetString("MSG_FilesImportedSuccessImportAnotherFolder", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileSizeExceedsMaximumUploadSize {
            get {
                string value = ResourceManager.GetString("MSG_FileSizeExceedsMaximumUploadSize", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilesSuccessDecryptSourceFolderXNotDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FilesSuccessDecryptSourceFolderXNotDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilesSuccessEncryptSourceFolderXNotDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FilesSuccessEncryptSourceFolderXNotDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FilesSuccessfullyDownloadedAvailableOffline {
            get {
                string value = ResourceManager.GetString("MSG_FilesSuccessfullyDownloadedAvailableOffline", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileSuccessfullyDecButExistingFileNoDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FileSuccessfullyDecButExistingFileNoDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileSuccessfullyEncButExistingFileNoDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FileSuccessfullyEncButExistingFileNoDeleted", resourceCulture);
                return value;
            }
        }
        #endif
        
        public static string MSG_FilesWithXExtensionNotAllowedInBCDriveClickToOpenOriginalLocation {
            get {
                string value = ResourceManager.GetString("MSG_FilesWithXExtensionNotAllowedInBCDriveClickToOpenOriginalLocation", resourceCulture);
                return value;
            }
        }
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.FromMsgCouldNotGetImageDataFromAsset.Designer.cs)
        public static string MSG_FilesXExistOnlyAsLinkCannotSaveEncryptInBc {
            get {
                string value = ResourceManager.GetString("MSG_FilesXExistOnlyAsLinkCannotSaveEncryptInBc", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileToCopyNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FileToCopyNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileToDeleteNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FileToDeleteNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileToDownloadNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FileToDownloadNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileToMoveNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FileToMoveNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileTooLarge {
            get {
                string value = ResourceManager.GetString("MSG_FileTooLarge", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileToRenameNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FileToRenameNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileToUploadAlreadyExists {
            get {
                string value = ResourceManager.GetString("MSG_FileToUploadAlreadyExists", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileWillBeEncrypedAutomatically {
            get {
                string value = ResourceManager.GetString("MSG_FileWillBeEncrypedAutomatically", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileXAlreadyExistsPleaseChangeFileName {
            get {
                string value = ResourceManager.GetString("MSG_FileXAlreadyExistsPleaseChangeFileName", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileXCannotBeOpenedOutsideLocation {
            get {
                string value = ResourceManager.GetString("MSG_FileXCannotBeOpenedOutsideLocation", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FileXNoEncBecauseParentFolderNoEnc {
            get {
                string value = ResourceManager.GetString("MSG_FileXNoEncBecauseParentFolderNoEnc", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FingerprintPermissionDenied {
            get {
                string value = ResourceManager.GetString("MSG_FingerprintPermissionDenied", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FirstnameEmpty {
            get {
                string value = ResourceManager.GetString("MSG_FirstnameEmpty", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderCouldNotBeCreated {
            get {
                string value = ResourceManager.GetString("MSG_FolderCouldNotBeCreated", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderCouldNotBeDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FolderCouldNotBeDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FolderNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderSuccessfullyDecButExistingFolderNoDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FolderSuccessfullyDecButExistingFolderNoDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderSuccessfullyEncButExistingFolderNoDeleted {
            get {
                string value = ResourceManager.GetString("MSG_FolderSuccessfullyEncButExistingFolderNoDeleted", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderToCopyNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FolderToCopyNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderToCreateAlreadyExists {
            get {
                string value = ResourceManager.GetString("MSG_FolderToCreateAlreadyExists", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderToDeleteNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FolderToDeleteNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderToMoveNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FolderToMoveNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderToRenameNotFound {
            get {
                string value = ResourceManager.GetString("MSG_FolderToRenameNotFound", resourceCulture);
                return value;
            }
        }
        
        public static string MSG_FolderUnableToAddAsLocation {
            get {
                string value = ResourceManager.GetString("MSG_FolderUnableToAddAsLocation", resourceCulture);
                return value;
            }
        }
        #endif
    }
}
