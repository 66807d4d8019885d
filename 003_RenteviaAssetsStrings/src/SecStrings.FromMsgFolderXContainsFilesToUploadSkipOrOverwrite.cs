using System.Resources;
namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.FromMsgCouldNotGetImageDataFromAsset.Designer.cs)
        public static string MSG_FolderXContainsFilesToUploadSkipOrOverwrite {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFileXChangeFolderName {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFileXChooseOtherFolderToCopy {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFileXChooseOtherFolderToMove {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFileXChooseOtherName {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFileXOverwrite {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFileXOverwriteOrChangeTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFolderXChangeFolderName {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFolderXChooseOtherFolderToCopy {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFolderXChooseOtherFolderToMove {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFolderXChooseOthername {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFolderXOverwrite {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsFolderXOverwriteOrChangeTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsItemsChooseOtherFolderToCopy {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsItemsChooseOtherFolderToMove {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXContainsItemsOverwriteOrChangeTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FolderXNotEncryptedEncryptBeforeUpload {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FollowingUsersOrGroupsHaveAccessToX {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_Forbidden {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FoundXItemsHidingOtherItemsContinueToRenameAccordingToSceme {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_FreeMonthsBcPersonalOrBusinessFriendsWhoSignup {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GDocFilesCannotBeStoredAsOnlyWeblink {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GoIcloudDriveDownloadFolderAllFilesAvailable {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupHasAlreadyAccessToFile {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupHasAlreadyPermission {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupNotFound {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupsNotSupportedDisabledByCompany {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupsNotSupportedFree {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_GroupsNotSupportedPersonal {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_HelpUsMakeBcBetterByAutomaticallySendingDiagnostic {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_HPMRequiresAllFilesLatestBCFormat {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IAgreeTermsOfUse {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IAlreadyHaveExistingKeyFile {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IcloudIsNotActivatedForThisDevice {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IfBrowserDidntShowUpClickhere {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IfContinueUseBc1DownloadInstallBcc {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IfDontRelyBcKeyGenEnterOwnKeysHere {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        #endif
        
        public static string MSG_IfForgetPasswordLoseAccessToEncFiles {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IfLoseKeyFileLoseAccessToEncFilesMakeBackups {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IfNeedAssistanceContactCompanyAdministrator {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IfReinstallingBcDoesNotHelpContactSupport {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IllegalItemName {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IndexingTakeUpHoursDependingHowMuchDataSpotlight {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InputNumberGreaterThan1 {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InternalErrorGroupMembershipNotFound {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InternalErrorResourceNotFound {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InternalErrorTryAccessResourceRequiresAuth {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InternalServerError {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InternetConnectionNoAvailableNoAccessedFolderBefore {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidCopyFileTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidCopyFolderTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidLicense {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidMoveFileTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidMoveFolderTarget {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidPEMStructureHeaderFooterIncorrect {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_InvalidToken {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IReadPrivacyPolicy {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_ItemCurrentlyBeingDownloadedTryAgainLater {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_ItemMoreRecentModificationDateAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_ItemNotFoundOnFilesystem {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_ItemSameNameAlreadyExistsInFolder {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_ItemXHidesItemWithSameNamePleaseRename {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IUnderstandAvailabiltyOfKeyFileOwnResponsibility {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_IUnderstandOwnResponsibilityRememberPassword {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_KeyFileAlreadyExistsChooseOtherLocationToCreate {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_KeyFileIsNotValid {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_KeyholderNotFound {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LastGroupOwnerLeavingNotAllowed {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LastnameEmpty {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LearnMoreAboutBcHere_COLON {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LeavingGroupXFailed_COLON {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LicenseNotVerified {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LimitationConnectionsByCloudProvider {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocalAccSuccessfullyCreated {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocalFolderNotFound {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationAtXIsMissing {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationCannotAddedDueCompanyPolicy {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationXAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationXDoesNotExist {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationXIsNotAllowedByCompanyPolicy {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationXIsOnBcDrive {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationXParentFolderOfLocationX {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LocationXSubFolderOfLocationX {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LockingMasterKeyFailed {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LooksLikeRemovedAliasBcFavoritesSection {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_LooksLikeRemovedAliasBcXFolder {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MakeSureXClientRunningConnectedInternet {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MakeSureXSyncedBeforeContinueAvoidSyncProblems {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MakingXOwnerOfXFailed {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MaxAmountProvider {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MemberCouldNotBeAdded {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MemberLosesAccessToFilesFoldersSharedWithGroupX {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MountAsLocalDiskHasBeenDisabled {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MountAsLocalDiskIsRequiredBySpotlight {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MountAsLocalDiskIsRequiredByTrash {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MountingBcDiskFailedMac {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MountingBcDiskTimedOutMac {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MountingBcDriveTimedOutMaybeCausedBy3dPartySorftware {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MoveBcApplicationsFolderThenStartBcApp {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MoveFileAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MoveFolderAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MoveIntoSharedFolderNotSupported {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MovingDirIntoEncDirNotAllowed {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MovingPlainFileToEncFolderNotPossible {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MultipleLocationsNotSupportedDisabledByComany {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MultipleLocationsNotSupportedFreeUser {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MultipleProvidersNotSupportedFreeUser {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MustEnableFilesAppIntegrationBcBcWithin {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_MustQuitRunningBcAppBeforeStartBcAgainX {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NewBcVersionXFound {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NewerVersionXAvailableOnlineSaveFile {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NewGroupCouldNotBeCreated {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NewPasswordConfirmationPasswordDoNotMatch {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NoAccessToItemsSharedWithGroupXAnymore {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NoActivities {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
        
        public static string MSG_NoAppFoundToOpenFile {
            get {
                return ResourceManager.GetString(KeyDerivation.Decode(""), resourceCulture);
            }
        }
    }
}
