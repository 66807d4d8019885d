#pragma warning disable 1591

namespace Rentevia.Assets.Strings {
    
    
    public partial class SecStrings {
        
        public static string LAB_SelectFiletype {
            get {
                return ResourceManager.GetString("LAB_SelectFiletype", resourceCulture);
            }
        }
        
        public static string LAB_SelectItems {
            get {
                return ResourceManager.GetString("LAB_SelectItems", resourceCulture);
            }
        }
        
        public static string LAB_SelectiveFilenameEncryption {
            get {
                return ResourceManager.GetString("LAB_SelectiveFilenameEncryption", resourceCulture);
            }
        }
        
        public static string LAB_SelectKeyFile {
            get {
                return ResourceManager.GetString("LAB_SelectKeyFile", resourceCulture);
            }
        }
        
        public static string LAB_SelectTarget {
            get {
                return ResourceManager.GetString("LAB_SelectTarget", resourceCulture);
            }
        }
        
        public static string LAB_SelectTargetDir {
            get {
                return ResourceManager.GetString("LAB_SelectTargetDir", resourceCulture);
            }
        }
        
        public static string LAB_SelectYourPasswordManager {
            get {
                return ResourceManager.GetString("LAB_SelectYourPasswordManager", resourceCulture);
            }
        }
        
        public static string LAB_Send {
            get {
                return ResourceManager.GetString("LAB_Send", resourceCulture);
            }
        }
        
        public static string LAB_SendAnonymousUsageData {
            get {
                return ResourceManager.GetString("LAB_SendAnonymousUsageData", resourceCulture);
            }
        }
        
        public static string LAB_SendLogfiles {
            get {
                return ResourceManager.GetString("LAB_SendLogfiles", resourceCulture);
            }
        }
        
        public static string LAB_SendToX {
            get {
                return ResourceManager.GetString("LAB_SendToX", resourceCulture);
            }
        }
        
        public static string LAB_SendUsEmail {
            get {
                return ResourceManager.GetString("LAB_SendUsEmail", resourceCulture);
            }
        }
        
        public static string LAB_September {
            get {
                return ResourceManager.GetString("LAB_September", resourceCulture);
            }
        }
        
        public static string LAB_Serveraddress {
            get {
                return ResourceManager.GetString("LAB_Serveraddress", resourceCulture);
            }
        }
        
        public static string LAB_ServerIsInvalid {
            get {
                return ResourceManager.GetString("LAB_ServerIsInvalid", resourceCulture);
            }
        }
        
        public static string LAB_ServerUrl {
            get {
                return ResourceManager.GetString("LAB_ServerUrl", resourceCulture);
            }
        }
        
        public static string LAB_SetAsDefault {
            get {
                return ResourceManager.GetString("LAB_SetAsDefault", resourceCulture);
            }
        }
        
        public static string LAB_SetFileCacheSize {
            get {
                return ResourceManager.GetString("LAB_SetFileCacheSize", resourceCulture);
            }
        }
        
        public static string LAB_SetNumberOfUnlockAttempts {
            get {
                return ResourceManager.GetString("LAB_SetNumberOfUnlockAttempts", resourceCulture);
            }
        }
        
        public static string LAB_SetPassword {
            get {
                return ResourceManager.GetString("LAB_SetPassword", resourceCulture);
            }
        }
        
        public static string LAB_Settings {
            get {
                return ResourceManager.GetString("LAB_Settings", resourceCulture);
            }
        }
        
        public static string LAB_settings_user_store_pw {
            get {
                return ResourceManager.GetString("LAB_settings_user_store_pw", resourceCulture);
            }
        }
        
        public static string LAB_SetupAccount {
            get {
                return ResourceManager.GetString("LAB_SetupAccount", resourceCulture);
            }
        }
        
        public static string LAB_SetupPINUnlock {
            get {
                return ResourceManager.GetString("LAB_SetupPINUnlock", resourceCulture);
            }
        }
        
        public static string LAB_Share {
            get {
                return ResourceManager.GetString("LAB_Share", resourceCulture);
            }
        }
        
        public static string LAB_Share_THREEDOTS {
            get {
                return ResourceManager.GetString("LAB_Share_THREEDOTS", resourceCulture);
            }
        }
        
