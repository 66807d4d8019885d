namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.Designer.cs)
        public static string DESC_CopiedToClipboard {
            get {
                return ResourceManager.GetString("DESC_CopiedToClipboard", resourceCulture);
            }
        }
        
        public static string DESC_CopyBetweenStoragesNotSupported {
            get {
                return ResourceManager.GetString("DESC_CopyBetweenStoragesNotSupported", resourceCulture);
            }
        }
        
        public static string DESC_CouldNotDecryptTheFilename {
            get {
                return ResourceManager.GetString("DESC_CouldNotDecryptTheFilename", resourceCulture);
            }
        }
        
        public static string DESC_CouldNotDetermineEncryptedCounterpart {
            get {
                return ResourceManager.GetString("DESC_CouldNotDetermineEncryptedCounterpart", resourceCulture);
            }
        }
        
        public static string DESC_CouldNotEncryptTheFilename {
            get {
                return ResourceManager.GetString("DESC_CouldNotEncryptTheFilename", resourceCulture);
            }
        }
        
        public static string DESC_CouldNotResizeFileCache {
            get {
                return ResourceManager.GetString("DESC_CouldNotResizeFileCache", resourceCulture);
            }
        }
        
        public static string DESC_CurrentLicenseX {
            get {
                return ResourceManager.GetString("DESC_CurrentLicenseX", resourceCulture);
            }
        }
        
        public static string DESC_CurrentSizeX {
            get {
                return ResourceManager.GetString("DESC_CurrentSizeX", resourceCulture);
            }
        }
        
        public static string DESC_CurrentTargetDirX {
            get {
                return ResourceManager.GetString("DESC_CurrentTargetDirX", resourceCulture);
            }
        }
        
        public static string DESC_CustomRootFolder_COLON {
            get {
                return ResourceManager.GetString("DESC_CustomRootFolder_COLON", resourceCulture);
            }
        }
        
        public static string DESC_CustomSSLCertificate_COLON {
            get {
                return ResourceManager.GetString("DESC_CustomSSLCertificate_COLON", resourceCulture);
            }
        }
        
        public static string DESC_DateModifiedX {
            get {
                return ResourceManager.GetString("DESC_DateModifiedX", resourceCulture);
            }
        }
        
        public static string DESC_DeletingGroupXFailed {
            get {
                return ResourceManager.GetString("DESC_DeletingGroupXFailed", resourceCulture);
            }
        }
        
        public static string DESC_DestinationDirectoryReadonly {
            get {
                return ResourceManager.GetString("DESC_DestinationDirectoryReadonly", resourceCulture);
            }
        }
        
        public static string DESC_DeviceNotEnoughResourcesToPreviewX {
            get {
                return ResourceManager.GetString("DESC_DeviceNotEnoughResourcesToPreviewX", resourceCulture);
            }
        }
        
        public static string DESC_DeviceStorageNotAvailable {
            get {
                return ResourceManager.GetString("DESC_DeviceStorageNotAvailable", resourceCulture);
            }
        }
        
        public static string DESC_DirectoryIsAlreadyEncrypted {
            get {
                return ResourceManager.GetString("DESC_DirectoryIsAlreadyEncrypted", resourceCulture);
            }
        }
        
        public static string DESC_DirectoryIsNotEncrypted {
            get {
                return ResourceManager.GetString("DESC_DirectoryIsNotEncrypted", resourceCulture);
            }
        }
        
        public static string DESC_DirectoryXAlreadyExists {
            get {
                return ResourceManager.GetString("DESC_DirectoryXAlreadyExists", resourceCulture);
            }
        }
        
        public static string DESC_DirectoryXAlreadyExistsalready {
            get {
                return ResourceManager.GetString("DESC_DirectoryXAlreadyExistsalready", resourceCulture);
            }
        }
        
        public static string DESC_DisablingSpotlightFailed {
            get {
                return ResourceManager.GetString("DESC_DisablingSpotlightFailed", resourceCulture);
            }
        }
        
        public static string DESC_DiscardPhotos {
            get {
                return ResourceManager.GetString("DESC_DiscardPhotos", resourceCulture);
            }
        }
        
        public static string DESC_DoesNotSupportMacOS1015 {
            get {
                return ResourceManager.GetString("DESC_DoesNotSupportMacOS1015", resourceCulture);
            }
        }
        
        public static string DESC_DoesNotSupportMacOS1016 {
            get {
                return ResourceManager.GetString("DESC_DoesNotSupportMacOS1016", resourceCulture);
            }
        }
        
        public static string DESC_DoNotSendSensitiveData {
            get {
                return ResourceManager.GetString("DESC_DoNotSendSensitiveData", resourceCulture);
            }
        }
        
        public static string DESC_DoNotShowTutorialAgain {
            get {
                return ResourceManager.GetString("DESC_DoNotShowTutorialAgain", resourceCulture);
            }
        }
        #endif
        
        public static string DESC_DownloadedXFile {
            get {
                return ResourceManager.GetString("DESC_DownloadedXFile", resourceCulture);
            }
        }
        
        public static string DESC_DownloadedXFiles {
            get {
                return ResourceManager.GetString("DESC_DownloadedXFiles", resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.Designer.cs)
        public static string DESC_DoYouHaveMoreQuestions {
            get {
                return ResourceManager.GetString("DESC_DoYouHaveMoreQuestions", resourceCulture);
            }
        }
        
        public static string DESC_DoYouStillWantToUseLocalAccount {
            get {
                return ResourceManager.GetString("DESC_DoYouStillWantToUseLocalAccount", resourceCulture);
            }
        }
        
        public static string DESC_DoYouWantToLinkAnotherXAccountTryAgain {
            get {
                return ResourceManager.GetString("DESC_DoYouWantToLinkAnotherXAccountTryAgain", resourceCulture);
            }
        }
        
        public static string DESC_DoYouWantToLinkXToBC {
            get {
                return ResourceManager.GetString("DESC_DoYouWantToLinkXToBC", resourceCulture);
            }
        }
        
        public static string DESC_DriveLetter {
            get {
                return ResourceManager.GetString("DESC_DriveLetter", resourceCulture);
            }
        }
        
        public static string DESC_DriveRootIsReadOnly {
            get {
                return ResourceManager.GetString("DESC_DriveRootIsReadOnly", resourceCulture);
            }
        }
        
        public static string DESC_Email_COLON {
            get {
                return ResourceManager.GetString("DESC_Email_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnableFaceIdToUnlockRentevia {
            get {
                return ResourceManager.GetString("DESC_EnableFaceIdToUnlockRentevia", resourceCulture);
            }
        }
        
        public static string DESC_EnableLogging {
            get {
                return ResourceManager.GetString("DESC_EnableLogging", resourceCulture);
            }
        }
        
        public static string DESC_EnablesAutomaticUploadingOfCameraData {
            get {
                return ResourceManager.GetString("DESC_EnablesAutomaticUploadingOfCameraData", resourceCulture);
            }
        }
        
        public static string DESC_EnablingSpotlightFailed {
            get {
                return ResourceManager.GetString("DESC_EnablingSpotlightFailed", resourceCulture);
            }
        }
        
        public static string DESC_EncAlgXNotSupportedAvailableAlgsX {
            get {
                return ResourceManager.GetString("DESC_EncAlgXNotSupportedAvailableAlgsX", resourceCulture);
            }
        }
        
        public static string DESC_EncryptionSoftwareOptimizedForCloudStorage {
            get {
                return ResourceManager.GetString("DESC_EncryptionSoftwareOptimizedForCloudStorage", resourceCulture);
            }
        }
        
        public static string DESC_EngineeredInAuxBavariaGer {
            get {
                return ResourceManager.GetString("DESC_EngineeredInAuxBavariaGer", resourceCulture);
            }
        }
        
        public static string DESC_EnterCertificate {
            get {
                return ResourceManager.GetString("DESC_EnterCertificate", resourceCulture);
            }
        }
        
        public static string DESC_EnterClassicFolderPassword {
            get {
                return ResourceManager.GetString("DESC_EnterClassicFolderPassword", resourceCulture);
            }
        }
        
        public static string DESC_EnterDomain {
            get {
                return ResourceManager.GetString("DESC_EnterDomain", resourceCulture);
            }
        }
        
        public static string DESC_EnterEmailPassword {
            get {
                return ResourceManager.GetString("DESC_EnterEmailPassword", resourceCulture);
            }
        }
        
        public static string DESC_EnterFavoredPath {
            get {
                return ResourceManager.GetString("DESC_EnterFavoredPath", resourceCulture);
            }
        }
        
        public static string DESC_EnterName_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterName_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterNameOfNewFile {
            get {
                return ResourceManager.GetString("DESC_EnterNameOfNewFile", resourceCulture);
            }
        }
        
        public static string DESC_EnterNameOfNewFolder {
            get {
                return ResourceManager.GetString("DESC_EnterNameOfNewFolder", resourceCulture);
            }
        }
        
        public static string DESC_EnterNameOfNewGroup_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterNameOfNewGroup_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterNameOfNewTextFile {
            get {
                return ResourceManager.GetString("DESC_EnterNameOfNewTextFile", resourceCulture);
            }
        }
        
        public static string DESC_EnterNewCacheSize_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterNewCacheSize_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterNewGroupName_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterNewGroupName_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterNewLabelForBcDrive_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterNewLabelForBcDrive_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterNewName_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterNewName_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterNewNameOfFile {
            get {
                return ResourceManager.GetString("DESC_EnterNewNameOfFile", resourceCulture);
            }
        }
        
        public static string DESC_EnterNewNameOfFolder {
            get {
                return ResourceManager.GetString("DESC_EnterNewNameOfFolder", resourceCulture);
            }
        }
        
        public static string DESC_EnterPathToRootFolder_COLON {
            get {
                return ResourceManager.GetString("DESC_EnterPathToRootFolder_COLON", resourceCulture);
            }
        }
        
        public static string DESC_EnterPin {
            get {
                return ResourceManager.GetString("DESC_EnterPin", resourceCulture);
            }
        }
        
        public static string DESC_EnterServerURL {
            get {
                return ResourceManager.GetString("DESC_EnterServerURL", resourceCulture);
            }
        }
        
        public static string DESC_EnterUsernamePassword {
            get {
                return ResourceManager.GetString("DESC_EnterUsernamePassword", resourceCulture);
            }
        }
        
        public static string DESC_EnterUsernamePasswordServeraddress {
            get {
                return ResourceManager.GetString("DESC_EnterUsernamePasswordServeraddress", resourceCulture);
            }
        }
        
        public static string DESC_EnterUsernamePasswordServeraddressCertificate {
            get {
                return ResourceManager.GetString("DESC_EnterUsernamePasswordServeraddressCertificate", resourceCulture);
            }
        }
        
        public static string DESC_EnterYourMasterKeyPassword {
            get {
                return ResourceManager.GetString("DESC_EnterYourMasterKeyPassword", resourceCulture);
            }
        }
        
        public static string DESC_ErrorAccessingTheCloudProvider {
            get {
                return ResourceManager.GetString("DESC_ErrorAccessingTheCloudProvider", resourceCulture);
            }
        }
        #endif
        
        public static string DESC_ErrorOccurredDuringAutomaticCamera {
            get {
                return ResourceManager.GetString("DESC_ErrorOccurredDuringAutomaticCamera", resourceCulture);
            }
        }
        
        public static string DESC_ErrorOccurredSynchronizingFiles {
            get {
                return ResourceManager.GetString("DESC_ErrorOccurredSynchronizingFiles", resourceCulture);
            }
        }
        
        public static string DESC_ErrorOccurredUploading {
            get {
                return ResourceManager.GetString("DESC_ErrorOccurredUploading", resourceCulture);
            }
        }
        
        public static string DESC_ExportKeys {
            get {
                return ResourceManager.GetString("DESC_ExportKeys", resourceCulture);
            }
        }
        
        public static string DESC_FailedToAddTagsToX {
            get {
                return ResourceManager.GetString("DESC_FailedToAddTagsToX", resourceCulture);
            }
        }
        
        public static string DESC_FailedToCopyX {
            get {
                return ResourceManager.GetString("DESC_FailedToCopyX", resourceCulture);
            }
        }
        
        public static string DESC_FailedToCreateFolderX {
            get {
                return ResourceManager.GetString("DESC_FailedToCreateFolderX", resourceCulture);
            }
        }
        
        public static string DESC_FailedToDeleteX {
            get {
                return ResourceManager.GetString("DESC_FailedToDeleteX", resourceCulture);
            }
        }
        
        public static string DESC_FailedToFinishInstallation {
            get {
                return ResourceManager.GetString("DESC_FailedToFinishInstallation", resourceCulture);
            }
        }
        
        public static string DESC_FailedToGetThePublicLink {
            get {
                return ResourceManager.GetString("DESC_FailedToGetThePublicLink", resourceCulture);
            }
        }
        
        public static string DESC_FailedToMoveX {
            get {
                return ResourceManager.GetString("DESC_FailedToMoveX", resourceCulture);
            }
        }
        
        public static string DESC_FailedToRenameX {
            get {
                return ResourceManager.GetString("DESC_FailedToRenameX", resourceCulture);
            }
        }
        
        public static string DESC_FailedToShareThisObject {
            get {
                return ResourceManager.GetString("DESC_FailedToShareThisObject", resourceCulture);
            }
        }
        
        public static string DESC_FailedToUploadX {
            get {
                return ResourceManager.GetString("DESC_FailedToUploadX", resourceCulture);
            }
        }
        
        public static string DESC_FileCannotBeRead {
            get {
                return ResourceManager.GetString("DESC_FileCannotBeRead", resourceCulture);
            }
        }
        
        public static string DESC_FileCannotDecryptedDueBadPadding {
            get {
                return ResourceManager.GetString("DESC_FileCannotDecryptedDueBadPadding", resourceCulture);
            }
        }
        
        public static string DESC_FileIsAlreadyEncrypted {
            get {
                return ResourceManager.GetString("DESC_FileIsAlreadyEncrypted", resourceCulture);
            }
        }
        
        public static string DESC_FileIsNotEncrypted {
            get {
                return ResourceManager.GetString("DESC_FileIsNotEncrypted", resourceCulture);
            }
        }
        
        public static string DESC_FileNotFound {
            get {
                return ResourceManager.GetString("DESC_FileNotFound", resourceCulture);
            }
        }
        
        public static string DESC_FilesWithExtensionXGreaterThanXCannotPreviewed {
            get {
                return ResourceManager.GetString("DESC_FilesWithExtensionXGreaterThanXCannotPreviewed", resourceCulture);
            }
        }
        
        public static string DESC_FinishTour {
            get {
                return ResourceManager.GetString("DESC_FinishTour", resourceCulture);
            }
        }
        
        public static string DESC_FirstName_COLON {
            get {
                return ResourceManager.GetString("DESC_FirstName_COLON", resourceCulture);
            }
        }
        
        public static string DESC_FolderIsEmpty {
            get {
                return ResourceManager.GetString("DESC_FolderIsEmpty", resourceCulture);
            }
        }
        
        public static string DESC_FoldernameAlreadyExists {
            get {
                return ResourceManager.GetString("DESC_FoldernameAlreadyExists", resourceCulture);
            }
        }
        
        public static string DESC_FolderX {
            get {
                return ResourceManager.GetString("DESC_FolderX", resourceCulture);
            }
        }
        
        public static string DESC_GeneratedMasterKey_COLON {
            get {
                return ResourceManager.GetString("DESC_GeneratedMasterKey_COLON", resourceCulture);
            }
        }
        
        public static string DESC_GenerateMasterKey {
            get {
                return ResourceManager.GetString("DESC_GenerateMasterKey", resourceCulture);
            }
        }
        
        public static string DESC_GoogleDriveAbusiveFile {
            get {
                return ResourceManager.GetString("DESC_GoogleDriveAbusiveFile", resourceCulture);
            }
        }
        
        public static string DESC_GrantAccessToFollowingGroup {
            get {
                return ResourceManager.GetString("DESC_GrantAccessToFollowingGroup", resourceCulture);
            }
        }
        
        public static string DESC_GrantAccessToFollowingUser_COLON {
            get {
                return ResourceManager.GetString("DESC_GrantAccessToFollowingUser_COLON", resourceCulture);
            }
        }
        
        public static string DESC_GrantAccessToOtherBcUsers {
            get {
                return ResourceManager.GetString("DESC_GrantAccessToOtherBcUsers", resourceCulture);
            }
        }
        
        public static string DESC_GrantGroupOwnership {
            get {
                return ResourceManager.GetString("DESC_GrantGroupOwnership", resourceCulture);
            }
        }
        
        public static string DESC_GroupManagementMoved {
            get {
                return ResourceManager.GetString("DESC_GroupManagementMoved", resourceCulture);
            }
        }
        
        public static string DESC_HavingTroubleAppProtection {
            get {
                return ResourceManager.GetString("DESC_HavingTroubleAppProtection", resourceCulture);
            }
        }
        
        public static string DESC_HideFilesAndFoldersStartingWithDot {
            get {
                return ResourceManager.GetString("DESC_HideFilesAndFoldersStartingWithDot", resourceCulture);
            }
        }
        
        public static string DESC_HideOneDriveOnlineFileWarning {
            get {
                return ResourceManager.GetString("DESC_HideOneDriveOnlineFileWarning", resourceCulture);
            }
        }
        
        public static string DESC_HttpConnectionsNotAvailable {
            get {
                return ResourceManager.GetString("DESC_HttpConnectionsNotAvailable", resourceCulture);
            }
        }
        
        public static string DESC_IfYouWantTransferFilesWithWhisplyBCNeedsAccessToX {
            get {
                return ResourceManager.GetString("DESC_IfYouWantTransferFilesWithWhisplyBCNeedsAccessToX", resourceCulture);
            }
        }
        
        public static string DESC_ImportYourBccFolders {
            get {
                return ResourceManager.GetString("DESC_ImportYourBccFolders", resourceCulture);
            }
        }
        
        public static string DESC_InformationNotTransmittedAndNeverLeavesDevice {
            get {
                return ResourceManager.GetString("DESC_InformationNotTransmittedAndNeverLeavesDevice", resourceCulture);
            }
        }
        
        public static string DESC_InsufficientPermissionsStorage {
            get {
                return ResourceManager.GetString("DESC_InsufficientPermissionsStorage", resourceCulture);
            }
        }
        
        public static string DESC_InvalidHash {
            get {
                return ResourceManager.GetString("DESC_InvalidHash", resourceCulture);
            }
        }
        
        public static string DESC_InvalidHeaderLength {
            get {
                return ResourceManager.GetString("DESC_InvalidHeaderLength", resourceCulture);
            }
        }
        
        public static string DESC_InvalidParameterPassedToSelector {
            get {
                return ResourceManager.GetString("DESC_InvalidParameterPassedToSelector", resourceCulture);
            }
        }
        
        public static string DESC_InvalidRefreshToken {
            get {
                return ResourceManager.GetString("DESC_InvalidRefreshToken", resourceCulture);
            }
        }
        
        public static string DESC_InvitationSentToX {
            get {
                return ResourceManager.GetString("DESC_InvitationSentToX", resourceCulture);
            }
        }
        
        public static string DESC_Issuer_COLON {
            get {
                return ResourceManager.GetString("DESC_Issuer_COLON", resourceCulture);
            }
        }
        
        public static string DESC_ItemDoesNotExistAnymore {
            get {
                return ResourceManager.GetString("DESC_ItemDoesNotExistAnymore", resourceCulture);
            }
        }
        
        public static string DESC_ItemsWithAnOutdatedFileFormat_COLON {
            get {
                return ResourceManager.GetString("DESC_ItemsWithAnOutdatedFileFormat_COLON", resourceCulture);
            }
        }
        
        public static string DESC_ItemsXWillModified {
            get {
                return ResourceManager.GetString("DESC_ItemsXWillModified", resourceCulture);
            }
        }
        
        public static string DESC_IWantReceiveNewsletter {
            get {
                return ResourceManager.GetString("DESC_IWantReceiveNewsletter", resourceCulture);
            }
        }
        
        public static string DESC_IWantToStickWithFreePlan {
            get {
                return ResourceManager.GetString("DESC_IWantToStickWithFreePlan", resourceCulture);
            }
        }
        
        public static string DESC_KeyFileName_COLON {
            get {
                return ResourceManager.GetString("DESC_KeyFileName_COLON", resourceCulture);
            }
        }
        
        public static string DESC_KeyFilePasswordNotValid {
            get {
                return ResourceManager.GetString("DESC_KeyFilePasswordNotValid", resourceCulture);
            }
        }
        
        public static string DESC_KeysSecuredWithYourPassword {
            get {
                return ResourceManager.GetString("DESC_KeysSecuredWithYourPassword", resourceCulture);
            }
        }
        
        public static string DESC_LabelOfBcDrive_COLON {
            get {
                return ResourceManager.GetString("DESC_LabelOfBcDrive_COLON", resourceCulture);
            }
        }
        
        public static string DESC_LastAccessed {
            get {
                return ResourceManager.GetString("DESC_LastAccessed", resourceCulture);
            }
        }
        
        public static string DESC_LastAccessed_COLON {
            get {
                return ResourceManager.GetString("DESC_LastAccessed_COLON", resourceCulture);
            }
        }
        
        public static string DESC_LastModified {
            get {
                return ResourceManager.GetString("DESC_LastModified", resourceCulture);
            }
        }
        
        public static string DESC_LastModified_COLON {
            get {
                return ResourceManager.GetString("DESC_LastModified_COLON", resourceCulture);
            }
        }
        
        public static string DESC_LastName_COLON {
            get {
                return ResourceManager.GetString("DESC_LastName_COLON", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreAccountSettings {
            get {
                return ResourceManager.GetString("DESC_LearnMoreAccountSettings", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreAdvSettings {
            get {
                return ResourceManager.GetString("DESC_LearnMoreAdvSettings", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreApplicationProtection {
            get {
                return ResourceManager.GetString("DESC_LearnMoreApplicationProtection", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreBcZeroKnowledgeProvider {
            get {
                return ResourceManager.GetString("DESC_LearnMoreBcZeroKnowledgeProvider", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreFilenameEncryption {
            get {
                return ResourceManager.GetString("DESC_LearnMoreFilenameEncryption", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreGroups {
            get {
                return ResourceManager.GetString("DESC_LearnMoreGroups", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreLocal {
            get {
                return ResourceManager.GetString("DESC_LearnMoreLocal", resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreLocations {
            get {
                return ResourceManager.GetString("DESC_LearnMoreLocations", resourceCulture);
            }
        }
    }
}
