namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        public static string LAB_GoToSettings {
            get {
                return ResourceManager.GetString("LAB_GoToSettings", resourceCulture);
            }
        }
        
        public static string LAB_GrantAccess {
            get {
                return ResourceManager.GetString("LAB_GrantAccess", resourceCulture);
            }
        }
        
        public static string LAB_GrantAccessToGroup {
            get {
                return ResourceManager.GetString("LAB_GrantAccessToGroup", resourceCulture);
            }
        }
        
        public static string LAB_GrantAccessToUser {
            get {
                return ResourceManager.GetString("LAB_GrantAccessToUser", resourceCulture);
            }
        }
        
        public static string LAB_GrantGroupOwnership {
            get {
                return ResourceManager.GetString("LAB_GrantGroupOwnership", resourceCulture);
            }
        }
        
        public static string LAB_GrantOthersAccessToEncryptedFiles {
            get {
                return ResourceManager.GetString("LAB_GrantOthersAccessToEncryptedFiles", resourceCulture);
            }
        }
        
        public static string LAB_GrantPermissions {
            get {
                return ResourceManager.GetString("LAB_GrantPermissions", resourceCulture);
            }
        }
        
        public static string LAB_Grid {
            get {
                return ResourceManager.GetString("LAB_Grid", resourceCulture);
            }
        }
        
        public static string LAB_GroupMembers {
            get {
                return ResourceManager.GetString("LAB_GroupMembers", resourceCulture);
            }
        }
        
        public static string LAB_Groups {
            get {
                return ResourceManager.GetString("LAB_Groups", resourceCulture);
            }
        }
        
        public static string LAB_HeavyweightSecurityStandard {
            get {
                return ResourceManager.GetString("LAB_HeavyweightSecurityStandard", resourceCulture);
            }
        }
        
        public static string LAB_Help {
            get {
                return ResourceManager.GetString("LAB_Help", resourceCulture);
            }
        }
        
        public static string LAB_HelpPages {
            get {
                return ResourceManager.GetString("LAB_HelpPages", resourceCulture);
            }
        }
        
        public static string LAB_Hide {
            get {
                return ResourceManager.GetString("LAB_Hide", resourceCulture);
            }
        }
        
        public static string LAB_HideAdvancedSettings {
            get {
                return ResourceManager.GetString("LAB_HideAdvancedSettings", resourceCulture);
            }
        }
        
        public static string LAB_HideFilesFoldersWithNonDecryptableNames {
            get {
                return ResourceManager.GetString("LAB_HideFilesFoldersWithNonDecryptableNames", resourceCulture);
            }
        }
        
        public static string LAB_HideSystemFiles {
            get {
                return ResourceManager.GetString("LAB_HideSystemFiles", resourceCulture);
            }
        }
        
        public static string LAB_HighDPI {
            get {
                return ResourceManager.GetString("LAB_HighDPI", resourceCulture);
            }
        }
        
        public static string LAB_HighPerformanceMode {
            get {
                return ResourceManager.GetString("LAB_HighPerformanceMode", resourceCulture);
            }
        }
        
        public static string LAB_Host {
            get {
                return ResourceManager.GetString("LAB_Host", resourceCulture);
            }
        }
        
        public static string LAB_hour_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_hour_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_hours_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_hours_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_HowRenteviaWorks {
            get {
                return ResourceManager.GetString("LAB_HowRenteviaWorks", resourceCulture);
            }
        }
        
        public static string LAB_HowToDownload {
            get {
                return ResourceManager.GetString("LAB_HowToDownload", resourceCulture);
            }
        }
        
        public static string LAB_HowToUpload {
            get {
                return ResourceManager.GetString("LAB_HowToUpload", resourceCulture);
            }
        }
        
        public static string LAB_HTTP {
            get {
                return ResourceManager.GetString("LAB_HTTP", resourceCulture);
            }
        }
        
        public static string LAB_HttpConnectionsNotAvailable {
            get {
                return ResourceManager.GetString("LAB_HttpConnectionsNotAvailable", resourceCulture);
            }
        }
        
        public static string LAB_HTTPS {
            get {
                return ResourceManager.GetString("LAB_HTTPS", resourceCulture);
            }
        }
        
        public static string LAB_Httpsexamplecomremotephpwebdav {
            get {
                return ResourceManager.GetString("LAB_Httpsexamplecomremotephpwebdav", resourceCulture);
            }
        }
        
        public static string LAB_Httpsexamplesharepointcomsitesexample {
            get {
                return ResourceManager.GetString("LAB_Httpsexamplesharepointcomsitesexample", resourceCulture);
            }
        }
        
        public static string LAB_Icloud {
            get {
                return ResourceManager.GetString("LAB_Icloud", resourceCulture);
            }
        }
        
        public static string LAB_IcloudDriveMacAndPcOnly {
            get {
                return ResourceManager.GetString("LAB_IcloudDriveMacAndPcOnly", resourceCulture);
            }
        }
        
        public static string LAB_IcloudHasAlreadyBeenAdded {
            get {
                return ResourceManager.GetString("LAB_IcloudHasAlreadyBeenAdded", resourceCulture);
            }
        }
        
        public static string LAB_IdentityVerification {
            get {
                return ResourceManager.GetString("LAB_IdentityVerification", resourceCulture);
            }
        }
        
        public static string LAB_Ignore {
            get {
                return ResourceManager.GetString("LAB_Ignore", resourceCulture);
            }
        }
        
        public static string LAB_IllegalName {
            get {
                return ResourceManager.GetString("LAB_IllegalName", resourceCulture);
            }
        }
        
        public static string LAB_Illustrator {
            get {
                return ResourceManager.GetString("LAB_Illustrator", resourceCulture);
            }
        }
        
        public static string LAB_Image {
            get {
                return ResourceManager.GetString("LAB_Image", resourceCulture);
            }
        }
        
        public static string LAB_Images {
            get {
                return ResourceManager.GetString("LAB_Images", resourceCulture);
            }
        }
        
        public static string LAB_Immediately {
            get {
                return ResourceManager.GetString("LAB_Immediately", resourceCulture);
            }
        }
        
        public static string LAB_Import {
            get {
                return ResourceManager.GetString("LAB_Import", resourceCulture);
            }
        }
        
        public static string LAB_ImportBccFolders {
            get {
                return ResourceManager.GetString("LAB_ImportBccFolders", resourceCulture);
            }
        }
        
        public static string LAB_ImportFailed {
            get {
                return ResourceManager.GetString("LAB_ImportFailed", resourceCulture);
            }
        }
        
        public static string LAB_ImportKeyFile {
            get {
                return ResourceManager.GetString("LAB_ImportKeyFile", resourceCulture);
            }
        }
        
        public static string LAB_ImportKeyFileAnyTime {
            get {
                return ResourceManager.GetString("LAB_ImportKeyFileAnyTime", resourceCulture);
            }
        }
        
        public static string LAB_ImportLicense {
            get {
                return ResourceManager.GetString("LAB_ImportLicense", resourceCulture);
            }
        }
        
        public static string LAB_ImportLicense_CAPS {
            get {
                return ResourceManager.GetString("LAB_ImportLicense_CAPS", resourceCulture);
            }
        }
        
        public static string LAB_ImportSucessful {
            get {
                return ResourceManager.GetString("LAB_ImportSucessful", resourceCulture);
            }
        }
        
        public static string LAB_Imprint {
            get {
                return ResourceManager.GetString("LAB_Imprint", resourceCulture);
            }
        }
        
        public static string LAB_ImproveIcloudSecurity {
            get {
                return ResourceManager.GetString("LAB_ImproveIcloudSecurity", resourceCulture);
            }
        }
        
        public static string LAB_ImproveYourWorkflow {
            get {
                return ResourceManager.GetString("LAB_ImproveYourWorkflow", resourceCulture);
            }
        }
        
        public static string LAB_IncompatibilityWithBitdefender {
            get {
                return ResourceManager.GetString("LAB_IncompatibilityWithBitdefender", resourceCulture);
            }
        }
        
        public static string LAB_IncompatibilityWithVirusbarrier {
            get {
                return ResourceManager.GetString("LAB_IncompatibilityWithVirusbarrier", resourceCulture);
            }
        }
        
        public static string LAB_IncompatibleProvider {
            get {
                return ResourceManager.GetString("LAB_IncompatibleProvider", resourceCulture);
            }
        }
        
        public static string LAB_IncompatibleProviderMessage {
            get {
                return ResourceManager.GetString("LAB_IncompatibleProviderMessage", resourceCulture);
            }
        }
        
        public static string LAB_Indesign {
            get {
                return ResourceManager.GetString("LAB_Indesign", resourceCulture);
            }
        }
        
        public static string LAB_IndeterminateProgress {
            get {
                return ResourceManager.GetString("LAB_IndeterminateProgress", resourceCulture);
            }
        }
        
        public static string LAB_InProgress {
            get {
                return ResourceManager.GetString("LAB_InProgress", resourceCulture);
            }
        }
        
        public static string LAB_InsertWithinParentFolder {
            get {
                return ResourceManager.GetString("LAB_InsertWithinParentFolder", resourceCulture);
            }
        }
        
        public static string LAB_InstallationCancelled {
            get {
                return ResourceManager.GetString("LAB_InstallationCancelled", resourceCulture);
            }
        }
        
        public static string LAB_InstallationFailed {
            get {
                return ResourceManager.GetString("LAB_InstallationFailed", resourceCulture);
            }
        }
        
        public static string LAB_InstallingCBFS {
            get {
                return ResourceManager.GetString("LAB_InstallingCBFS", resourceCulture);
            }
        }
        
        public static string LAB_InstantHighBattery {
            get {
                return ResourceManager.GetString("LAB_InstantHighBattery", resourceCulture);
            }
        }
        
        public static string LAB_InsufficientLicense {
            get {
                return ResourceManager.GetString("LAB_InsufficientLicense", resourceCulture);
            }
        }
        
        public static string LAB_InsufficientPermissions {
            get {
                return ResourceManager.GetString("LAB_InsufficientPermissions", resourceCulture);
            }
        }
        
        public static string LAB_InternetConnectionRequired {
            get {
                return ResourceManager.GetString("LAB_InternetConnectionRequired", resourceCulture);
            }
        }
        
        public static string LAB_InternetLinksAreNotAllowed {
            get {
                return ResourceManager.GetString("LAB_InternetLinksAreNotAllowed", resourceCulture);
            }
        }
        
        public static string LAB_InvalidBlockSize {
            get {
                return ResourceManager.GetString("LAB_InvalidBlockSize", resourceCulture);
            }
        }
        
        public static string LAB_InvalidEmailAddress {
            get {
                return ResourceManager.GetString("LAB_InvalidEmailAddress", resourceCulture);
            }
        }
        
        public static string LAB_InvalidLicense {
            get {
                return ResourceManager.GetString("LAB_InvalidLicense", resourceCulture);
            }
        }
        
        public static string LAB_InvalidLocation {
            get {
                return ResourceManager.GetString("LAB_InvalidLocation", resourceCulture);
            }
        }
        
        public static string LAB_InvalidPermissions {
            get {
                return ResourceManager.GetString("LAB_InvalidPermissions", resourceCulture);
            }
        }
        
        public static string LAB_InvalidProxyConfiguration {
            get {
                return ResourceManager.GetString("LAB_InvalidProxyConfiguration", resourceCulture);
            }
        }
        
        public static string LAB_Item {
            get {
                return ResourceManager.GetString("LAB_Item", resourceCulture);
            }
        }
        
        public static string LAB_ItemCouldNotBeCreated {
            get {
                return ResourceManager.GetString("LAB_ItemCouldNotBeCreated", resourceCulture);
            }
        }
        
        public static string LAB_ItemNotFound {
            get {
                return ResourceManager.GetString("LAB_ItemNotFound", resourceCulture);
            }
        }
        
        public static string LAB_Items {
            get {
                return ResourceManager.GetString("LAB_Items", resourceCulture);
            }
        }
        
        public static string LAB_ItemXMustBeDownloadedBeforeYouCanContinue {
            get {
                return ResourceManager.GetString("LAB_ItemXMustBeDownloadedBeforeYouCanContinue", resourceCulture);
            }
        }
        
        public static string Lab_IWantToUseLocalAccount {
            get {
                return ResourceManager.GetString("LAB_IWantToUseLocalAccount", resourceCulture);
            }
        }
        
        public static string LAB_January {
            get {
                return ResourceManager.GetString("LAB_January", resourceCulture);
            }
        }
        
        public static string LAB_Java {
            get {
                return ResourceManager.GetString("LAB_Java", resourceCulture);
            }
        }
        
        public static string LAB_Javascript {
            get {
                return ResourceManager.GetString("LAB_Javascript", resourceCulture);
            }
        }
        
        public static string LAB_JuggleYourFiles {
            get {
                return ResourceManager.GetString("LAB_JuggleYourFiles", resourceCulture);
            }
        }
        
        public static string LAB_July {
            get {
                return ResourceManager.GetString("LAB_July", resourceCulture);
            }
        }
        
        public static string LAB_June {
            get {
                return ResourceManager.GetString("LAB_June", resourceCulture);
            }
        }
        
        public static string LAB_KeyFile {
            get {
                return ResourceManager.GetString("LAB_KeyFile", resourceCulture);
            }
        }
        
        public static string LAB_KeyFile_COLON {
            get {
                return ResourceManager.GetString("LAB_KeyFile_COLON", resourceCulture);
            }
        }
        
        public static string LAB_KeyFileExists {
            get {
                return ResourceManager.GetString("LAB_KeyFileExists", resourceCulture);
            }
        }
        
        public static string LAB_KeyFileName {
            get {
                return ResourceManager.GetString("LAB_KeyFileName", resourceCulture);
            }
        }
        
        public static string LAB_KeyFileName_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_KeyFileName_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_KeyFileX {
            get {
                return ResourceManager.GetString("LAB_KeyFileX", resourceCulture);
            }
        }
        
        public static string LAB_Keynote {
            get {
                return ResourceManager.GetString("LAB_Keynote", resourceCulture);
            }
        }
        
        public static string LAB_Keys_secured_with_password {
            get {
                return ResourceManager.GetString("LAB_Keys_secured_with_password", resourceCulture);
            }
        }
        
        public static string LAB_KeysStoredEncryptedWithPassword {
            get {
                return ResourceManager.GetString("LAB_KeysStoredEncryptedWithPassword", resourceCulture);
            }
        }
        
        public static string LAB_KnowledgeBase {
            get {
                return ResourceManager.GetString("LAB_KnowledgeBase", resourceCulture);
            }
        }
        
        public static string LAB_KnowWhatIsSecure {
            get {
                return ResourceManager.GetString("LAB_KnowWhatIsSecure", resourceCulture);
            }
        }
        
        public static string LAB_LabelOfBcDrive {
            get {
                return ResourceManager.GetString("LAB_LabelOfBcDrive", resourceCulture);
            }
        }
        
        public static string LAB_Language {
            get {
                return ResourceManager.GetString("LAB_Language", resourceCulture);
            }
        }
        
        public static string LAB_LanguageChanged {
            get {
                return ResourceManager.GetString("LAB_LanguageChanged", resourceCulture);
            }
        }
        
        public static string LAB_Last2Weeks {
            get {
                return ResourceManager.GetString("LAB_Last2Weeks", resourceCulture);
            }
        }
        
        public static string LAB_LastCheckedX {
            get {
                return ResourceManager.GetString("LAB_LastCheckedX", resourceCulture);
            }
        }
        
        public static string LAB_LastCheckWasOn {
            get {
                return ResourceManager.GetString("LAB_LastCheckWasOn", resourceCulture);
            }
        }
        
        public static string LAB_LastCheckWasOnX {
            get {
                return ResourceManager.GetString("LAB_LastCheckWasOnX", resourceCulture);
            }
        }
        
        public static string LAB_LastModified {
            get {
                return ResourceManager.GetString("LAB_LastModified", resourceCulture);
            }
        }
        
        public static string LAB_LastMonth {
            get {
                return ResourceManager.GetString("LAB_LastMonth", resourceCulture);
            }
        }
        
        public static string LAB_LastName {
            get {
                return ResourceManager.GetString("LAB_LastName", resourceCulture);
            }
        }
        
        public static string LAB_LastNameNotAvailable {
            get {
                return ResourceManager.GetString("LAB_LastNameNotAvailable", resourceCulture);
            }
        }
        
        public static string LAB_LastSyncedX {
            get {
                return ResourceManager.GetString("LAB_LastSyncedX", resourceCulture);
            }
        }
        
        public static string LAB_LastWeek {
            get {
                return ResourceManager.GetString("LAB_LastWeek", resourceCulture);
            }
        }
        
        public static string LAB_LastYear {
            get {
                return ResourceManager.GetString("LAB_LastYear", resourceCulture);
            }
        }
        
        public static string LAB_Later {
            get {
                return ResourceManager.GetString("LAB_Later", resourceCulture);
            }
        }
        
        public static string LAB_LaterRateUs {
            get {
                return ResourceManager.GetString("LAB_LaterRateUs", resourceCulture);
            }
        }
        
        public static string LAB_LearnMore {
            get {
                return ResourceManager.GetString("LAB_LearnMore", resourceCulture);
            }
        }
        
        public static string LAB_LeaveGroup {
            get {
                return ResourceManager.GetString("LAB_LeaveGroup", resourceCulture);
            }
        }
        
        public static string LAB_Legal {
            get {
                return ResourceManager.GetString("LAB_Legal", resourceCulture);
            }
        }
        
        public static string LAB_LetterOfBcDrive {
            get {
                return ResourceManager.GetString("LAB_LetterOfBcDrive", resourceCulture);
            }
        }
        
        public static string LAB_License {
            get {
                return ResourceManager.GetString("LAB_License", resourceCulture);
            }
        }
        
        public static string LAB_License_COLON {
            get {
                return ResourceManager.GetString("LAB_License_COLON", resourceCulture);
            }
        }
        
        public static string LAB_Licensee {
            get {
                return ResourceManager.GetString("LAB_Licensee", resourceCulture);
            }
        }
        
        public static string LAB_LicenseKey {
            get {
                return ResourceManager.GetString("LAB_LicenseKey", resourceCulture);
            }
        }
        
        public static string LAB_LicenseViolation {
            get {
                return ResourceManager.GetString("LAB_LicenseViolation", resourceCulture);
            }
        }
        
        public static string LAB_LimitExceeded {
            get {
                return ResourceManager.GetString("LAB_LimitExceeded", resourceCulture);
            }
        }
        
        public static string LAB_Link {
            get {
                return ResourceManager.GetString("LAB_Link", resourceCulture);
            }
        }
        
        public static string LAB_LinkingFailed {
            get {
                return ResourceManager.GetString("LAB_LinkingFailed", resourceCulture);
            }
        }
        
        public static string LAB_LinkYourProvider {
            get {
                return ResourceManager.GetString("LAB_LinkYourProvider", resourceCulture);
            }
        }
        
        public static string LAB_List {
            get {
                return ResourceManager.GetString("LAB_List", resourceCulture);
            }
        }
        
        public static string LAB_ListOfTrustedApps {
            get {
                return ResourceManager.GetString("LAB_ListOfTrustedApps", resourceCulture);
            }
        }
        
        public static string LAB_LoadingDirectoryFailed {
            get {
                return ResourceManager.GetString("LAB_LoadingDirectoryFailed", resourceCulture);
            }
        }
        
        public static string LAB_LocalAccount {
            get {
                return ResourceManager.GetString("LAB_LocalAccount", resourceCulture);
            }
        }
        
        public static string LAB_LocalVersion {
            get {
                return ResourceManager.GetString("LAB_LocalVersion", resourceCulture);
            }
        }
        
        public static string LAB_Location {
            get {
                return ResourceManager.GetString("LAB_Location", resourceCulture);
            }
        }
        
        public static string LAB_LocationMissing {
            get {
                return ResourceManager.GetString("LAB_LocationMissing", resourceCulture);
            }
        }
        
        public static string LAB_Locations {
            get {
                return ResourceManager.GetString("LAB_Locations", resourceCulture);
            }
        }
        
        public static string LAB_Lock {
            get {
                return ResourceManager.GetString("LAB_Lock", resourceCulture);
            }
        }
        
        public static string LAB_Locked {
            get {
                return ResourceManager.GetString("LAB_Locked", resourceCulture);
            }
        }
        
        public static string LAB_LockMasterKey {
            get {
                return ResourceManager.GetString("LAB_LockMasterKey", resourceCulture);
            }
        }
        
        public static string LAB_LockOptions {
            get {
                return ResourceManager.GetString("LAB_LockOptions", resourceCulture);
            }
        }
        
        public static string LAB_LockWhenAppIsIdle {
            get {
                return ResourceManager.GetString("LAB_LockWhenAppIsIdle", resourceCulture);
            }
        }
        
        public static string LAB_Logging {
            get {
                return ResourceManager.GetString("LAB_Logging", resourceCulture);
            }
        }
        
        public static string LAB_LoggingDisabled {
            get {
                return ResourceManager.GetString("LAB_LoggingDisabled", resourceCulture);
            }
        }
        
        public static string LAB_LoggingEnabled {
            get {
                return ResourceManager.GetString("LAB_LoggingEnabled", resourceCulture);
            }
        }
        
        public static string LAB_LoginAsGuest {
            get {
                return ResourceManager.GetString("LAB_LoginAsGuest", resourceCulture);
            }
        }
        
        public static string LAB_LogSent {
            get {
                return ResourceManager.GetString("LAB_LogSent", resourceCulture);
            }
        }
        
        public static string LAB_MakeAvailableOffline {
            get {
                return ResourceManager.GetString("LAB_MakeAvailableOffline", resourceCulture);
            }
        }
        
        public static string LAB_ManageAccount {
            get {
                return ResourceManager.GetString("LAB_ManageAccount", resourceCulture);
            }
        }
        
        public static string LAB_ManageRenteviaPermissions {
            get {
                return ResourceManager.GetString("LAB_ManageRenteviaPermissions", resourceCulture);
            }
        }
        
        public static string LAB_ManageLocations {
            get {
                return ResourceManager.GetString("LAB_ManageLocations", resourceCulture);
            }
        }
        
        public static string LAB_ManagePermissions {
            get {
                return ResourceManager.GetString("LAB_ManagePermissions", resourceCulture);
            }
        }
        
        public static string LAB_ManagePermissionsNotPossible {
            get {
                return ResourceManager.GetString("LAB_ManagePermissionsNotPossible", resourceCulture);
            }
        }
        
        public static string LAB_ManageYourGroups {
            get {
                return ResourceManager.GetString("LAB_ManageYourGroups", resourceCulture);
            }
        }
        
        public static string LAB_Managing_Groups_Desktops {
            get {
                return ResourceManager.GetString("LAB_Managing_Groups_Desktops", resourceCulture);
            }
        }
        
        public static string LAB_Manual {
            get {
                return ResourceManager.GetString("LAB_Manual", resourceCulture);
            }
        }
        
        public static string LAB_March {
            get {
                return ResourceManager.GetString("LAB_March", resourceCulture);
            }
        }
        
        public static string LAB_MasterKey {
            get {
                return ResourceManager.GetString("LAB_MasterKey", resourceCulture);
            }
        }
        
        public static string LAB_MasterKeyPassword {
            get {
                return ResourceManager.GetString("LAB_MasterKeyPassword", resourceCulture);
            }
        }
        
        public static string LAB_May {
            get {
                return ResourceManager.GetString("LAB_May", resourceCulture);
            }
        }
        
        public static string LAB_Media {
            get {
                return ResourceManager.GetString("LAB_Media", resourceCulture);
            }
        }
        
        public static string LAB_Megabytes {
            get {
                return ResourceManager.GetString("LAB_Megabytes", resourceCulture);
            }
        }
        
        public static string LAB_MemoryError {
            get {
                return ResourceManager.GetString("LAB_MemoryError", resourceCulture);
            }
        }
        
        public static string LAB_Merge {
            get {
                return ResourceManager.GetString("LAB_Merge", resourceCulture);
            }
        }
        
        public static string LAB_Message {
            get {
                return ResourceManager.GetString("LAB_Message", resourceCulture);
            }
        }
        
        public static string LAB_MessageTooShort {
            get {
                return ResourceManager.GetString("LAB_MessageTooShort", resourceCulture);
            }
        }
        
        public static string LAB_MicrosoftTeamsRequiresSharePoint {
            get {
                return ResourceManager.GetString("LAB_MicrosoftTeamsRequiresSharePoint", resourceCulture);
            }
        }
        
        public static string LAB_Minute_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Minute_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_Minutes_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Minutes_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_Miscellaneous {
            get {
                return ResourceManager.GetString("LAB_Miscellaneous", resourceCulture);
            }
        }
        
        public static string LAB_MissingMessage {
            get {
                return ResourceManager.GetString("LAB_MissingMessage", resourceCulture);
            }
        }
        
        public static string LAB_MissingServer {
            get {
                return ResourceManager.GetString("LAB_MissingServer", resourceCulture);
            }
        }
        
        public static string LAB_MissingUsername {
            get {
                return ResourceManager.GetString("LAB_MissingUsername", resourceCulture);
            }
        }
        
        public static string LAB_ModifiedForeverAgo_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_ModifiedForeverAgo_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_ModifiedSecsAgo_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_ModifiedSecsAgo_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_ModifiedXXAgo {
            get {
                return ResourceManager.GetString("LAB_ModifiedXXAgo", resourceCulture);
            }
        }
        
        public static string LAB_ModifyingPermissionsNotAllowed {
            get {
                return ResourceManager.GetString("LAB_ModifyingPermissionsNotAllowed", resourceCulture);
            }
        }
        
        public static string LAB_month_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_month_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_months_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_months_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_MountAsFixedDrive {
            get {
                return ResourceManager.GetString("LAB_MountAsFixedDrive", resourceCulture);
            }
        }
        
        public static string LAB_MountForAllUsers {
            get {
                return ResourceManager.GetString("LAB_MountForAllUsers", resourceCulture);
            }
        }
        
        public static string LAB_MountInWindowsMountManager {
            get {
                return ResourceManager.GetString("LAB_MountInWindowsMountManager", resourceCulture);
            }
        }
        
        public static string LAB_Move {
            get {
                return ResourceManager.GetString("LAB_Move", resourceCulture);
            }
        }
        
        public static string LAB_Move_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Move_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_Moved_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_Moved_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_MoveFailed {
            get {
                return ResourceManager.GetString("LAB_MoveFailed", resourceCulture);
            }
        }
        
        public static string LAB_MoveItemX {
            get {
                return ResourceManager.GetString("LAB_MoveItemX", resourceCulture);
            }
        }
        
        public static string LAB_MoveItemXFromY {
            get {
                return ResourceManager.GetString("LAB_MoveItemXFromY", resourceCulture);
            }
        }
        
        public static string LAB_MoveToAnotherProvider {
            get {
                return ResourceManager.GetString("LAB_MoveToAnotherProvider", resourceCulture);
            }
        }
        
        public static string LAB_MoveWithinProvider {
            get {
                return ResourceManager.GetString("LAB_MoveWithinProvider", resourceCulture);
            }
        }
        
        public static string LAB_MoveXItems {
            get {
                return ResourceManager.GetString("LAB_MoveXItems", resourceCulture);
            }
        }
        
        public static string LAB_Moving {
            get {
                return ResourceManager.GetString("LAB_Moving", resourceCulture);
            }
        }
        
        public static string LAB_MovingFailed {
            get {
                return ResourceManager.GetString("LAB_MovingFailed", resourceCulture);
            }
        }
        
        public static string LAB_MovingSharedItemsIsNotSupportedByOnedrive {
            get {
                return ResourceManager.GetString("LAB_MovingSharedItemsIsNotSupportedByOnedrive", resourceCulture);
            }
        }
        
        public static string LAB_MsExcel {
            get {
                return ResourceManager.GetString("LAB_MsExcel", resourceCulture);
            }
        }
        
        public static string LAB_MsOneNote {
            get {
                return ResourceManager.GetString("LAB_MsOneNote", resourceCulture);
            }
        }
        
        public static string LAB_MsOutlook {
            get {
                return ResourceManager.GetString("LAB_MsOutlook", resourceCulture);
            }
        }
        
        public static string LAB_MsPowerPoint {
            get {
                return ResourceManager.GetString("LAB_MsPowerPoint", resourceCulture);
            }
        }
        
        public static string LAB_MsVisio {
            get {
                return ResourceManager.GetString("LAB_MsVisio", resourceCulture);
            }
        }
        
        public static string LAB_MsWord {
            get {
                return ResourceManager.GetString("LAB_MsWord", resourceCulture);
            }
        }
        
        public static string LAB_MyDrive {
            get {
                return ResourceManager.GetString("LAB_MyDrive", resourceCulture);
            }
        }
        
        public static string LAB_Name {
            get {
                return ResourceManager.GetString("LAB_Name", resourceCulture);
            }
        }
        
        public static string LAB_Name_COLON {
            get {
                return ResourceManager.GetString("LAB_Name_COLON", resourceCulture);
            }
        }
        
        public static string LAB_NameAlreadyExists {
            get {
                return ResourceManager.GetString("LAB_NameAlreadyExists", resourceCulture);
            }
        }
        
        public static string LAB_NameConflict {
            get {
                return ResourceManager.GetString("LAB_NameConflict", resourceCulture);
            }
        }
        
        public static string LAB_NetworkShareHint {
            get {
                return ResourceManager.GetString("LAB_NetworkShareHint", resourceCulture);
            }
        }
        
        public static string LAB_NeverRateUs {
            get {
                return ResourceManager.GetString("LAB_NeverRateUs", resourceCulture);
            }
        }
        
        public static string LAB_NewEmail {
            get {
                return ResourceManager.GetString("LAB_NewEmail", resourceCulture);
            }
        }
        
        public static string LAB_NewEncryptedFolder {
            get {
                return ResourceManager.GetString("LAB_NewEncryptedFolder", resourceCulture);
            }
        }
        
        public static string LAB_NewEncryptionVisualization {
            get {
                return ResourceManager.GetString("LAB_NewEncryptionVisualization", resourceCulture);
            }
        }
        
        public static string LAB_NewestCreated {
            get {
                return ResourceManager.GetString("LAB_NewestCreated", resourceCulture);
            }
        }
        
        public static string LAB_NewestModified {
            get {
                return ResourceManager.GetString("LAB_NewestModified", resourceCulture);
            }
        }
        
        public static string LAB_NewFile {
            get {
                return ResourceManager.GetString("LAB_NewFile", resourceCulture);
            }
        }
        
        public static string LAB_NewFile_LOWCASE_File {
            get {
                return ResourceManager.GetString("LAB_NewFile_LOWCASE_File", resourceCulture);
            }
        }
        
        public static string LAB_NewFirstname {
            get {
                return ResourceManager.GetString("LAB_NewFirstname", resourceCulture);
            }
        }
        
        public static string LAB_NewFolder {
            get {
                return ResourceManager.GetString("LAB_NewFolder", resourceCulture);
            }
        }
        
        public static string LAB_NewFolder_LOWCASE {
            get {
                return ResourceManager.GetString("LAB_NewFolder_LOWCASE", resourceCulture);
            }
        }
        
        public static string LAB_NewLastname {
            get {
                return ResourceManager.GetString("LAB_NewLastname", resourceCulture);
            }
        }
        
        public static string LAB_NewPassword {
            get {
                return ResourceManager.GetString("LAB_NewPassword", resourceCulture);
            }
        }
        
        public static string LAB_NewPassword_COLON {
            get {
                return ResourceManager.GetString("LAB_NewPassword_COLON", resourceCulture);
            }
        }
        
        public static string LAB_NewPIN {
            get {
                return ResourceManager.GetString("LAB_NewPIN", resourceCulture);
            }
        }
        
        public static string LAB_NewTextfile {
            get {
                return ResourceManager.GetString("LAB_NewTextfile", resourceCulture);
            }
        }
        
        public static string LAB_Next {
            get {
                return ResourceManager.GetString("LAB_Next", resourceCulture);
            }
        }
        
        public static string LAB_NextMagentaCloudMigration {
            get {
                return ResourceManager.GetString("LAB_NextMagentaCloudMigration", resourceCulture);
            }
        }
        
        public static string LAB_No {
            get {
                return ResourceManager.GetString("LAB_No", resourceCulture);
            }
        }
        
        public static string LAB_No_sharing {
            get {
                return ResourceManager.GetString("LAB_No_sharing", resourceCulture);
            }
        }
        
        public static string LAB_NoActivities {
            get {
                return ResourceManager.GetString("LAB_NoActivities", resourceCulture);
            }
        }
        
        public static string LAB_NoActivitiesAvailable {
            get {
                return ResourceManager.GetString("LAB_NoActivitiesAvailable", resourceCulture);
            }
        }
        
        public static string LAB_NoAmazonS3BucketsFound {
            get {
                return ResourceManager.GetString("LAB_NoAmazonS3BucketsFound", resourceCulture);
            }
        }
        
        public static string LAB_NoDrive {
            get {
                return ResourceManager.GetString("LAB_NoDrive", resourceCulture);
            }
        }
        
        public static string LAB_NoEncryptAllX {
            get {
                return ResourceManager.GetString("LAB_NoEncryptAllX", resourceCulture);
            }
        }
        
        public static string LAB_NoFavoritesAvailable {
            get {
                return ResourceManager.GetString("LAB_NoFavoritesAvailable", resourceCulture);
            }
        }
        
        public static string LAB_NoHotboxBucketsFound {
            get {
                return ResourceManager.GetString("LAB_NoHotboxBucketsFound", resourceCulture);
            }
        }
        
        public static string LAB_NoInput {
            get {
                return ResourceManager.GetString("LAB_NoInput", resourceCulture);
            }
        }
        
        public static string LAB_NoInternetConnection {
            get {
                return ResourceManager.GetString("LAB_NoInternetConnection", resourceCulture);
            }
        }
        
        public static string LAB_NoLimits {
            get {
                return ResourceManager.GetString("LAB_NoLimits", resourceCulture);
            }
        }
        
        public static string LAB_NoLocationsDefined {
            get {
                return ResourceManager.GetString("LAB_NoLocationsDefined", resourceCulture);
            }
        }
        
        public static string LAB_NoOfflineFiles {
            get {
                return ResourceManager.GetString("LAB_NoOfflineFiles", resourceCulture);
            }
        }
        
        public static string LAB_NoPermissionManagement {
            get {
                return ResourceManager.GetString("LAB_NoPermissionManagement", resourceCulture);
            }
        }
        
        public static string LAB_NoPermisstionMGMT {
            get {
                return ResourceManager.GetString("LAB_NoPermisstionMGMT", resourceCulture);
            }
        }
        
        public static string LAB_NoProviderAdded {
            get {
                return ResourceManager.GetString("LAB_NoProviderAdded", resourceCulture);
            }
        }
        
        public static string LAB_NoProxy {
            get {
                return ResourceManager.GetString("LAB_NoProxy", resourceCulture);
            }
        }
        
        public static string LAB_NormalDPI {
            get {
                return ResourceManager.GetString("LAB_NormalDPI", resourceCulture);
            }
        }
        
        public static string LAB_NoSpaceLeft {
            get {
                return ResourceManager.GetString("LAB_NoSpaceLeft", resourceCulture);
            }
        }
        
        public static string LAB_NoSyncOfAccount {
            get {
                return ResourceManager.GetString("LAB_NoSyncOfAccount", resourceCulture);
            }
        }
    }
}