        public static string LAB_Share_with_other_users {
            get {
                return ResourceManager.GetString("LAB_Share_with_other_users", resourceCulture);
            }
        }
        
        public static string LAB_SharedWithMe {
            get {
                return ResourceManager.GetString("LAB_SharedWithMe", resourceCulture);
            }
        }
        
        public static string LAB_ShareFileTo_THREEDOTS {
            get {
                return ResourceManager.GetString("LAB_ShareFileTo_THREEDOTS", resourceCulture);
            }
        }
        
        public static string LAB_SharePoint {
            get {
                return ResourceManager.GetString("LAB_SharePoint", resourceCulture);
            }
        }
        
        public static string LAB_Sharepoint2013 {
            get {
                return ResourceManager.GetString("LAB_Sharepoint2013", resourceCulture);
            }
        }
        
        public static string LAB_Shortly {
            get {
                return ResourceManager.GetString("LAB_Shortly", resourceCulture);
            }
        }
        
        public static string LAB_ShowAdvancedSettings {
            get {
                return ResourceManager.GetString("LAB_ShowAdvancedSettings", resourceCulture);
            }
        }
        
        public static string LAB_ShowAudioFiles {
            get {
                return ResourceManager.GetString("LAB_ShowAudioFiles", resourceCulture);
            }
        }
        
        public static string LAB_ShowDetails {
            get {
                return ResourceManager.GetString("LAB_ShowDetails", resourceCulture);
            }
        }
        
        public static string LAB_ShowEncryptedFile {
            get {
                return ResourceManager.GetString("LAB_ShowEncryptedFile", resourceCulture);
            }
        }
        
        public static string LAB_ShowEncryptedFolder {
            get {
                return ResourceManager.GetString("LAB_ShowEncryptedFolder", resourceCulture);
            }
        }
        
        public static string LAB_ShowErrorDetails {
            get {
                return ResourceManager.GetString("LAB_ShowErrorDetails", resourceCulture);
            }
        }
        
        public static string LAB_ShowFewerSettings {
            get {
                return ResourceManager.GetString("LAB_ShowFewerSettings", resourceCulture);
            }
        }
        
        public static string LAB_ShowFileInX {
            get {
                return ResourceManager.GetString("LAB_ShowFileInX", resourceCulture);
            }
        }
        
        public static string LAB_ShowFolderInX {
            get {
                return ResourceManager.GetString("LAB_ShowFolderInX", resourceCulture);
            }
        }
        
        public static string LAB_ShowImageFiles {
            get {
                return ResourceManager.GetString("LAB_ShowImageFiles", resourceCulture);
            }
        }
        
        public static string LAB_ShowInBC {
            get {
                return ResourceManager.GetString("LAB_ShowInBC", resourceCulture);
            }
        }
        
        public static string LAB_ShowMoreSettings {
            get {
                return ResourceManager.GetString("LAB_ShowMoreSettings", resourceCulture);
            }
        }
        
        public static string LAB_ShowOriginalInX {
            get {
                return ResourceManager.GetString("LAB_ShowOriginalInX", resourceCulture);
            }
        }
        
        public static string LAB_ShowOriginalLocation {
            get {
                return ResourceManager.GetString("LAB_ShowOriginalLocation", resourceCulture);
            }
        }
        
        public static string LAB_ShowPassword {
            get {
                return ResourceManager.GetString("LAB_ShowPassword", resourceCulture);
            }
        }
        
