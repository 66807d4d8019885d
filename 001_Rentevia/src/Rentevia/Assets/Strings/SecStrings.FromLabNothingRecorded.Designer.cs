namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing recorded.
        /// </summary>
        public static string LAB_NothingRecorded {
            get {
                return ResourceManager.GetString("LAB_NothingRecorded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not set.
        /// </summary>
        public static string LAB_NotSet {
            get {
                return ResourceManager.GetString("LAB_NotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not supported.
        /// </summary>
        public static string LAB_NotSupported {
            get {
                return ResourceManager.GetString("LAB_NotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No updates found..
        /// </summary>
        public static string LAB_NoUpdateFound {
            get {
                return ResourceManager.GetString("LAB_NoUpdateFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No uploads available.
        /// </summary>
        public static string LAB_NoUploadsAvailable {
            get {
                return ResourceManager.GetString("LAB_NoUploadsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No valid keyfile found.
        /// </summary>
        public static string LAB_NoValidKeyFile {
            get {
                return ResourceManager.GetString("LAB_NoValidKeyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        public static string LAB_November {
            get {
                return ResourceManager.GetString("LAB_November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Now rate us.
        /// </summary>
        public static string LAB_NowRateUs {
            get {
                return ResourceManager.GetString("LAB_NowRateUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numbers.
        /// </summary>
        public static string LAB_Numbers {
            get {
                return ResourceManager.GetString("LAB_Numbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to October.
        /// </summary>
        public static string LAB_October {
            get {
                return ResourceManager.GetString("LAB_October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to of.
        /// </summary>
        public static string LAB_Of_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Of_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline available.
        /// </summary>
        public static string Lab_OfflineAvailable {
            get {
                return ResourceManager.GetString("Lab_OfflineAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline files.
        /// </summary>
        public static string LAB_OfflineFiles {
            get {
                return ResourceManager.GetString("LAB_OfflineFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline file synchronization error.
        /// </summary>
        public static string LAB_OfflineFileSynchronizationError {
            get {
                return ResourceManager.GetString("LAB_OfflineFileSynchronizationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline file synchronization issues.
        /// </summary>
        public static string LAB_OfflineFileSynchronizationIssues {
            get {
                return ResourceManager.GetString("LAB_OfflineFileSynchronizationIssues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline mode.
        /// </summary>
        public static string LAB_OfflineMode {
            get {
                return ResourceManager.GetString("LAB_OfflineMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        public static string LAB_Ok {
            get {
                return ResourceManager.GetString("LAB_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Older.
        /// </summary>
        public static string LAB_Older {
            get {
                return ResourceManager.GetString("LAB_Older", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oldest created.
        /// </summary>
        public static string LAB_OldestCreated {
            get {
                return ResourceManager.GetString("LAB_OldestCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oldest modified.
        /// </summary>
        public static string LAB_OldestModified {
            get {
                return ResourceManager.GetString("LAB_OldestModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to old password.
        /// </summary>
        public static string LAB_OldPassword_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_OldPassword_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On-demand files.
        /// </summary>
        public static string LAB_OnDemandFiles {
            get {
                return ResourceManager.GetString("LAB_OnDemandFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On-demand folder.
        /// </summary>
        public static string LAB_OnDemandFolder {
            get {
                return ResourceManager.GetString("LAB_OnDemandFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 day (Battery efficient).
        /// </summary>
        public static string LAB_OneDayBatteryEfficient {
            get {
                return ResourceManager.GetString("LAB_OneDayBatteryEfficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 hour (Medium battery usage).
        /// </summary>
        public static string LAB_OneHourMediumBattery {
            get {
                return ResourceManager.GetString("LAB_OneHourMediumBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ongoing uploads.
        /// </summary>
        public static string LAB_OngoingUploads {
            get {
                return ResourceManager.GetString("LAB_OngoingUploads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string LAB_Open {
            get {
                return ResourceManager.GetString("LAB_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open .bc.
        /// </summary>
        public static string LAB_OpenBcC {
            get {
                return ResourceManager.GetString("LAB_OpenBcC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open BcDrive.
        /// </summary>
        public static string LAB_OpenBcDrive {
            get {
                return ResourceManager.GetString("LAB_OpenBcDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Rentevia.
        /// </summary>
        public static string LAB_OpenRentevia {
            get {
                return ResourceManager.GetString("LAB_OpenRentevia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open .bckey.
        /// </summary>
        public static string LAB_OpenDotBcKeyFile {
            get {
                return ResourceManager.GetString("LAB_OpenDotBcKeyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opened %PIPE%1.
        /// </summary>
        public static string LAB_Opened_PIPE_X {
            get {
                return ResourceManager.GetString("LAB_Opened_PIPE_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open file.
        /// </summary>
        public static string LAB_OpenFile {
            get {
                return ResourceManager.GetString("LAB_OpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open %PIPE%1.
        /// </summary>
        public static string LAB_OpenFileX {
            get {
                return ResourceManager.GetString("LAB_OpenFileX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open in another app.
        /// </summary>
        public static string LAB_OpenInAnotherApp {
            get {
                return ResourceManager.GetString("LAB_OpenInAnotherApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open indexing options.
        /// </summary>
        public static string LAB_OpenIndexingOptions {
            get {
                return ResourceManager.GetString("LAB_OpenIndexingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open keyfile.
        /// </summary>
        public static string LAB_OpenKeyFile {
            get {
                return ResourceManager.GetString("LAB_OpenKeyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open location.
        /// </summary>
        public static string LAB_OpenLocation {
            get {
                return ResourceManager.GetString("LAB_OpenLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open preferences.
        /// </summary>
        public static string LAB_OpenPreferences {
            get {
                return ResourceManager.GetString("LAB_OpenPreferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Privacy preferences.
        /// </summary>
        public static string LAB_OpenPrivacyPreferences_OSX {
            get {
                return ResourceManager.GetString("LAB_OpenPrivacyPreferences_OSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Security settings.
        /// </summary>
        public static string LAB_OpenSecuritySettings {
            get {
                return ResourceManager.GetString("LAB_OpenSecuritySettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open source licenses.
        /// </summary>
        public static string LAB_OpenSourceLicenses {
            get {
                return ResourceManager.GetString("LAB_OpenSourceLicenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open System Preferences.
        /// </summary>
        public static string LAB_OpenSystemPreferences_CAPS {
            get {
                return ResourceManager.GetString("LAB_OpenSystemPreferences_CAPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation cancelled.
        /// </summary>
        public static string LAB_OperationCancelled {
            get {
                return ResourceManager.GetString("LAB_OperationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation failed.
        /// </summary>
        public static string LAB_OperationFailed {
            get {
                return ResourceManager.GetString("LAB_OperationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation failed. Please retry later.
        /// </summary>
        public static string LAB_OperationFailedPleaseRetryLater {
            get {
                return ResourceManager.GetString("LAB_OperationFailedPleaseRetryLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation %PIPE%1 not supported by provider.
        /// </summary>
        public static string LAB_OperationNotSupportedByProviderX {
            get {
                return ResourceManager.GetString("LAB_OperationNotSupportedByProviderX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation successfull.
        /// </summary>
        public static string LAB_OperationSuccessfull {
            get {
                return ResourceManager.GetString("LAB_OperationSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to or.
        /// </summary>
        public static string LAB_Or_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Or_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Or use a different method.
        /// </summary>
        public static string LAB_OrUseADifferentMethod_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_OrUseADifferentMethod_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OSXFUSE (Applications &gt; Smartmontools).
        /// </summary>
        public static string LAB_OSXFUSEApplications {
            get {
                return ResourceManager.GetString("LAB_OSXFUSEApplications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string LAB_Other {
            get {
                return ResourceManager.GetString("LAB_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other app.
        /// </summary>
        public static string LAB_OtherApp {
            get {
                return ResourceManager.GetString("LAB_OtherApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outdated file format.
        /// </summary>
        public static string LAB_OutdatedFileFormat {
            get {
                return ResourceManager.GetString("LAB_OutdatedFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite.
        /// </summary>
        public static string LAB_Overwrite {
            get {
                return ResourceManager.GetString("LAB_Overwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite the existing data..
        /// </summary>
        public static string LAB_OverwriteExisting {
            get {
                return ResourceManager.GetString("LAB_OverwriteExisting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAC.
        /// </summary>
        public static string LAB_PAC {
            get {
                return ResourceManager.GetString("LAB_PAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pages.
        /// </summary>
        public static string LAB_Pages {
            get {
                return ResourceManager.GetString("LAB_Pages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent folder.
        /// </summary>
        public static string LAB_ParentFolder {
            get {
                return ResourceManager.GetString("LAB_ParentFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partially completed.
        /// </summary>
        public static string LAB_PartiallyCompleted {
            get {
                return ResourceManager.GetString("LAB_PartiallyCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string LAB_Password {
            get {
                return ResourceManager.GetString("LAB_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password:.
        /// </summary>
        public static string LAB_Password_COLON {
            get {
                return ResourceManager.GetString("LAB_Password_COLON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to password.
        /// </summary>
        public static string LAB_Password_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Password_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password manager.
        /// </summary>
        public static string LAB_PasswordManager {
            get {
                return ResourceManager.GetString("LAB_PasswordManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password protection.
        /// </summary>
        public static string LAB_PasswordProtection {
            get {
                return ResourceManager.GetString("LAB_PasswordProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password protection must be DISABLED in Rentevia Preferences..
        /// </summary>
        public static string LAB_PasswordProtectionMustBeDisabled {
            get {
                return ResourceManager.GetString("LAB_PasswordProtectionMustBeDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password protection must be ENABLED in Rentevia Preferences..
        /// </summary>
        public static string LAB_PasswordProtectionMustBeEnabled {
            get {
                return ResourceManager.GetString("LAB_PasswordProtectionMustBeEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string LAB_Paste {
            get {
                return ResourceManager.GetString("LAB_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string LAB_Path {
            get {
                return ResourceManager.GetString("LAB_Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path is too long.
        /// </summary>
        public static string LAB_PathIsTooLong {
            get {
                return ResourceManager.GetString("LAB_PathIsTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to path to location.
        /// </summary>
        public static string LAB_PathToLocation_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_PathToLocation_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF.
        /// </summary>
        public static string LAB_PDF {
            get {
                return ResourceManager.GetString("LAB_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission denied.
        /// </summary>
        public static string LAB_PermissionDenied {
            get {
                return ResourceManager.GetString("LAB_PermissionDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission management.
        /// </summary>
        public static string LAB_PermissionMGMT {
            get {
                return ResourceManager.GetString("LAB_PermissionMGMT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permissions:.
        /// </summary>
        public static string LAB_Permissions_COLON {
            get {
                return ResourceManager.GetString("LAB_Permissions_COLON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permissions denied.
        /// </summary>
        public static string LAB_PermissionsDenied {
            get {
                return ResourceManager.GetString("LAB_PermissionsDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permissions granted.
        /// </summary>
        public static string LAB_PermissionsGranted {
            get {
                return ResourceManager.GetString("LAB_PermissionsGranted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permissions for the Microsoft Teams provider were modifiedPlease check the provider settings..
        /// </summary>
        public static string LAB_PermissionsModifiedMicrosoftTeams {
            get {
                return ResourceManager.GetString("LAB_PermissionsModifiedMicrosoftTeams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal.
        /// </summary>
        public static string LAB_Personal {
            get {
                return ResourceManager.GetString("LAB_Personal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal&apos;s features.
        /// </summary>
        public static string LAB_Personal_Features {
            get {
                return ResourceManager.GetString("LAB_Personal_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal plan.
        /// </summary>
        public static string LAB_PersonalPlanTitle {
            get {
                return ResourceManager.GetString("LAB_PersonalPlanTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  per month.
        /// </summary>
        public static string LAB_PersonalPrice {
            get {
                return ResourceManager.GetString("LAB_PersonalPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to /year.
        /// </summary>
        public static string LAB_PerYear_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_PerYear_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Photoshop.
        /// </summary>
        public static string LAB_Photoshop {
            get {
                return ResourceManager.GetString("LAB_Photoshop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PHP.
        /// </summary>
        public static string LAB_Php_CAPS {
            get {
                return ResourceManager.GetString("LAB_Php_CAPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PIN.
        /// </summary>
        public static string LAB_PIN {
            get {
                return ResourceManager.GetString("LAB_PIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0.
        /// </summary>
        public static string LAB_PIN_0 {
            get {
                return ResourceManager.GetString("LAB_PIN_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1.
        /// </summary>
        public static string LAB_PIN_1 {
            get {
                return ResourceManager.GetString("LAB_PIN_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2.
        /// </summary>
        public static string LAB_PIN_2 {
            get {
                return ResourceManager.GetString("LAB_PIN_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3.
        /// </summary>
        public static string LAB_PIN_3 {
            get {
                return ResourceManager.GetString("LAB_PIN_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 4.
        /// </summary>
        public static string LAB_PIN_4 {
            get {
                return ResourceManager.GetString("LAB_PIN_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5.
        /// </summary>
        public static string LAB_PIN_5 {
            get {
                return ResourceManager.GetString("LAB_PIN_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 6.
        /// </summary>
        public static string LAB_PIN_6 {
            get {
                return ResourceManager.GetString("LAB_PIN_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 7.
        /// </summary>
        public static string LAB_PIN_7 {
            get {
                return ResourceManager.GetString("LAB_PIN_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 8.
        /// </summary>
        public static string LAB_PIN_8 {
            get {
                return ResourceManager.GetString("LAB_PIN_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 9.
        /// </summary>
        public static string LAB_PIN_9 {
            get {
                return ResourceManager.GetString("LAB_PIN_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PIN protection.
        /// </summary>
        public static string LAB_PINProtection {
            get {
                return ResourceManager.GetString("LAB_PINProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plaintext.
        /// </summary>
        public static string LAB_Plaintext {
            get {
                return ResourceManager.GetString("LAB_Plaintext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plaintext and mixed state.
        /// </summary>
        public static string LAB_PlaintextAndMixedState {
            get {
                return ResourceManager.GetString("LAB_PlaintextAndMixedState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plaintext and online only.
        /// </summary>
        public static string LAB_PlaintextAndOnlineOnly {
            get {
                return ResourceManager.GetString("LAB_PlaintextAndOnlineOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plaintext cache.
        /// </summary>
        public static string LAB_PlaintextCache {
            get {
                return ResourceManager.GetString("LAB_PlaintextCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plan.
        /// </summary>
        public static string LAB_Plan {
            get {
                return ResourceManager.GetString("LAB_Plan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        public static string LAB_Play {
            get {
                return ResourceManager.GetString("LAB_Play", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your Egnyte domain:.
        /// </summary>
        public static string LAB_PleaseEnterYourEgnyteDomain {
            get {
                return ResourceManager.GetString("LAB_PleaseEnterYourEgnyteDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please login.
        /// </summary>
        public static string LAB_PleaseLogin {
            get {
                return ResourceManager.GetString("LAB_PleaseLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide the required information.
        /// </summary>
        public static string LAB_PleaseProvideTheRequiredInformation {
            get {
                return ResourceManager.GetString("LAB_PleaseProvideTheRequiredInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Policy restriction.
        /// </summary>
        public static string LAB_PolicyRestriction {
            get {
                return ResourceManager.GetString("LAB_PolicyRestriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string LAB_Port {
            get {
                return ResourceManager.GetString("LAB_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferences.
        /// </summary>
        public static string LAB_Preferences {
            get {
                return ResourceManager.GetString("LAB_Preferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing..
        /// </summary>
        public static string LAB_Preparing {
            get {
                return ResourceManager.GetString("LAB_Preparing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview failed.
        /// </summary>
        public static string LAB_PreviewFailed {
            get {
                return ResourceManager.GetString("LAB_PreviewFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Priority.
        /// </summary>
        public static string LAB_Priority {
            get {
                return ResourceManager.GetString("LAB_Priority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Privacy.
        /// </summary>
        public static string LAB_Privacy {
            get {
                return ResourceManager.GetString("LAB_Privacy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Privacy policy.
        /// </summary>
        public static string LAB_PrivacyPolicy {
            get {
                return ResourceManager.GetString("LAB_PrivacyPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private key.
        /// </summary>
        public static string LAB_PrivateKey {
            get {
                return ResourceManager.GetString("LAB_PrivateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process.
        /// </summary>
        public static string LAB_Process {
            get {
                return ResourceManager.GetString("LAB_Process", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing %PIPE% &apos;%1&apos; ...
        /// </summary>
        public static string LAB_ProcessingX {
            get {
                return ResourceManager.GetString("LAB_ProcessingX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program %PIPE%1.
        /// </summary>
        public static string LAB_ProgramX {
            get {
                return ResourceManager.GetString("LAB_ProgramX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provided name has not supported suffix.
        /// </summary>
        public static string LAB_ProvidedNameHasNotSupportedSuffix {
            get {
                return ResourceManager.GetString("LAB_ProvidedNameHasNotSupportedSuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider.
        /// </summary>
        public static string LAB_Provider {
            get {
                return ResourceManager.GetString("LAB_Provider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amazon CloudDrive.
        /// </summary>
        public static string LAB_PROVIDER_Amazon_CloudDrive {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Amazon_CloudDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amazon S3.
        /// </summary>
        public static string LAB_PROVIDER_Amazon_S3 {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Amazon_S3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Box.com.
        /// </summary>
        public static string LAB_PROVIDER_Box {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Box", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider.
        /// </summary>
        public static string LAB_Provider_CAPS {
            get {
                return ResourceManager.GetString("LAB_Provider_CAPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CloudMe.
        /// </summary>
        public static string LAB_PROVIDER_CloudMe {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_CloudMe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CloudSafe.
        /// </summary>
        public static string LAB_PROVIDER_CloudSafe {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_CloudSafe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COPY.
        /// </summary>
        public static string LAB_PROVIDER_Copy {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cubby.
        /// </summary>
        public static string LAB_PROVIDER_Cubby {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Cubby", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dropbox.
        /// </summary>
        public static string LAB_PROVIDER_Dropbox {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Dropbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Egnyte.
        /// </summary>
        public static string LAB_PROVIDER_Egnyte {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Egnyte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filespots.
        /// </summary>
        public static string LAB_PROVIDER_Filespots {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Filespots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Google Drive.
        /// </summary>
        public static string LAB_PROVIDER_GDrive {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_GDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GMX.
        /// </summary>
        public static string LAB_PROVIDER_GMX {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_GMX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GrauData.
        /// </summary>
        public static string LAB_PROVIDER_GrauData {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_GrauData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HiDrive.
        /// </summary>
        public static string LAB_PROVIDER_HiDrive {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_HiDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HubiC.
        /// </summary>
        public static string LAB_PROVIDER_HubiC {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_HubiC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IONOS Cloud.
        /// </summary>
        public static string LAB_PROVIDER_Ionos {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Ionos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leitz.cloud.
        /// </summary>
        public static string LAB_PROVIDER_LeitzCloud {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_LeitzCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Livedrive.
        /// </summary>
        public static string LAB_PROVIDER_Livedrive {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Livedrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local/External.
        /// </summary>
        public static string LAB_PROVIDER_Local {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local/External (Advanced).
        /// </summary>
        public static string LAB_PROVIDER_LocalAdv {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_LocalAdv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MagentaCloud.
        /// </summary>
        public static string LAB_PROVIDER_MagentaCloud {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_MagentaCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mailbox.
        /// </summary>
        public static string LAB_PROVIDER_Mailbox {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Mailbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail.ru Sila.
        /// </summary>
        public static string LAB_PROVIDER_MailRuHotbox {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_MailRuHotbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Teams.
        /// </summary>
        public static string LAB_PROVIDER_Microsoft_Teams {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Microsoft_Teams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network share/NAS.
        /// </summary>
        public static string LAB_PROVIDER_NetworkShare {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_NetworkShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nextcloud.
        /// </summary>
        public static string LAB_PROVIDER_Nextcloud {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Nextcloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nutstore.
        /// </summary>
        public static string LAB_PROVIDER_Nutstore {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Nutstore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OneDrive.
        /// </summary>
        public static string LAB_PROVIDER_OneDrive {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_OneDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OneDriveBusiness.
        /// </summary>
        public static string LAB_PROVIDER_OneDriveBusiness {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_OneDriveBusiness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ownCloud.
        /// </summary>
        public static string LAB_PROVIDER_OwnCloud {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_OwnCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pCloud.
        /// </summary>
        public static string LAB_PROVIDER_PCloud {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_PCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PS-Mail.
        /// </summary>
        public static string LAB_PROVIDER_PSMail {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_PSMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SharePoint Online.
        /// </summary>
        public static string LAB_PROVIDER_SharePointOnline {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_SharePointOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storegate.
        /// </summary>
        public static string LAB_PROVIDER_Storegate {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Storegate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SugarSync.
        /// </summary>
        public static string LAB_PROVIDER_SugarSync {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_SugarSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Telekom.
        /// </summary>
        public static string LAB_PROVIDER_Telekom {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Telekom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wasabi.
        /// </summary>
        public static string LAB_PROVIDER_Wasabi {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Wasabi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WebDAV (Advanced).
        /// </summary>
        public static string LAB_PROVIDER_WebDavAdv {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_WebDavAdv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web.de.
        /// </summary>
        public static string LAB_PROVIDER_WebDe {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_WebDe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yandex.
        /// </summary>
        public static string LAB_PROVIDER_Yandex {
            get {
                return ResourceManager.GetString("LAB_PROVIDER_Yandex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Providers for everyone.
        /// </summary>
        public static string LAB_ProvidersForEveryone {
            get {
                return ResourceManager.GetString("LAB_ProvidersForEveryone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy.
        /// </summary>
        public static string LAB_Proxy {
            get {
                return ResourceManager.GetString("LAB_Proxy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy server active.
        /// </summary>
        public static string LAB_ProxyActive {
            get {
                return ResourceManager.GetString("LAB_ProxyActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web proxy auto-discovery.
        /// </summary>
        public static string LAB_ProxyAutoDetect {
            get {
                return ResourceManager.GetString("LAB_ProxyAutoDetect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy configuration file.
        /// </summary>
        public static string LAB_ProxyConfigFile {
            get {
                return ResourceManager.GetString("LAB_ProxyConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy connection failed.
        /// 
        ///%1.
        /// </summary>
        public static string LAB_ProxyConnectionFailedX {
            get {
                return ResourceManager.GetString("LAB_ProxyConnectionFailedX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy server inactive.
        /// </summary>
        public static string LAB_ProxyInactive {
            get {
                return ResourceManager.GetString("LAB_ProxyInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Python.
        /// </summary>
        public static string LAB_Python {
            get {
                return ResourceManager.GetString("LAB_Python", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Questions and answers.
        /// </summary>
        public static string LAB_QuestionsAndAnswers {
            get {
                return ResourceManager.GetString("LAB_QuestionsAndAnswers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queued.
        /// </summary>
        public static string LAB_Queued {
            get {
                return ResourceManager.GetString("LAB_Queued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quit.
        /// </summary>
        public static string LAB_Quit {
            get {
                return ResourceManager.GetString("LAB_Quit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quit or uninstall applications.
        /// </summary>
        public static string LAB_QuitOrUninstallApplications {
            get {
                return ResourceManager.GetString("LAB_QuitOrUninstallApplications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quota:.
        /// </summary>
        public static string LAB_Quota_COLON {
            get {
                return ResourceManager.GetString("LAB_Quota_COLON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quota used:.
        /// </summary>
        public static string LAB_QuotaUsed_COLON {
            get {
                return ResourceManager.GetString("LAB_QuotaUsed_COLON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rate Rentevia.
        /// </summary>
        public static string LAB_RateRentevia {
            get {
                return ResourceManager.GetString("LAB_RateRentevia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readonly directory.
        /// </summary>
        public static string LAB_ReadonlyDirectory {
            get {
                return ResourceManager.GetString("LAB_ReadonlyDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ready to start.
        /// </summary>
        public static string LAB_ReadyToStart {
            get {
                return ResourceManager.GetString("LAB_ReadyToStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reauthenticate.
        /// </summary>
        public static string LAB_Reauthenticate {
            get {
                return ResourceManager.GetString("LAB_Reauthenticate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reauthentication.
        /// </summary>
        public static string LAB_Reauthentication {
            get {
                return ResourceManager.GetString("LAB_Reauthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rebuild Spotlight index.
        /// </summary>
        public static string LAB_RebuildSpotlightIndex {
            get {
                return ResourceManager.GetString("LAB_RebuildSpotlightIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent.
        /// </summary>
        public static string LAB_Recent {
            get {
                return ResourceManager.GetString("LAB_Recent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnect.
        /// </summary>
        public static string LAB_Reconnect {
            get {
                return ResourceManager.GetString("LAB_Reconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recycle bin disabled.
        /// </summary>
        public static string LAB_RecycleBinDisabled {
            get {
                return ResourceManager.GetString("LAB_RecycleBinDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refer.
        /// </summary>
        public static string LAB_Refer {
            get {
                return ResourceManager.GetString("LAB_Refer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refer Rentevia.
        /// </summary>
        public static string LAB_ReferRentevia {
            get {
                return ResourceManager.GetString("LAB_ReferRentevia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        public static string LAB_Refresh {
            get {
                return ResourceManager.GetString("LAB_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to refresh.
        /// </summary>
        public static string LAB_Refresh_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Refresh_LOWCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload.
        /// </summary>
        public static string LAB_Reload {
            get {
                return ResourceManager.GetString("LAB_Reload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remember password.
        /// </summary>
        public static string LAB_RememberPassword {
            get {
                return ResourceManager.GetString("LAB_RememberPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remember your password and never change this password..
        /// </summary>
        public static string LAB_RememberYourPassword {
            get {
                return ResourceManager.GetString("LAB_RememberYourPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remount BcDrive.
        /// </summary>
        public static string LAB_RemountBcDrive {
            get {
                return ResourceManager.GetString("LAB_RemountBcDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removable device.
        /// </summary>
        public static string LAB_RemovableDevice {
            get {
                return ResourceManager.GetString("LAB_RemovableDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removable disk.
        /// </summary>
        public static string LAB_RemovableDisk {
            get {
                return ResourceManager.GetString("LAB_RemovableDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string LAB_Remove {
            get {
                return ResourceManager.GetString("LAB_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string LAB_Remove_Favorites {
            get {
                return ResourceManager.GetString("LAB_Remove_Favorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove all favorites.
        /// </summary>
        public static string LAB_RemoveAllFavorites {
            get {
                return ResourceManager.GetString("LAB_RemoveAllFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from device.
        /// </summary>
        public static string LAB_RemoveFromDevice {
            get {
                return ResourceManager.GetString("LAB_RemoveFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from favorites.
        /// </summary>
        public static string LAB_RemoveFromFavorites {
            get {
                return ResourceManager.GetString("LAB_RemoveFromFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove location.
        /// </summary>
        public static string LAB_RemoveLocation {
            get {
                return ResourceManager.GetString("LAB_RemoveLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove member from group.
        /// </summary>
        public static string LAB_RemoveMemberFromGroup {
            get {
                return ResourceManager.GetString("LAB_RemoveMemberFromGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove PIN unlock.
        /// </summary>
        public static string LAB_RemovePinUnlock {
            get {
                return ResourceManager.GetString("LAB_RemovePinUnlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove provider.
        /// </summary>
        public static string LAB_RemoveProvider {
            get {
                return ResourceManager.GetString("LAB_RemoveProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove %PIPE%1 from favorites.
        /// </summary>
        public static string LAB_RemoveXFromFavorites {
            get {
                return ResourceManager.GetString("LAB_RemoveXFromFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string LAB_Rename {
            get {
                return ResourceManager.GetString("LAB_Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Renaming failed.
        /// </summary>
        public static string LAB_RenameFailed {
            get {
                return ResourceManager.GetString("LAB_RenameFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename file.
        /// </summary>
        public static string LAB_RenameFile {
            get {
                return ResourceManager.GetString("LAB_RenameFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename group.
        /// </summary>
        public static string LAB_RenameGroup {
            get {
                return ResourceManager.GetString("LAB_RenameGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename item %PIPE% &apos;%1&apos; to &apos;%2&apos;.
        /// </summary>
        public static string LAB_RenameItemXToY {
            get {
                return ResourceManager.GetString("LAB_RenameItemXToY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename to %PIPE%1.
        /// </summary>
        public static string LAB_RenameToX {
            get {
                return ResourceManager.GetString("LAB_RenameToX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Renaming failed.
        ///
        ///Please retry later..
        /// </summary>
        public static string LAB_RenamingFailed {
            get {
                return ResourceManager.GetString("LAB_RenamingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repair.
        /// </summary>
        public static string LAB_Repair {
            get {
                return ResourceManager.GetString("LAB_Repair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reparenting between storages is not supported.
        /// </summary>
        public static string LAB_ReparentBetweenStoragesNotSupported {
            get {
                return ResourceManager.GetString("LAB_ReparentBetweenStoragesNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace all %PIPE%1.
        /// </summary>
        public static string LAB_ReplaceAllX {
            get {
                return ResourceManager.GetString("LAB_ReplaceAllX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace file.
        /// </summary>
        public static string LAB_ReplaceFile {
            get {
                return ResourceManager.GetString("LAB_ReplaceFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requested process doesn&apos;t exist anymore.
        /// </summary>
        public static string LAB_RequestedProcessDoesntExist {
            get {
                return ResourceManager.GetString("LAB_RequestedProcessDoesntExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Feature.
        /// </summary>
        public static string LAB_RequestFeature {
            get {
                return ResourceManager.GetString("LAB_RequestFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Require.
        /// </summary>
        public static string LAB_Require {
            get {
                return ResourceManager.GetString("LAB_Require", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required component crashed.
        ///
        ///Please reinstall Rentevia. .
        /// </summary>
        public static string LAB_RequiredComponentCrashed {
            get {
                return ResourceManager.GetString("LAB_RequiredComponentCrashed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required component missing
        ///
        ///Please reinstall Rentevia. .
        /// </summary>
        public static string LAB_RequiredComponentMissing {
            get {
                return ResourceManager.GetString("LAB_RequiredComponentMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required component outdated.
        /// 
        ///Please reinstall Rentevia..
        /// </summary>
        public static string LAB_RequiredComponentOutdated {
            get {
                return ResourceManager.GetString("LAB_RequiredComponentOutdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Require protection.
        /// </summary>
        public static string LAB_RequireProtection {
            get {
                return ResourceManager.GetString("LAB_RequireProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Require turned off battery optimization.
        /// </summary>
        public static string LAB_RequireTurnedOffBatteryOptimization {
            get {
                return ResourceManager.GetString("LAB_RequireTurnedOffBatteryOptimization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Require Wi-Fi connection.
        /// </summary>
        public static string LAB_RequireWifiConnection {
            get {
                return ResourceManager.GetString("LAB_RequireWifiConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset app.
        /// </summary>
        public static string LAB_ResetApp {
            get {
                return ResourceManager.GetString("LAB_ResetApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset app after 3 false attempts.
        /// </summary>
        public static string LAB_ResetAppAfter3Attempts {
            get {
                return ResourceManager.GetString("LAB_ResetAppAfter3Attempts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Rentevia to factory settings.
        /// </summary>
        public static string LAB_ResetBCToFactorySettings {
            get {
                return ResourceManager.GetString("LAB_ResetBCToFactorySettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset custom certificates.
        /// </summary>
        public static string LAB_ResetCustomCertificates {
            get {
                return ResourceManager.GetString("LAB_ResetCustomCertificates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolve name conflicts.
        /// </summary>
        public static string LAB_ResolveNameConflicts {
            get {
                return ResourceManager.GetString("LAB_ResolveNameConflicts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Responsible to manage your key.
        /// </summary>
        public static string LAB_Responsible_to_manage_your_key {
            get {
                return ResourceManager.GetString("LAB_Responsible_to_manage_your_key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Rentevia.
        /// </summary>
        public static string LAB_RestartRentevia {
            get {
                return ResourceManager.GetString("LAB_RestartRentevia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart computer now.
        /// </summary>
        public static string LAB_RestartComputerNow {
            get {
                return ResourceManager.GetString("LAB_RestartComputerNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string LAB_Restore {
            get {
                return ResourceManager.GetString("LAB_Restore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restriction.
        /// </summary>
        public static string LAB_Restriction {
            get {
                return ResourceManager.GetString("LAB_Restriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restriction for free accounts.
        /// </summary>
        public static string LAB_RestrictionForFreeAccounts {
            get {
                return ResourceManager.GetString("LAB_RestrictionForFreeAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restriction for personal accounts.
        /// </summary>
        public static string LAB_RestrictionForPersonalAccounts {
            get {
                return ResourceManager.GetString("LAB_RestrictionForPersonalAccounts", resourceCulture);
            }
        }
    }
}
