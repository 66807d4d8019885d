namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.FromLabNothingRecorded.Designer.cs)
        public static string LAB_PolicyRestriction {
            get {
                string temp = ResourceManager.GetString("LAB_PolicyRestriction", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Port {
            get {
                string temp = ResourceManager.GetString("LAB_Port", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Preferences {
            get {
                string temp = ResourceManager.GetString("LAB_Preferences", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Preparing {
            get {
                string temp = ResourceManager.GetString("LAB_Preparing", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PreviewFailed {
            get {
                string temp = ResourceManager.GetString("LAB_PreviewFailed", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Priority {
            get {
                string temp = ResourceManager.GetString("LAB_Priority", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Privacy {
            get {
                string temp = ResourceManager.GetString("LAB_Privacy", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PrivacyPolicy {
            get {
                string temp = ResourceManager.GetString("LAB_PrivacyPolicy", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PrivateKey {
            get {
                string temp = ResourceManager.GetString("LAB_PrivateKey", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Process {
            get {
                string temp = ResourceManager.GetString("LAB_Process", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProcessingX {
            get {
                string temp = ResourceManager.GetString("LAB_ProcessingX", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProgramX {
            get {
                string temp = ResourceManager.GetString("LAB_ProgramX", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProvidedNameHasNotSupportedSuffix {
            get {
                string temp = ResourceManager.GetString("LAB_ProvidedNameHasNotSupportedSuffix", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Provider {
            get {
                string temp = ResourceManager.GetString("LAB_Provider", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Amazon_CloudDrive {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Amazon_CloudDrive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Amazon_S3 {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Amazon_S3", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Box {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Box", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Provider_CAPS {
            get {
                string temp = ResourceManager.GetString("LAB_Provider_CAPS", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_CloudMe {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_CloudMe", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_CloudSafe {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_CloudSafe", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Copy {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Copy", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Cubby {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Cubby", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Dropbox {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Dropbox", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Egnyte {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Egnyte", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Filespots {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Filespots", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_GDrive {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_GDrive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_GMX {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_GMX", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_GrauData {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_GrauData", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_HiDrive {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_HiDrive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_HubiC {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_HubiC", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Ionos {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Ionos", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_LeitzCloud {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_LeitzCloud", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Livedrive {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Livedrive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Local {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Local", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_LocalAdv {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_LocalAdv", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_MagentaCloud {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_MagentaCloud", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Mailbox {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Mailbox", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_MailRuHotbox {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_MailRuHotbox", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_NetworkShare {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_NetworkShare", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Nextcloud {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Nextcloud", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Nutstore {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Nutstore", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_OneDrive {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_OneDrive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_OneDriveBusiness {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_OneDriveBusiness", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_OwnCloud {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_OwnCloud", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_PCloud {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_PCloud", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_PSMail {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_PSMail", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_SharePointOnline {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_SharePointOnline", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Storegate {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Storegate", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_SugarSync {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_SugarSync", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Telekom {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Telekom", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Wasabi {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Wasabi", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_WebDavAdv {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_WebDavAdv", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_WebDe {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_WebDe", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_PROVIDER_Yandex {
            get {
                string temp = ResourceManager.GetString("LAB_PROVIDER_Yandex", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProvidersForEveryone {
            get {
                string temp = ResourceManager.GetString("LAB_ProvidersForEveryone", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Proxy {
            get {
                string temp = ResourceManager.GetString("LAB_Proxy", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProxyActive {
            get {
                string temp = ResourceManager.GetString("LAB_ProxyActive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProxyAutoDetect {
            get {
                string temp = ResourceManager.GetString("LAB_ProxyAutoDetect", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProxyConfigFile {
            get {
                string temp = ResourceManager.GetString("LAB_ProxyConfigFile", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProxyConnectionFailedX {
            get {
                string temp = ResourceManager.GetString("LAB_ProxyConnectionFailedX", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ProxyInactive {
            get {
                string temp = ResourceManager.GetString("LAB_ProxyInactive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Python {
            get {
                string temp = ResourceManager.GetString("LAB_Python", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_QuestionsAndAnswers {
            get {
                string temp = ResourceManager.GetString("LAB_QuestionsAndAnswers", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Queued {
            get {
                string temp = ResourceManager.GetString("LAB_Queued", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Quit {
            get {
                string temp = ResourceManager.GetString("LAB_Quit", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_QuitOrUninstallApplications {
            get {
                string temp = ResourceManager.GetString("LAB_QuitOrUninstallApplications", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Quota_COLON {
            get {
                string temp = ResourceManager.GetString("LAB_Quota_COLON", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_QuotaUsed_COLON {
            get {
                string temp = ResourceManager.GetString("LAB_QuotaUsed_COLON", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RateRentevia {
            get {
                string temp = ResourceManager.GetString("LAB_RateRentevia", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReadonlyDirectory {
            get {
                string temp = ResourceManager.GetString("LAB_ReadonlyDirectory", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReadyToStart {
            get {
                string temp = ResourceManager.GetString("LAB_ReadyToStart", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Reauthenticate {
            get {
                string temp = ResourceManager.GetString("LAB_Reauthenticate", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Reauthentication {
            get {
                string temp = ResourceManager.GetString("LAB_Reauthentication", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RebuildSpotlightIndex {
            get {
                string temp = ResourceManager.GetString("LAB_RebuildSpotlightIndex", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Recent {
            get {
                string temp = ResourceManager.GetString("LAB_Recent", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Reconnect {
            get {
                string temp = ResourceManager.GetString("LAB_Reconnect", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RecycleBinDisabled {
            get {
                string temp = ResourceManager.GetString("LAB_RecycleBinDisabled", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Refer {
            get {
                string temp = ResourceManager.GetString("LAB_Refer", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReferRentevia {
            get {
                string temp = ResourceManager.GetString("LAB_ReferRentevia", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Refresh {
            get {
                string temp = ResourceManager.GetString("LAB_Refresh", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Refresh_LOWCASE {
            get {
                string temp = ResourceManager.GetString("LAB_Refresh_LOWCASE", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Reload {
            get {
                string temp = ResourceManager.GetString("LAB_Reload", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RememberPassword {
            get {
                string temp = ResourceManager.GetString("LAB_RememberPassword", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RememberYourPassword {
            get {
                string temp = ResourceManager.GetString("LAB_RememberYourPassword", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemountBcDrive {
            get {
                string temp = ResourceManager.GetString("LAB_RemountBcDrive", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemovableDevice {
            get {
                string temp = ResourceManager.GetString("LAB_RemovableDevice", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemovableDisk {
            get {
                string temp = ResourceManager.GetString("LAB_RemovableDisk", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Remove {
            get {
                string temp = ResourceManager.GetString("LAB_Remove", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Remove_Favorites {
            get {
                string temp = ResourceManager.GetString("LAB_Remove_Favorites", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveAllFavorites {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveAllFavorites", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveFromDevice {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveFromDevice", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveFromFavorites {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveFromFavorites", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveLocation {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveLocation", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveMemberFromGroup {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveMemberFromGroup", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemovePinUnlock {
            get {
                string temp = ResourceManager.GetString("LAB_RemovePinUnlock", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveProvider {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveProvider", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RemoveXFromFavorites {
            get {
                string temp = ResourceManager.GetString("LAB_RemoveXFromFavorites", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Rename {
            get {
                string temp = ResourceManager.GetString("LAB_Rename", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RenameFailed {
            get {
                string temp = ResourceManager.GetString("LAB_RenameFailed", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RenameFile {
            get {
                string temp = ResourceManager.GetString("LAB_RenameFile", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RenameGroup {
            get {
                string temp = ResourceManager.GetString("LAB_RenameGroup", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RenameItemXToY {
            get {
                string temp = ResourceManager.GetString("LAB_RenameItemXToY", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RenameToX {
            get {
                string temp = ResourceManager.GetString("LAB_RenameToX", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RenamingFailed {
            get {
                string temp = ResourceManager.GetString("LAB_RenamingFailed", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Repair {
            get {
                string temp = ResourceManager.GetString("LAB_Repair", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReparentBetweenStoragesNotSupported {
            get {
                string temp = ResourceManager.GetString("LAB_ReparentBetweenStoragesNotSupported", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReplaceAllX {
            get {
                string temp = ResourceManager.GetString("LAB_ReplaceAllX", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReplaceFile {
            get {
                string temp = ResourceManager.GetString("LAB_ReplaceFile", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RequestedProcessDoesntExist {
            get {
                string temp = ResourceManager.GetString("LAB_RequestedProcessDoesntExist", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RequestFeature {
            get {
                string temp = ResourceManager.GetString("LAB_RequestFeature", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Require {
            get {
                string temp = ResourceManager.GetString("LAB_Require", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RequireProtection {
            get {
                string temp = ResourceManager.GetString("LAB_RequireProtection", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RequireWifiConnection {
            get {
                string temp = ResourceManager.GetString("LAB_RequireWifiConnection", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ResetApp {
            get {
                string temp = ResourceManager.GetString("LAB_ResetApp", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ResetAppAfter3Attempts {
            get {
                string temp = ResourceManager.GetString("LAB_ResetAppAfter3Attempts", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ResetBCToFactorySettings {
            get {
                string temp = ResourceManager.GetString("LAB_ResetBCToFactorySettings", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ResetCustomCertificates {
            get {
                string temp = ResourceManager.GetString("LAB_ResetCustomCertificates", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ResolveNameConflicts {
            get {
                string temp = ResourceManager.GetString("LAB_ResolveNameConflicts", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Responsible_to_manage_your_key {
            get {
                string temp = ResourceManager.GetString("LAB_Responsible_to_manage_your_key", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RestartRentevia {
            get {
                string temp = ResourceManager.GetString("LAB_RestartRentevia", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RestartComputerNow {
            get {
                string temp = ResourceManager.GetString("LAB_RestartComputerNow", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Restore {
            get {
                string temp = ResourceManager.GetString("LAB_Restore", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Restriction {
            get {
                string temp = ResourceManager.GetString("LAB_Restriction", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RestrictionForFreeAccounts {
            get {
                string temp = ResourceManager.GetString("LAB_RestrictionForFreeAccounts", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RestrictionForPersonalAccounts {
            get {
                string temp = ResourceManager.GetString("LAB_RestrictionForPersonalAccounts", resourceCulture);
                return temp;
            }
        }
        #endif
        
        public static string Lab_RestrictionsOfALocalAccount {
            get {
                string temp = ResourceManager.GetString("Lab_RestrictionsOfALocalAccount", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Result {
            get {
                string temp = ResourceManager.GetString("LAB_Result", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Retry {
            get {
                string temp = ResourceManager.GetString("LAB_Retry", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RetryAll {
            get {
                string temp = ResourceManager.GetString("LAB_RetryAll", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RetryCopy {
            get {
                string temp = ResourceManager.GetString("LAB_RetryCopy", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RetryMove {
            get {
                string temp = ResourceManager.GetString("LAB_RetryMove", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RetryRename {
            get {
                string temp = ResourceManager.GetString("LAB_RetryRename", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RevertedProviders {
            get {
                string temp = ResourceManager.GetString("LAB_RevertedProviders", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_ReviewYourIcloudDriveOptionsNow {
            get {
                string temp = ResourceManager.GetString("LAB_ReviewYourIcloudDriveOptionsNow", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RevokeAppAccesses {
            get {
                string temp = ResourceManager.GetString("LAB_RevokeAppAccesses", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_RevokeGroupOwnership {
            get {
                string temp = ResourceManager.GetString("LAB_RevokeGroupOwnership", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Running {
            get {
                string temp = ResourceManager.GetString("LAB_Running", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_S3AccessKeyId {
            get {
                string temp = ResourceManager.GetString("LAB_S3AccessKeyId", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_S3SecretAccessKey {
            get {
                string temp = ResourceManager.GetString("LAB_S3SecretAccessKey", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Save {
            get {
                string temp = ResourceManager.GetString("LAB_Save", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SaveCertificatePermanently {
            get {
                string temp = ResourceManager.GetString("LAB_SaveCertificatePermanently", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SavedForTheRenteviaForIosApp {
            get {
                string temp = ResourceManager.GetString("LAB_SavedForTheRenteviaForIosApp", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SaveToRentevia {
            get {
                string temp = ResourceManager.GetString("LAB_SaveToRentevia", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SaveWorkBeforeLogoff {
            get {
                string temp = ResourceManager.GetString("LAB_SaveWorkBeforeLogoff", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SaveXPercentNow {
            get {
                string temp = ResourceManager.GetString("LAB_SaveXPercentNow", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Script {
            get {
                string temp = ResourceManager.GetString("LAB_Script", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Search {
            get {
                string temp = ResourceManager.GetString("LAB_Search", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SecretKey {
            get {
                string temp = ResourceManager.GetString("LAB_SecretKey", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SecureFileAccessSharing {
            get {
                string temp = ResourceManager.GetString("LAB_SecureFileAccessSharing", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SecureWebProxyServer {
            get {
                string temp = ResourceManager.GetString("LAB_SecureWebProxyServer", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SecureYourCloudAnyPlaceAnyTime {
            get {
                string temp = ResourceManager.GetString("LAB_SecureYourCloudAnyPlaceAnyTime", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Security {
            get {
                string temp = ResourceManager.GetString("LAB_Security", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SeeEverything {
            get {
                string temp = ResourceManager.GetString("LAB_SeeEverything", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SeeWhatsGoingOn {
            get {
                string temp = ResourceManager.GetString("LAB_SeeWhatsGoingOn", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Select {
            get {
                string temp = ResourceManager.GetString("LAB_Select", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SelectALL {
            get {
                string temp = ResourceManager.GetString("LAB_SelectALL", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_SelectCertificate {
            get {
                string temp = ResourceManager.GetString("LAB_SelectCertificate", resourceCulture);
                return temp;
            }
        }
        
        public static string LAB_Selected_LOWCASE {
            get {
                string temp = ResourceManager.GetString("LAB_Selected_LOWCASE", resourceCulture);
                return temp;
            }
        }
    }
}