        public static string LAB_ShowPdfFiles {
            get {
                return ResourceManager.GetString("LAB_ShowPdfFiles", resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFile {
            get {
                return ResourceManager.GetString("LAB_ShowPlaintextFile", resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFileInX {
            get {
                return ResourceManager.GetString("LAB_ShowPlaintextFileInX", resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFolder {
            get {
                return ResourceManager.GetString("LAB_ShowPlaintextFolder", resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFolderInX {
            get {
                return ResourceManager.GetString("LAB_ShowPlaintextFolderInX", resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextLocation {
            get {
                return ResourceManager.GetString("LAB_ShowPlaintextLocation", resourceCulture);
            }
        }
        
        public static string LAB_ShowTextFiles {
            get {
                return ResourceManager.GetString("LAB_ShowTextFiles", resourceCulture);
            }
        }
        
        public static string LAB_ShowVideoFiles {
            get {
                return ResourceManager.GetString("LAB_ShowVideoFiles", resourceCulture);
            }
        }
        
        public static string LAB_ShowX {
            get {
                return ResourceManager.GetString("LAB_ShowX", resourceCulture);
            }
        }
        
        public static string LAB_SignIn {
            get {
                return ResourceManager.GetString("LAB_SignIn", resourceCulture);
            }
        }
        
        public static string LAB_SignInOptions {
            get {
                return ResourceManager.GetString("LAB_SignInOptions", resourceCulture);
            }
        }
        
        public static string LAB_SignInToRenteviaRequired {
            get {
                return ResourceManager.GetString("LAB_SignInToRenteviaRequired", resourceCulture);
            }
        }
        
        public static string LAB_SignOut {
            get {
                return ResourceManager.GetString("LAB_SignOut", resourceCulture);
            }
        }
        
        public static string LAB_Site {
            get {
                return ResourceManager.GetString("LAB_Site", resourceCulture);
            }
        }
        
        public static string LAB_Size {
            get {
                return ResourceManager.GetString("LAB_Size", resourceCulture);
            }
        }
        
        public static string LAB_Size_COLON {
            get {
                return ResourceManager.GetString("LAB_Size_COLON", resourceCulture);
            }
        }
        
        public static string LAB_SizeHuge {
            get {
                return ResourceManager.GetString("LAB_SizeHuge", resourceCulture);
            }
        }
        
        public static string LAB_SizeInX {
            get {
                return ResourceManager.GetString("LAB_SizeInX", resourceCulture);
            }
        }
        
        public static string LAB_SizeLarge {
            get {
                return ResourceManager.GetString("LAB_SizeLarge", resourceCulture);
            }
        }
        
        public static string LAB_SizeMedium {
            get {
                return ResourceManager.GetString("LAB_SizeMedium", resourceCulture);
            }
        }
        
        public static string LAB_SizeSmall {
            get {
                return ResourceManager.GetString("LAB_SizeSmall", resourceCulture);
            }
        }
        
        public static string LAB_SizeUnspecified {
            get {
                return ResourceManager.GetString("LAB_SizeUnspecified", resourceCulture);
            }
        }
        
        public static string LAB_SizeVeryLarge {
            get {
                return ResourceManager.GetString("LAB_SizeVeryLarge", resourceCulture);
            }
        }
        
        public static string LAB_SizeVerySmall {
            get {
                return ResourceManager.GetString("LAB_SizeVerySmall", resourceCulture);
            }
        }
        
        public static string LAB_SizeXBytes {
            get {
                return ResourceManager.GetString("LAB_SizeXBytes", resourceCulture);
            }
        }
        
        public static string LAB_Skip {
            get {
                return ResourceManager.GetString("LAB_Skip", resourceCulture);
            }
        }
        
        public static string LAB_SkipAll {
            get {
                return ResourceManager.GetString("LAB_SkipAll", resourceCulture);
            }
        }
        
        public static string LAB_SkipAllX {
            get {
                return ResourceManager.GetString("LAB_SkipAllX", resourceCulture);
            }
        }
        
        public static string LAB_SkipFile {
            get {
                return ResourceManager.GetString("LAB_SkipFile", resourceCulture);
            }
        }
        
        public static string LAB_Skipped {
            get {
                return ResourceManager.GetString("LAB_Skipped", resourceCulture);
            }
        }
        
        public static string LAB_SkipTour {
            get {
                return ResourceManager.GetString("LAB_SkipTour", resourceCulture);
            }
        }
        
        public static string LAB_SmoothSimpleAndSecure {
            get {
                return ResourceManager.GetString("LAB_SmoothSimpleAndSecure", resourceCulture);
            }
        }
        
        public static string LAB_Social {
            get {
                return ResourceManager.GetString("LAB_Social", resourceCulture);
            }
        }
        
        public static string LAB_SomeFilesAreNotAvailableOnThisMac {
            get {
                return ResourceManager.GetString("LAB_SomeFilesAreNotAvailableOnThisMac", resourceCulture);
            }
        }
        
        public static string LAB_SomeItemsRequireAdditionalHandling {
            get {
                return ResourceManager.GetString("LAB_SomeItemsRequireAdditionalHandling", resourceCulture);
            }
        }
        
        public static string LAB_SomeoneAtExampleDotCom {
            get {
                return ResourceManager.GetString("LAB_SomeoneAtExampleDotCom", resourceCulture);
            }
        }
        
        public static string LAB_SortBy {
            get {
                return ResourceManager.GetString("LAB_SortBy", resourceCulture);
            }
        }
        
        public static string LAB_SortBy_THREEDOTS {
            get {
                return ResourceManager.GetString("LAB_SortBy_THREEDOTS", resourceCulture);
            }
        }
        
        public static string LAB_SortByAZ {
            get {
                return ResourceManager.GetString("LAB_SortByAZ", resourceCulture);
            }
        }
        
        public static string LAB_SortByZA {
            get {
                return ResourceManager.GetString("LAB_SortByZA", resourceCulture);
            }
        }
        
        public static string LAB_SpecialCharacters {
            get {
                return ResourceManager.GetString("LAB_SpecialCharacters", resourceCulture);
            }
        }
        
        public static string LAB_StarRenteviacom {
            get {
                return ResourceManager.GetString("LAB_StarRenteviacom", resourceCulture);
            }
        }
        
        public static string LAB_StartDate {
            get {
                return ResourceManager.GetString("LAB_StartDate", resourceCulture);
            }
        }
        
        public static string LAB_StartOnSystemStartup {
            get {
                return ResourceManager.GetString("LAB_StartOnSystemStartup", resourceCulture);
            }
        }
        
        public static string LAB_StartUsingBc {
            get {
                return ResourceManager.GetString("LAB_StartUsingBc", resourceCulture);
            }
        }
        
        public static string LAB_StartWithWindows {
            get {
                return ResourceManager.GetString("LAB_StartWithWindows", resourceCulture);
            }
        }
        
        public static string LAB_Status {
            get {
                return ResourceManager.GetString("LAB_Status", resourceCulture);
            }
        }
        
        public static string LAB_StopTheActivity {
            get {
                return ResourceManager.GetString("LAB_StopTheActivity", resourceCulture);
            }
        }
        
        public static string LAB_StorageTemporarilyUnavailableTryAgainLater {
            get {
                return ResourceManager.GetString("LAB_StorageTemporarilyUnavailableTryAgainLater", resourceCulture);
            }
        }
        
        public static string LAB_Strong {
            get {
                return ResourceManager.GetString("LAB_Strong", resourceCulture);
            }
        }
        
        public static string LAB_SuccessfullyLinked {
            get {
                return ResourceManager.GetString("LAB_SuccessfullyLinked", resourceCulture);
            }
        }
        
        public static string LAB_Summary_COLON {
            get {
                return ResourceManager.GetString("LAB_Summary_COLON", resourceCulture);
            }
        }
        
        public static string LAB_SupportForEveryFileTypeYouLike {
            get {
                return ResourceManager.GetString("LAB_SupportForEveryFileTypeYouLike", resourceCulture);
            }
        }
        
        public static string LAB_SwipeLeftToBegin {
            get {
                return ResourceManager.GetString("LAB_SwipeLeftToBegin", resourceCulture);
            }
        }
        
        public static string LAB_SwitchToBcAccount {
            get {
                return ResourceManager.GetString("LAB_SwitchToBcAccount", resourceCulture);
            }
        }
        
        public static string LAB_SwungDashPath {
            get {
                return ResourceManager.GetString("LAB_SwungDashPath", resourceCulture);
            }
        }
        
        public static string LAB_SyncCancelled {
            get {
                return ResourceManager.GetString("LAB_SyncCancelled", resourceCulture);
            }
        }
        
        public static string LAB_Synced {
            get {
                return ResourceManager.GetString("LAB_Synced", resourceCulture);
            }
        }
        
        public static string LAB_SyncFailed {
            get {
                return ResourceManager.GetString("LAB_SyncFailed", resourceCulture);
            }
        }
        
        public static string LAB_Synchronize {
            get {
                return ResourceManager.GetString("LAB_Synchronize", resourceCulture);
            }
        }
        
        public static string LAB_SystemExtensionBlocked {
            get {
                return ResourceManager.GetString("LAB_SystemExtensionBlocked", resourceCulture);
            }
        }
        
        public static string LAB_SystemInstabilityDetected {
            get {
                return ResourceManager.GetString("LAB_SystemInstabilityDetected", resourceCulture);
            }
        }
        
        public static string LAB_TableView {
            get {
                return ResourceManager.GetString("LAB_TableView", resourceCulture);
            }
        }
        
        public static string LAB_TagItem {
            get {
                return ResourceManager.GetString("LAB_TagItem", resourceCulture);
            }
        }
        
        public static string LAB_TakePhoto {
            get {
                return ResourceManager.GetString("LAB_TakePhoto", resourceCulture);
            }
        }
        
        public static string LAB_TapHereToOpenAnExistingKeyfile {
            get {
                return ResourceManager.GetString("LAB_TapHereToOpenAnExistingKeyfile", resourceCulture);
            }
        }
        
        public static string LAB_TermsOfUse {
            get {
                return ResourceManager.GetString("LAB_TermsOfUse", resourceCulture);
            }
        }
        
        public static string LAB_Text {
            get {
                return ResourceManager.GetString("LAB_Text", resourceCulture);
            }
        }
        
        public static string LAB_TheResponseIsMissingALocationHeader {
            get {
                return ResourceManager.GetString("LAB_TheResponseIsMissingALocationHeader", resourceCulture);
            }
        }
        
        public static string LAB_TheSelectedFileIsNotEncrypted {
            get {
                return ResourceManager.GetString("LAB_TheSelectedFileIsNotEncrypted", resourceCulture);
            }
        }
        
        public static string LAB_ThirdPartyAppAccess {
            get {
                return ResourceManager.GetString("LAB_ThirdPartyAppAccess", resourceCulture);
            }
        }
        
        public static string LAB_ThisIsNoSecureConnection {
            get {
                return ResourceManager.GetString("LAB_ThisIsNoSecureConnection", resourceCulture);
            }
        }
        
        public static string LAB_ThisKeyfileIsAlreadyExisting {
            get {
                return ResourceManager.GetString("LAB_ThisKeyfileIsAlreadyExisting", resourceCulture);
            }
        }
        
        public static string LAB_ThisObjectHasMoreThanOneParent {
            get {
                return ResourceManager.GetString("LAB_ThisObjectHasMoreThanOneParent", resourceCulture);
            }
        }
        
        public static string LAB_ThreeDots {
            get {
                return ResourceManager.GetString("LAB_ThreeDots", resourceCulture);
            }
        }
        
        public static string LAB_Timeout {
            get {
                return ResourceManager.GetString("LAB_Timeout", resourceCulture);
            }
        }
        
        public static string LAB_To_COLLON {
            get {
                return ResourceManager.GetString("LAB_To_COLLON", resourceCulture);
            }
        }
        
        public static string LAB_Today {
            get {
                return ResourceManager.GetString("LAB_Today", resourceCulture);
            }
        }
        
        public static string LAB_ToggleFolderSelection {
            get {
                return ResourceManager.GetString("LAB_ToggleFolderSelection", resourceCulture);
            }
        }
        
        public static string LAB_TotalSpace_COLON {
            get {
                return ResourceManager.GetString("LAB_TotalSpace_COLON", resourceCulture);
            }
        }
        
        public static string LAB_TouchId {
            get {
                return ResourceManager.GetString("LAB_TouchId", resourceCulture);
            }
        }
        
        public static string LAB_TouchIdAndDevicePassword {
            get {
                return ResourceManager.GetString("LAB_TouchIdAndDevicePassword", resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Account_Portable {
            get {
                return ResourceManager.GetString("LAB_TOUR_Account_Portable", resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Activity_Portable {
            get {
                return ResourceManager.GetString("LAB_TOUR_Activity_Portable", resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Browser {
            get {
                return ResourceManager.GetString("LAB_TOUR_Browser", resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Browser_Portable {
            get {
                return ResourceManager.GetString("LAB_TOUR_Browser_Portable", resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Encryption_Portable {
            get {
                return ResourceManager.GetString("LAB_TOUR_Encryption_Portable", resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Provider_Portable {
            get {
                return ResourceManager.GetString("LAB_TOUR_Provider_Portable", resourceCulture);
            }
        }
        
        public static string LAB_TransferDotBcKeyFile {
            get {
                return ResourceManager.GetString("LAB_TransferDotBcKeyFile", resourceCulture);
            }
        }
        
        public static string LAB_TransferKeyFile {
            get {
                return ResourceManager.GetString("LAB_TransferKeyFile", resourceCulture);
            }
        }
        
        public static string LAB_TrashWillBeEmptied {
            get {
                return ResourceManager.GetString("LAB_TrashWillBeEmptied", resourceCulture);
            }
        }
        
        public static string LAB_Trust {
            get {
                return ResourceManager.GetString("LAB_Trust", resourceCulture);
            }
        }
        
        public static string LAB_TryAgain {
            get {
                return ResourceManager.GetString("LAB_TryAgain", resourceCulture);
            }
        }
        
        public static string LAB_TryToUploadTheItemAgain {
            get {
                return ResourceManager.GetString("LAB_TryToUploadTheItemAgain", resourceCulture);
            }
        }
        
        public static string LAB_TryWhisplyNow {
            get {
                return ResourceManager.GetString("LAB_TryWhisplyNow", resourceCulture);
            }
        }
        
        public static string LAB_TurnOffCameraUpload {
            get {
                return ResourceManager.GetString("LAB_TurnOffCameraUpload", resourceCulture);
            }
        }
        
        public static string LAB_TurnOnCameraUpload {
            get {
                return ResourceManager.GetString("LAB_TurnOnCameraUpload", resourceCulture);
            }
        }
        
        public static string LAB_Tutorial {
            get {
                return ResourceManager.GetString("LAB_Tutorial", resourceCulture);
            }
        }
        
        public static string LAB_Twitter {
            get {
                return ResourceManager.GetString("LAB_Twitter", resourceCulture);
            }
        }
        
        public static string LAB_Type {
            get {
                return ResourceManager.GetString("LAB_Type", resourceCulture);
            }
        }
        
        public static string LAB_TypeX {
            get {
                return ResourceManager.GetString("LAB_TypeX", resourceCulture);
            }
        }
        
        public static string LAB_UltraHighDPI {
            get {
                return ResourceManager.GetString("LAB_UltraHighDPI", resourceCulture);
            }
        }
        
        public static string LAB_UnableToViewFile {
            get {
                return ResourceManager.GetString("LAB_UnableToViewFile", resourceCulture);
            }
        }
        
        public static string LAB_UnencryptedAndSynced {
            get {
                return ResourceManager.GetString("LAB_UnencryptedAndSynced", resourceCulture);
            }
        }
        
        public static string LAB_UnencryptedAndSyncing {
            get {
                return ResourceManager.GetString("LAB_UnencryptedAndSyncing", resourceCulture);
            }
        }
        
        public static string LAB_UnencryptedWithSyncProblems {
            get {
                return ResourceManager.GetString("LAB_UnencryptedWithSyncProblems", resourceCulture);
            }
        }
        
        public static string LAB_UnexpectedStatusCodeForHttpRequest {
            get {
                return ResourceManager.GetString("LAB_UnexpectedStatusCodeForHttpRequest", resourceCulture);
            }
        }
        
        public static string LAB_UninstallingCBFS {
            get {
                return ResourceManager.GetString("LAB_UninstallingCBFS", resourceCulture);
            }
        }
        
        public static string LAB_Unknown {
            get {
                return ResourceManager.GetString("LAB_Unknown", resourceCulture);
            }
        }
        
        public static string LAB_UnknownFilename {
            get {
                return ResourceManager.GetString("LAB_UnknownFilename", resourceCulture);
            }
        }
        
        public static string LAB_UnlimitedDevices {
            get {
                return ResourceManager.GetString("LAB_UnlimitedDevices", resourceCulture);
            }
        }
        
        public static string LAB_UnlimitedProviders {
            get {
                return ResourceManager.GetString("LAB_UnlimitedProviders", resourceCulture);
            }
        }
        
        public static string LAB_UnlimitedProvidersAndDevices {
            get {
                return ResourceManager.GetString("LAB_UnlimitedProvidersAndDevices", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
