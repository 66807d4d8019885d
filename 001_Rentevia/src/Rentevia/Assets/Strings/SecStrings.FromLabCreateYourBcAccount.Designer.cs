namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        public static string LAB_CreateYourBcAccount {
            get {
                return ResourceManager.GetString("LAB_CreateYourBcAccount", resourceCulture);
            }
        }
        
        public static string LAB_CreatingDirectoryFailed {
            get {
                return ResourceManager.GetString("LAB_CreatingDirectoryFailed", resourceCulture);
            }
        }
        
        public static string LAB_Cross {
            get {
                return ResourceManager.GetString("LAB_Cross", resourceCulture);
            }
        }
        
        public static string LAB_Csharp {
            get {
                return ResourceManager.GetString("LAB_Csharp", resourceCulture);
            }
        }
        
        public static string LAB_Css_CAPS {
            get {
                return ResourceManager.GetString("LAB_Css_CAPS", resourceCulture);
            }
        }
        
        public static string LAB_Cudadrive {
            get {
                return ResourceManager.GetString("LAB_Cudadrive", resourceCulture);
            }
        }
        
        public static string LAB_Current_COLON {
            get {
                return ResourceManager.GetString("LAB_Current_COLON", resourceCulture);
            }
        }
        
        public static string LAB_CurrentPassword {
            get {
                return ResourceManager.GetString("LAB_CurrentPassword", resourceCulture);
            }
        }
        
        public static string LAB_CurrentSize_COLON {
            get {
                return ResourceManager.GetString("LAB_CurrentSize_COLON", resourceCulture);
            }
        }
        
        public static string LAB_CustomKeys {
            get {
                return ResourceManager.GetString("LAB_CustomKeys", resourceCulture);
            }
        }
        
        public static string LAB_CustomLocation {
            get {
                return ResourceManager.GetString("LAB_CustomLocation", resourceCulture);
            }
        }
        
        public static string LAB_CustomLocations_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_CustomLocations_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_Cut {
            get {
                return ResourceManager.GetString("LAB_Cut", resourceCulture);
            }
        }
        
        public static string LAB_Database {
            get {
                return ResourceManager.GetString("LAB_Database", resourceCulture);
            }
        }
        
        public static string LAB_Date {
            get {
                return ResourceManager.GetString("LAB_Date", resourceCulture);
            }
        }
        
        public static string LAB_Date_WithoutSpecialCharacter {
            get {
                return ResourceManager.GetString("LAB_Date_WithoutSpecialCharacter", resourceCulture);
            }
        }
        
        public static string LAB_Date07262016 {
            get {
                return ResourceManager.GetString("LAB_Date07262016", resourceCulture);
            }
        }
        
        public static string LAB_Day_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Day_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_Days_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Days_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_DebugLog {
            get {
                return ResourceManager.GetString("LAB_DebugLog", resourceCulture);
            }
        }
        
        public static string LAB_DebugLogFromIosDevice {
            get {
                return ResourceManager.GetString("LAB_DebugLogFromIosDevice", resourceCulture);
            }
        }
        
        public static string LAB_December {
            get {
                return ResourceManager.GetString("LAB_December", resourceCulture);
            }
        }
        
        public static string LAB_Decline {
            get {
                return ResourceManager.GetString("LAB_Decline", resourceCulture);
            }
        }
        
        public static string LAB_Decrypt {
            get {
                return ResourceManager.GetString("LAB_Decrypt", resourceCulture);
            }
        }
        
        public static string LAB_DecryptAll {
            get {
                return ResourceManager.GetString("LAB_DecryptAll", resourceCulture);
            }
        }
        
        public static string LAB_Decrypted_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Decrypted_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_DecryptFileOrFolder {
            get {
                return ResourceManager.GetString("LAB_DecryptFileOrFolder", resourceCulture);
            }
        }
        
        public static string LAB_Decrypting {
            get {
                return ResourceManager.GetString("LAB_Decrypting", resourceCulture);
            }
        }
        
        public static string LAB_DecryptionFailed {
            get {
                return ResourceManager.GetString("LAB_DecryptionFailed", resourceCulture);
            }
        }
        
        public static string LAB_DecryptionNotPossible {
            get {
                return ResourceManager.GetString("LAB_DecryptionNotPossible", resourceCulture);
            }
        }
        
        public static string LAB_DecryptionSuccessful {
            get {
                return ResourceManager.GetString("LAB_DecryptionSuccessful", resourceCulture);
            }
        }
        
        public static string LAB_DecryptWithBC {
            get {
                return ResourceManager.GetString("LAB_DecryptWithBC", resourceCulture);
            }
        }
        
        public static string LAB_Default_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Default_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_DelayedWriteFailed {
            get {
                return ResourceManager.GetString("LAB_DelayedWriteFailed", resourceCulture);
            }
        }
        
        public static string LAB_Delete {
            get {
                return ResourceManager.GetString("LAB_Delete", resourceCulture);
            }
        }
        
        public static string LAB_DeleteAllDecryptedCacheFiles {
            get {
                return ResourceManager.GetString("LAB_DeleteAllDecryptedCacheFiles", resourceCulture);
            }
        }
        
        public static string LAB_DeleteAllEncryptedCacheFiles {
            get {
                return ResourceManager.GetString("LAB_DeleteAllEncryptedCacheFiles", resourceCulture);
            }
        }
        
        public static string LAB_Deleted_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Deleted_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_DeletedXPictures {
            get {
                return ResourceManager.GetString("LAB_DeletedXPictures", resourceCulture);
            }
        }
        
        public static string LAB_DeleteGroup {
            get {
                return ResourceManager.GetString("LAB_DeleteGroup", resourceCulture);
            }
        }
        
        public static string LAB_DeleteItemX {
            get {
                return ResourceManager.GetString("LAB_DeleteItemX", resourceCulture);
            }
        }
        
        public static string LAB_DeleteObjects {
            get {
                return ResourceManager.GetString("LAB_DeleteObjects", resourceCulture);
            }
        }
        
        public static string LAB_Deleting {
            get {
                return ResourceManager.GetString("LAB_Deleting", resourceCulture);
            }
        }
        
        public static string LAB_DeletionFailed {
            get {
                return ResourceManager.GetString("LAB_DeletionFailed", resourceCulture);
            }
        }
        
        public static string LAB_Desktop {
            get {
                return ResourceManager.GetString("LAB_Desktop", resourceCulture);
            }
        }
        
        public static string LAB_Details {
            get {
                return ResourceManager.GetString("LAB_Details", resourceCulture);
            }
        }
        
        public static string LAB_Details_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Details_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_DeterminateProgress {
            get {
                return ResourceManager.GetString("LAB_DeterminateProgress", resourceCulture);
            }
        }
        
        public static string LAB_DeviceAuthentication {
            get {
                return ResourceManager.GetString("LAB_DeviceAuthentication", resourceCulture);
            }
        }
        
        public static string LAB_DeviceSecurityRequired {
            get {
                return ResourceManager.GetString("LAB_DeviceSecurityRequired", resourceCulture);
            }
        }
        
        public static string LAB_DeviceStorageNotAvailable {
            get {
                return ResourceManager.GetString("LAB_DeviceStorageNotAvailable", resourceCulture);
            }
        }
        
        public static string LAB_Disable {
            get {
                return ResourceManager.GetString("LAB_Disable", resourceCulture);
            }
        }
        
        public static string LAB_Disabled {
            get {
                return ResourceManager.GetString("LAB_Disabled", resourceCulture);
            }
        }
        
        public static string LAB_DisableDebugLog {
            get {
                return ResourceManager.GetString("LAB_DisableDebugLog", resourceCulture);
            }
        }
        
        public static string LAB_DisableFilenameEncryption {
            get {
                return ResourceManager.GetString("LAB_DisableFilenameEncryption", resourceCulture);
            }
        }
        
        public static string LAB_DisableLocation {
            get {
                return ResourceManager.GetString("LAB_DisableLocation", resourceCulture);
            }
        }
        
        public static string LAB_DisableLogging {
            get {
                return ResourceManager.GetString("LAB_DisableLogging", resourceCulture);
            }
        }
        
        public static string LAB_DisablePasswordProtection {
            get {
                return ResourceManager.GetString("LAB_DisablePasswordProtection", resourceCulture);
            }
        }
        
        public static string LAB_DisableRecycleBin {
            get {
                return ResourceManager.GetString("LAB_DisableRecycleBin", resourceCulture);
            }
        }
        
        public static string LAB_DisableVirusbarriersRealtimeScanning {
            get {
                return ResourceManager.GetString("LAB_DisableVirusbarriersRealtimeScanning", resourceCulture);
            }
        }
        
        public static string LAB_Discard {
            get {
                return ResourceManager.GetString("LAB_Discard", resourceCulture);
            }
        }
        
        public static string LAB_DiscardPhotos {
            get {
                return ResourceManager.GetString("LAB_DiscardPhotos", resourceCulture);
            }
        }
        
        public static string LAB_Domain {
            get {
                return ResourceManager.GetString("LAB_Domain", resourceCulture);
            }
        }
        
        public static string LAB_DoNotEncrypt {
            get {
                return ResourceManager.GetString("LAB_DoNotEncrypt", resourceCulture);
            }
        }
        
        public static string LAB_DoNotEncryptAll {
            get {
                return ResourceManager.GetString("LAB_DoNotEncryptAll", resourceCulture);
            }
        }
        
        public static string LAB_DoNotTrust {
            get {
                return ResourceManager.GetString("LAB_DoNotTrust", resourceCulture);
            }
        }
        
        public static string LAB_DOT_Bckey {
            get {
                return ResourceManager.GetString("LAB_DOT_Bckey", resourceCulture);
            }
        }
        
        public static string LAB_Download {
            get {
                return ResourceManager.GetString("LAB_Download", resourceCulture);
            }
        }
        
        public static string LAB_DownloadBcClassic {
            get {
                return ResourceManager.GetString("LAB_DownloadBcClassic", resourceCulture);
            }
        }
        
        public static string LAB_DownloadComplete {
            get {
                return ResourceManager.GetString("LAB_DownloadComplete", resourceCulture);
            }
        }
        
        public static string LAB_Downloaded_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Downloaded_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_DownloadError {
            get {
                return ResourceManager.GetString("LAB_DownloadError", resourceCulture);
            }
        }
        
        public static string LAB_Downloading {
            get {
                return ResourceManager.GetString("LAB_Downloading", resourceCulture);
            }
        }
        
        public static string LAB_DownloadNewlyAvailableUpdatesInBackground {
            get {
                return ResourceManager.GetString("LAB_DownloadNewlyAvailableUpdatesInBackground", resourceCulture);
            }
        }
        
        public static string LAB_DownloadSelectedItems {
            get {
                return ResourceManager.GetString("LAB_DownloadSelectedItems", resourceCulture);
            }
        }
        
        public static string LAB_DownloadViaDropboxSmartSync {
            get {
                return ResourceManager.GetString("LAB_DownloadViaDropboxSmartSync", resourceCulture);
            }
        }
        
        public static string LAB_DoYouWantToDownloadTheFileX {
            get {
                return ResourceManager.GetString("LAB_DoYouWantToDownloadTheFileX", resourceCulture);
            }
        }
        
        public static string LAB_DoYouWantToUploadYourPhotosToX {
            get {
                return ResourceManager.GetString("LAB_DoYouWantToUploadYourPhotosToX", resourceCulture);
            }
        }
        
        public static string LAB_DPI {
            get {
                return ResourceManager.GetString("LAB_DPI", resourceCulture);
            }
        }
        
        public static string LAB_DriveLetterInUse {
            get {
                return ResourceManager.GetString("LAB_DriveLetterInUse", resourceCulture);
            }
        }
        
        public static string LAB_DropboxDoesNotSupportMacOs123 {
            get {
                return ResourceManager.GetString("LAB_DropboxDoesNotSupportMacOs123", resourceCulture);
            }
        }
        
        public static string LAB_DropboxIncompatibility {
            get {
                return ResourceManager.GetString("LAB_DropboxIncompatibility", resourceCulture);
            }
        }
        
        public static string LAB_DropboxSmartSync {
            get {
                return ResourceManager.GetString("LAB_DropboxSmartSync", resourceCulture);
            }
        }
        
        public static string LAB_DropKeyfileHereOrClickToOpen {
            get {
                return ResourceManager.GetString("LAB_DropKeyfileHereOrClickToOpen", resourceCulture);
            }
        }
        
        public static string LAB_DueErrorRemoveAllCloudProvidersBcVersion {
            get {
                return ResourceManager.GetString("LAB_DueErrorRemoveAllCloudProvidersBcVersion", resourceCulture);
            }
        }
        
        public static string LAB_EasilyUseBcOnAnyDevice {
            get {
                return ResourceManager.GetString("LAB_EasilyUseBcOnAnyDevice", resourceCulture);
            }
        }
        
        public static string LAB_Edit {
            get {
                return ResourceManager.GetString("LAB_Edit", resourceCulture);
            }
        }
        
        public static string LAB_EditAccount {
            get {
                return ResourceManager.GetString("LAB_EditAccount", resourceCulture);
            }
        }
        
        public static string LAB_EditProxySettings {
            get {
                return ResourceManager.GetString("LAB_EditProxySettings", resourceCulture);
            }
        }
        
        public static string LAB_Email {
            get {
                return ResourceManager.GetString("LAB_Email", resourceCulture);
            }
        }
        
        public static string LAB_Email_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Email_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_EmailChange {
            get {
                return ResourceManager.GetString("LAB_EmailChange", resourceCulture);
            }
        }
        
        public static string LAB_EmailNotAvailable {
            get {
                return ResourceManager.GetString("LAB_EmailNotAvailable", resourceCulture);
            }
        }
        
        public static string LAB_EmailUs {
            get {
                return ResourceManager.GetString("LAB_EmailUs", resourceCulture);
            }
        }
        
        public static string LAB_EmailX {
            get {
                return ResourceManager.GetString("LAB_EmailX", resourceCulture);
            }
        }
        
        public static string LAB_EmptyFile {
            get {
                return ResourceManager.GetString("LAB_EmptyFile", resourceCulture);
            }
        }
        
        public static string LAB_Enable {
            get {
                return ResourceManager.GetString("LAB_Enable", resourceCulture);
            }
        }
        
        public static string LAB_EnableAppProtection {
            get {
                return ResourceManager.GetString("LAB_EnableAppProtection", resourceCulture);
            }
        }
        
        public static string LAB_EnableCameraUpload {
            get {
                return ResourceManager.GetString("LAB_EnableCameraUpload", resourceCulture);
            }
        }
        
        public static string LAB_Enabled {
            get {
                return ResourceManager.GetString("LAB_Enabled", resourceCulture);
            }
        }
        
        public static string LAB_EnableDebugLog {
            get {
                return ResourceManager.GetString("LAB_EnableDebugLog", resourceCulture);
            }
        }
        
        public static string LAB_EnableFilenameEncryption {
            get {
                return ResourceManager.GetString("LAB_EnableFilenameEncryption", resourceCulture);
            }
        }
        
        public static string LAB_EnableLogging {
            get {
                return ResourceManager.GetString("LAB_EnableLogging", resourceCulture);
            }
        }
        
        public static string LAB_EnableLongPathSupport {
            get {
                return ResourceManager.GetString("LAB_EnableLongPathSupport", resourceCulture);
            }
        }
        
        public static string LAB_EnablePasswordProtection {
            get {
                return ResourceManager.GetString("LAB_EnablePasswordProtection", resourceCulture);
            }
        }
        
        public static string LAB_EnableRecycleBin {
            get {
                return ResourceManager.GetString("LAB_EnableRecycleBin", resourceCulture);
            }
        }
        
        public static string LAB_EnableSpotlight {
            get {
                return ResourceManager.GetString("LAB_EnableSpotlight", resourceCulture);
            }
        }
        
        public static string LAB_EnableTrash {
            get {
                return ResourceManager.GetString("LAB_EnableTrash", resourceCulture);
            }
        }
        
        public static string LAB_EnableWindowsSearch {
            get {
                return ResourceManager.GetString("LAB_EnableWindowsSearch", resourceCulture);
            }
        }
        
        public static string LAB_Encrypt {
            get {
                return ResourceManager.GetString("LAB_Encrypt", resourceCulture);
            }
        }
        
        public static string LAB_EncryptAFile {
            get {
                return ResourceManager.GetString("LAB_EncryptAFile", resourceCulture);
            }
        }
        
        public static string LAB_EncryptAFolder {
            get {
                return ResourceManager.GetString("LAB_EncryptAFolder", resourceCulture);
            }
        }
        
        public static string LAB_EncryptAll {
            get {
                return ResourceManager.GetString("LAB_EncryptAll", resourceCulture);
            }
        }
        
        public static string LAB_EncryptAllX {
            get {
                return ResourceManager.GetString("LAB_EncryptAllX", resourceCulture);
            }
        }
        
        public static string LAB_Encrypted {
            get {
                return ResourceManager.GetString("LAB_Encrypted", resourceCulture);
            }
        }
        
        public static string LAB_Encrypted_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Encrypted_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedAndMixedState {
            get {
                return ResourceManager.GetString("LAB_EncryptedAndMixedState", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedAndOnlineOnly {
            get {
                return ResourceManager.GetString("LAB_EncryptedAndOnlineOnly", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedAndSynced {
            get {
                return ResourceManager.GetString("LAB_EncryptedAndSynced", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedAndSyncing {
            get {
                return ResourceManager.GetString("LAB_EncryptedAndSyncing", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedCache {
            get {
                return ResourceManager.GetString("LAB_EncryptedCache", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedFileNameTooLong {
            get {
                return ResourceManager.GetString("LAB_EncryptedFileNameTooLong", resourceCulture);
            }
        }
        
        public static string LAB_EncryptedWithSyncProblems {
            get {
                return ResourceManager.GetString("LAB_EncryptedWithSyncProblems", resourceCulture);
            }
        }
        
        public static string LAB_EncryptExistingFiles {
            get {
                return ResourceManager.GetString("LAB_EncryptExistingFiles", resourceCulture);
            }
        }
        
        public static string LAB_EncryptFile {
            get {
                return ResourceManager.GetString("LAB_EncryptFile", resourceCulture);
            }
        }
        
        public static string LAB_EncryptFileAndFolderNames {
            get {
                return ResourceManager.GetString("LAB_EncryptFileAndFolderNames", resourceCulture);
            }
        }
        
        public static string LAB_EncryptFiles {
            get {
                return ResourceManager.GetString("LAB_EncryptFiles", resourceCulture);
            }
        }
        
        public static string LAB_Encrypting {
            get {
                return ResourceManager.GetString("LAB_Encrypting", resourceCulture);
            }
        }
        
        public static string LAB_Encryption {
            get {
                return ResourceManager.GetString("LAB_Encryption", resourceCulture);
            }
        }
        
        public static string LAB_EncryptionAlgorithm_COLON {
            get {
                return ResourceManager.GetString("LAB_EncryptionAlgorithm_COLON", resourceCulture);
            }
        }
        
        public static string LAB_EncryptionFailed {
            get {
                return ResourceManager.GetString("LAB_EncryptionFailed", resourceCulture);
            }
        }
        
        public static string LAB_EncryptionNotPossible {
            get {
                return ResourceManager.GetString("LAB_EncryptionNotPossible", resourceCulture);
            }
        }
        
        public static string LAB_EncryptionRequired {
            get {
                return ResourceManager.GetString("LAB_EncryptionRequired", resourceCulture);
            }
        }
        
        public static string LAB_EncryptionSuccessful {
            get {
                return ResourceManager.GetString("LAB_EncryptionSuccessful", resourceCulture);
            }
        }
        
        public static string LAB_EncryptionWithWorldsLeadingTechnology {
            get {
                return ResourceManager.GetString("LAB_EncryptionWithWorldsLeadingTechnology", resourceCulture);
            }
        }
        
        public static string LAB_EncryptToX {
            get {
                return ResourceManager.GetString("LAB_EncryptToX", resourceCulture);
            }
        }
        
        public static string LAB_EncryptWithBC {
            get {
                return ResourceManager.GetString("LAB_EncryptWithBC", resourceCulture);
            }
        }
        
        public static string LAB_EncryptYourFiles {
            get {
                return ResourceManager.GetString("LAB_EncryptYourFiles", resourceCulture);
            }
        }
        
        public static string LAB_EndDate {
            get {
                return ResourceManager.GetString("LAB_EndDate", resourceCulture);
            }
        }
        
        public static string LAB_EnterLicense {
            get {
                return ResourceManager.GetString("LAB_EnterLicense", resourceCulture);
            }
        }
        
        public static string LAB_EnterLicenseKey {
            get {
                return ResourceManager.GetString("LAB_EnterLicenseKey", resourceCulture);
            }
        }
        
        public static string LAB_EnterLocalPassword {
            get {
                return ResourceManager.GetString("LAB_EnterLocalPassword", resourceCulture);
            }
        }
        
        public static string LAB_EnterPassword {
            get {
                return ResourceManager.GetString("LAB_EnterPassword", resourceCulture);
            }
        }
        
        public static string LAB_EnterSiteUrl {
            get {
                return ResourceManager.GetString("LAB_EnterSiteUrl", resourceCulture);
            }
        }
        
        public static string LAB_EnterWebdavUrl {
            get {
                return ResourceManager.GetString("LAB_EnterWebdavUrl", resourceCulture);
            }
        }
        
        public static string LAB_EnterYourOldPassword {
            get {
                return ResourceManager.GetString("LAB_EnterYourOldPassword", resourceCulture);
            }
        }
        
        public static string LAB_EnterYourPassword {
            get {
                return ResourceManager.GetString("LAB_EnterYourPassword", resourceCulture);
            }
        }
        
        public static string LAB_Error {
            get {
                return ResourceManager.GetString("LAB_Error", resourceCulture);
            }
        }
        
        public static string LAB_Error_COLON {
            get {
                return ResourceManager.GetString("LAB_Error_COLON", resourceCulture);
            }
        }
        
        public static string LAB_ErrorAccessingTheProviderNXN {
            get {
                return ResourceManager.GetString("LAB_ErrorAccessingTheProviderNXN", resourceCulture);
            }
        }
        
        public static string LAB_ErrorAccessingTheProviderXCodeY {
            get {
                return ResourceManager.GetString("LAB_ErrorAccessingTheProviderXCodeY", resourceCulture);
            }
        }
        
        public static string LAB_Executing {
            get {
                return ResourceManager.GetString("LAB_Executing", resourceCulture);
            }
        }
        
        public static string LAB_Exit {
            get {
                return ResourceManager.GetString("LAB_Exit", resourceCulture);
            }
        }
        
        public static string LAB_Export {
            get {
                return ResourceManager.GetString("LAB_Export", resourceCulture);
            }
        }
        
        public static string LAB_Export_keys {
            get {
                return ResourceManager.GetString("LAB_Export_keys", resourceCulture);
            }
        }
        
        public static string LAB_ExportCancelled {
            get {
                return ResourceManager.GetString("LAB_ExportCancelled", resourceCulture);
            }
        }
        
        public static string LAB_ExportComplete {
            get {
                return ResourceManager.GetString("LAB_ExportComplete", resourceCulture);
            }
        }
        
        public static string LAB_ExportError {
            get {
                return ResourceManager.GetString("LAB_ExportError", resourceCulture);
            }
        }
        
        public static string LAB_ExportYourKeys {
            get {
                return ResourceManager.GetString("LAB_ExportYourKeys", resourceCulture);
            }
        }
        
        public static string LAB_ExtraHighDPI {
            get {
                return ResourceManager.GetString("LAB_ExtraHighDPI", resourceCulture);
            }
        }
        
        public static string LAB_ExtraUltraHighDPI {
            get {
                return ResourceManager.GetString("LAB_ExtraUltraHighDPI", resourceCulture);
            }
        }
        
        public static string LAB_Facebook {
            get {
                return ResourceManager.GetString("LAB_Facebook", resourceCulture);
            }
        }
        
        public static string LAB_FaceId {
            get {
                return ResourceManager.GetString("LAB_FaceId", resourceCulture);
            }
        }
        
        public static string LAB_FailedCreatingFile {
            get {
                return ResourceManager.GetString("LAB_FailedCreatingFile", resourceCulture);
            }
        }
        
        public static string LAB_FailedDeletingItem {
            get {
                return ResourceManager.GetString("LAB_FailedDeletingItem", resourceCulture);
            }
        }
        
        public static string LAB_FailedExecuteScriptCollectsWebPageInformation {
            get {
                return ResourceManager.GetString("LAB_FailedExecuteScriptCollectsWebPageInformation", resourceCulture);
            }
        }
        
        public static string LAB_FailedFillWebPageBecauseScriptNoEvaluated {
            get {
                return ResourceManager.GetString("LAB_FailedFillWebPageBecauseScriptNoEvaluated", resourceCulture);
            }
        }
        
        public static string LAB_FailedObtainUrlStringWebView {
            get {
                return ResourceManager.GetString("LAB_FailedObtainUrlStringWebView", resourceCulture);
            }
        }
        
        public static string LAB_FailedOpeningFile {
            get {
                return ResourceManager.GetString("LAB_FailedOpeningFile", resourceCulture);
            }
        }
        
        public static string LAB_FailedToContactThe1passwordExtension {
            get {
                return ResourceManager.GetString("LAB_FailedToContactThe1passwordExtension", resourceCulture);
            }
        }
        
        public static string LAB_FailedToFillWebPageBecauseScriptIsMissing {
            get {
                return ResourceManager.GetString("LAB_FailedToFillWebPageBecauseScriptIsMissing", resourceCulture);
            }
        }
        
        public static string LAB_FailedToMountDrive {
            get {
                return ResourceManager.GetString("LAB_FailedToMountDrive", resourceCulture);
            }
        }
        
        public static string LAB_FailedToOpenFile {
            get {
                return ResourceManager.GetString("LAB_FailedToOpenFile", resourceCulture);
            }
        }
        
        public static string LAB_FailedToOpenX {
            get {
                return ResourceManager.GetString("LAB_FailedToOpenX", resourceCulture);
            }
        }
        
        public static string LAB_FailedToRefreshX {
            get {
                return ResourceManager.GetString("LAB_FailedToRefreshX", resourceCulture);
            }
        }
        
        public static string LAB_FailedToSerializeJson {
            get {
                return ResourceManager.GetString("LAB_FailedToSerializeJson", resourceCulture);
            }
        }
        
        public static string LAB_FailedToUpdateChangesOfX {
            get {
                return ResourceManager.GetString("LAB_FailedToUpdateChangesOfX", resourceCulture);
            }
        }
        
        public static string LAB_FailedToUpdateXFiles {
            get {
                return ResourceManager.GetString("LAB_FailedToUpdateXFiles", resourceCulture);
            }
        }
        
        public static string LAB_FailedToUploadAllItems {
            get {
                return ResourceManager.GetString("LAB_FailedToUploadAllItems", resourceCulture);
            }
        }
        
        public static string LAB_FailedUpdatingFile {
            get {
                return ResourceManager.GetString("LAB_FailedUpdatingFile", resourceCulture);
            }
        }
        
        public static string LAB_FailedWithException {
            get {
                return ResourceManager.GetString("LAB_FailedWithException", resourceCulture);
            }
        }
        
        public static string LAB_FavoredPath {
            get {
                return ResourceManager.GetString("LAB_FavoredPath", resourceCulture);
            }
        }
        
        public static string LAB_Favorite {
            get {
                return ResourceManager.GetString("LAB_Favorite", resourceCulture);
            }
        }
        
        public static string LAB_Favorites {
            get {
                return ResourceManager.GetString("LAB_Favorites", resourceCulture);
            }
        }
        
        public static string LAB_February {
            get {
                return ResourceManager.GetString("LAB_February", resourceCulture);
            }
        }
        
        public static string LAB_File {
            get {
                return ResourceManager.GetString("LAB_File", resourceCulture);
            }
        }
        
        public static string LAB_File_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_File_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_FileBrowser {
            get {
                return ResourceManager.GetString("LAB_FileBrowser", resourceCulture);
            }
        }
        
        public static string LAB_FileHasChanged {
            get {
                return ResourceManager.GetString("LAB_FileHasChanged", resourceCulture);
            }
        }
        
        public static string LAB_FileInUse {
            get {
                return ResourceManager.GetString("LAB_FileInUse", resourceCulture);
            }
        }
        
        public static string LAB_FileLocked {
            get {
                return ResourceManager.GetString("LAB_FileLocked", resourceCulture);
            }
        }
        
        public static string LAB_Filename_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Filename_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_FilenameEncryption {
            get {
                return ResourceManager.GetString("LAB_FilenameEncryption", resourceCulture);
            }
        }
        
        public static string LAB_FileNameNotValid {
            get {
                return ResourceManager.GetString("LAB_FileNameNotValid", resourceCulture);
            }
        }
        
        public static string LAB_FileNotInRenteviaLocation {
            get {
                return ResourceManager.GetString("LAB_FileNotInRenteviaLocation", resourceCulture);
            }
        }
        
        public static string LAB_FilePreview {
            get {
                return ResourceManager.GetString("LAB_FilePreview", resourceCulture);
            }
        }
        
        public static string LAB_Files {
            get {
                return ResourceManager.GetString("LAB_Files", resourceCulture);
            }
        }
        
        public static string LAB_FilesAppIntegrationNotice {
            get {
                return ResourceManager.GetString("LAB_FilesAppIntegrationNotice", resourceCulture);
            }
        }
        
        public static string LAB_FileSynchronizationError {
            get {
                return ResourceManager.GetString("LAB_FileSynchronizationError", resourceCulture);
            }
        }
        
        public static string LAB_FileSynchronizationIssues {
            get {
                return ResourceManager.GetString("LAB_FileSynchronizationIssues", resourceCulture);
            }
        }
        
        public static string LAB_FileType {
            get {
                return ResourceManager.GetString("LAB_FileType", resourceCulture);
            }
        }
        
        public static string LAB_FileTypeNotAllowed {
            get {
                return ResourceManager.GetString("LAB_FileTypeNotAllowed", resourceCulture);
            }
        }
        
        public static string LAB_FileWillBeEncrypted {
            get {
                return ResourceManager.GetString("LAB_FileWillBeEncrypted", resourceCulture);
            }
        }
        
        public static string LAB_FileX {
            get {
                return ResourceManager.GetString("LAB_FileX", resourceCulture);
            }
        }
        
        public static string LAB_FinderIntegrationFailed {
            get {
                return ResourceManager.GetString("LAB_FinderIntegrationFailed", resourceCulture);
            }
        }
        
        public static string LAB_FinderIntegrationImproved {
            get {
                return ResourceManager.GetString("LAB_FinderIntegrationImproved", resourceCulture);
            }
        }
        
        public static string LAB_Fingerprint {
            get {
                return ResourceManager.GetString("LAB_Fingerprint", resourceCulture);
            }
        }
        
        public static string LAB_FingerprintNotRecognized {
            get {
                return ResourceManager.GetString("LAB_FingerprintNotRecognized", resourceCulture);
            }
        }
        
        public static string LAB_FingerprintProtection {
            get {
                return ResourceManager.GetString("LAB_FingerprintProtection", resourceCulture);
            }
        }
        
        public static string LAB_FingerprintRecognized {
            get {
                return ResourceManager.GetString("LAB_FingerprintRecognized", resourceCulture);
            }
        }
        
        public static string LAB_FinishTour {
            get {
                return ResourceManager.GetString("LAB_FinishTour", resourceCulture);
            }
        }
        
        public static string LAB_FirstName {
            get {
                return ResourceManager.GetString("LAB_FirstName", resourceCulture);
            }
        }
        
        public static string LAB_FirstName_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_FirstName_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_FirstnameNotAvailable {
            get {
                return ResourceManager.GetString("LAB_FirstnameNotAvailable", resourceCulture);
            }
        }
        
        public static string LAB_Fmdatabase {
            get {
                return ResourceManager.GetString("LAB_Fmdatabase", resourceCulture);
            }
        }
        
        public static string LAB_Folder {
            get {
                return ResourceManager.GetString("LAB_Folder", resourceCulture);
            }
        }
        
        public static string LAB_Folder_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Folder_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_FolderIsEmpty {
            get {
                return ResourceManager.GetString("LAB_FolderIsEmpty", resourceCulture);
            }
        }
        
        public static string LAB_FolderName_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_FolderName_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_FolderNameNotValid {
            get {
                return ResourceManager.GetString("LAB_FolderNameNotValid", resourceCulture);
            }
        }
        
        public static string LAB_Folders {
            get {
                return ResourceManager.GetString("LAB_Folders", resourceCulture);
            }
        }
        
        public static string LAB_FoldersFiles {
            get {
                return ResourceManager.GetString("LAB_FoldersFiles", resourceCulture);
            }
        }
        
        public static string LAB_Forward {
            get {
                return ResourceManager.GetString("LAB_Forward", resourceCulture);
            }
        }
        
        public static string LAB_Free {
            get {
                return ResourceManager.GetString("LAB_Free", resourceCulture);
            }
        }
        
        public static string LAB_From_COLLON {
            get {
                return ResourceManager.GetString("LAB_From_COLLON", resourceCulture);
            }
        }
        
        public static string LAB_From_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_From_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_Fullscreen {
            get {
                return ResourceManager.GetString("LAB_Fullscreen", resourceCulture);
            }
        }
        
        public static string LAB_GDocFilesAreNotAllowed {
            get {
                return ResourceManager.GetString("LAB_GDocFilesAreNotAllowed", resourceCulture);
            }
        }
        
        public static string LAB_GDRIVE_WARNING {
            get {
                return ResourceManager.GetString("LAB_GDRIVE_WARNING", resourceCulture);
            }
        }
        
        public static string LAB_General {
            get {
                return ResourceManager.GetString("LAB_General", resourceCulture);
            }
        }
        
        public static string LAB_Generate {
            get {
                return ResourceManager.GetString("LAB_Generate", resourceCulture);
            }
        }
        
        public static string LAB_GenerateMasterKey {
            get {
                return ResourceManager.GetString("LAB_GenerateMasterKey", resourceCulture);
            }
        }
        
        public static string LAB_GetHelp {
            get {
                return ResourceManager.GetString("LAB_GetHelp", resourceCulture);
            }
        }
        
        public static string LAB_GetSupport {
            get {
                return ResourceManager.GetString("LAB_GetSupport", resourceCulture);
            }
        }
        
        public static string LAB_Good {
            get {
                return ResourceManager.GetString("LAB_Good", resourceCulture);
            }
        }
        
        public static string LAB_GoogleDriveFileStream {
            get {
                return ResourceManager.GetString("LAB_GoogleDriveFileStream", resourceCulture);
            }
        }
        
        public static string LAB_GoToDirectory {
            get {
                return ResourceManager.GetString("LAB_GoToDirectory", resourceCulture);
            }
        }
        
        public static string LAB_GoToPage {
            get {
                return ResourceManager.GetString("LAB_GoToPage", resourceCulture);
            }
        }
    }
}
