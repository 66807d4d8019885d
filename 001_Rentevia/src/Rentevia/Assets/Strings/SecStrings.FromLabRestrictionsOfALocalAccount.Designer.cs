namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabPolicyRestriction.cs, 003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string Lab_RestrictionsOfALocalAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567503), resourceCulture);
            }
        }
        
        public static string LAB_Result {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567541), resourceCulture);
            }
        }
        
        public static string LAB_Retry {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567556), resourceCulture);
            }
        }
        
        public static string LAB_RetryAll {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567572), resourceCulture);
            }
        }
        
        public static string LAB_RetryCopy {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567585), resourceCulture);
            }
        }
        
        public static string LAB_RetryMove {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567613), resourceCulture);
            }
        }
        
        public static string LAB_RetryRename {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567369), resourceCulture);
            }
        }
        
        public static string LAB_RevertedProviders {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567399), resourceCulture);
            }
        }
        
        public static string LAB_ReviewYourIcloudDriveOptionsNow {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567419), resourceCulture);
            }
        }
        
        public static string LAB_RevokeAppAccesses {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567469), resourceCulture);
            }
        }
        
        public static string LAB_RevokeGroupOwnership {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567745), resourceCulture);
            }
        }
        
        public static string LAB_Running {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567782), resourceCulture);
            }
        }
        
        public static string LAB_S3AccessKeyId {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567792), resourceCulture);
            }
        }
        
        public static string LAB_S3SecretAccessKey {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567816), resourceCulture);
            }
        }
        
        public static string LAB_Save {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567852), resourceCulture);
            }
        }
        
        public static string LAB_SaveCertificatePermanently {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567869), resourceCulture);
            }
        }
        
        public static string LAB_SavedForTheRenteviaForIosApp {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567640), resourceCulture);
            }
        }
        
        public static string LAB_SaveToRentevia {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567683), resourceCulture);
            }
        }
        
        public static string LAB_SaveWorkBeforeLogoff {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695567716), resourceCulture);
            }
        }
        
        public static string LAB_SaveXPercentNow {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565957), resourceCulture);
            }
        }
        
        public static string LAB_Script {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565983), resourceCulture);
            }
        }
        
        public static string LAB_Search {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565998), resourceCulture);
            }
        }
        
        public static string LAB_SecretKey {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566009), resourceCulture);
            }
        }
        
        public static string LAB_SecureFileAccessSharing {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566037), resourceCulture);
            }
        }
        
        public static string LAB_SecureWebProxyServer {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566071), resourceCulture);
            }
        }
        
        public static string LAB_SecureYourCloudAnyPlaceAnyTime {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565844), resourceCulture);
            }
        }
        
        public static string LAB_Security {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565887), resourceCulture);
            }
        }
        
        public static string LAB_SeeEverything {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565896), resourceCulture);
            }
        }
        
        public static string LAB_SeeWhatsGoingOn {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565920), resourceCulture);
            }
        }
        
        public static string LAB_Select {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565946), resourceCulture);
            }
        }
        
        public static string LAB_SelectALL {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566229), resourceCulture);
            }
        }
        
        public static string LAB_SelectCertificate {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566241), resourceCulture);
            }
        }
        
        public static string LAB_Selected_LOWCASE {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566277), resourceCulture);
            }
        }
        
        public static string LAB_SelectFiletype {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566302), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_SelectFolder {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566321), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_SelectItems {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566094), resourceCulture);
            }
        }
        
        public static string LAB_SelectiveFilenameEncryption {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566116), resourceCulture);
            }
        }
        
        public static string LAB_SelectKeyFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566146), resourceCulture);
            }
        }
        
        public static string LAB_SelectTarget {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566170), resourceCulture);
            }
        }
        
        public static string LAB_SelectTargetDir {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566195), resourceCulture);
            }
        }
        
        public static string LAB_SelectYourPasswordManager {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566485), resourceCulture);
            }
        }
        
        public static string LAB_Send {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566513), resourceCulture);
            }
        }
        
        public static string LAB_SendAnonymousUsageData {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566534), resourceCulture);
            }
        }
        
        public static string LAB_SendLogfiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566561), resourceCulture);
            }
        }
        
        public static string LAB_SendToX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566590), resourceCulture);
            }
        }
        
        public static string LAB_SendUsEmail {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566344), resourceCulture);
            }
        }
        
        public static string LAB_September {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566374), resourceCulture);
            }
        }
        
        public static string LAB_Serveraddress {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566386), resourceCulture);
            }
        }
        
        public static string LAB_ServerIsInvalid {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566410), resourceCulture);
            }
        }
        
        public static string LAB_ServerUrl {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566444), resourceCulture);
            }
        }
        
        public static string LAB_SetAsDefault {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566456), resourceCulture);
            }
        }
        
        public static string LAB_SetFileCacheSize {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566737), resourceCulture);
            }
        }
        
        public static string LAB_SetNumberOfUnlockAttempts {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566762), resourceCulture);
            }
        }
        
        public static string LAB_SetPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566806), resourceCulture);
            }
        }
        
        public static string LAB_Settings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566828), resourceCulture);
            }
        }
        
        public static string LAB_settings_user_store_pw {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566841), resourceCulture);
            }
        }
        
        public static string LAB_SetupAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566616), resourceCulture);
            }
        }
        
        public static string LAB_SetupPINUnlock {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566641), resourceCulture);
            }
        }
        
        public static string LAB_Share {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566664), resourceCulture);
            }
        }
        
        public static string LAB_Share_THREEDOTS {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566680), resourceCulture);
            }
        }
        
        public static string LAB_Share_with_other_users {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695566706), resourceCulture);
            }
        }
        
        public static string LAB_SharedWithMe {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564957), resourceCulture);
            }
        }
        
        public static string LAB_ShareFileTo_THREEDOTS {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564970), resourceCulture);
            }
        }
        
        public static string LAB_SharePoint {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565002), resourceCulture);
            }
        }
        
        public static string LAB_Sharepoint2013 {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565025), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_SharingForbidden {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565048), resourceCulture);
            }
        }
        
        public static string LAB_ShowHiddenFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565074), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_Shortly {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564829), resourceCulture);
            }
        }
        
        public static string LAB_ShowAdvancedSettings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564847), resourceCulture);
            }
        }
        
        public static string LAB_ShowAudioFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564876), resourceCulture);
            }
        }
        
        public static string LAB_ShowDetails {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564903), resourceCulture);
            }
        }
        
        public static string LAB_ShowEncryptedFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564925), resourceCulture);
            }
        }
        
        public static string LAB_ShowEncryptedFolder {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565201), resourceCulture);
            }
        }
        
        public static string LAB_ShowErrorDetails {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565239), resourceCulture);
            }
        }
        
        public static string LAB_ShowFewerSettings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565256), resourceCulture);
            }
        }
        
        public static string LAB_ShowFileInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565292), resourceCulture);
            }
        }
        
        public static string LAB_ShowFolderInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565306), resourceCulture);
            }
        }
        
        public static string LAB_ShowImageFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565108), resourceCulture);
            }
        }
        
        public static string LAB_ShowInBC {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565135), resourceCulture);
            }
        }
        
        public static string LAB_ShowMoreSettings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565144), resourceCulture);
            }
        }
        
        public static string LAB_ShowOriginalInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565181), resourceCulture);
            }
        }
        
        public static string LAB_ShowOriginalLocation {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565463), resourceCulture);
            }
        }
        
        public static string LAB_ShowPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565492), resourceCulture);
            }
        }
        
        public static string LAB_ShowPdfFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565517), resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565530), resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFileInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565566), resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFolder {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565343), resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextFolderInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565373), resourceCulture);
            }
        }
        
        public static string LAB_ShowPlaintextLocation {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565404), resourceCulture);
            }
        }
        
        public static string LAB_ShowTextFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565436), resourceCulture);
            }
        }
        
        public static string LAB_ShowVideoFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565716), resourceCulture);
            }
        }
        
        public static string LAB_ShowX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565743), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_Sign {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565759), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_SignIn {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565772), resourceCulture);
            }
        }
        
        public static string LAB_SignInOptions {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565791), resourceCulture);
            }
        }
        
        public static string LAB_SignInToRenteviaRequired {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565815), resourceCulture);
            }
        }
        
        public static string LAB_SignOut {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565586), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_SignOutExit {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565612), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_Site {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565626), resourceCulture);
            }
        }
        
        public static string LAB_Size {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565643), resourceCulture);
            }
        }
        
        public static string LAB_Size_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565656), resourceCulture);
            }
        }
        
        public static string LAB_SizeHuge {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695565687), resourceCulture);
            }
        }
        
        public static string LAB_SizeInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563904), resourceCulture);
            }
        }
        
        public static string LAB_SizeLarge {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563922), resourceCulture);
            }
        }
        
        public static string LAB_SizeMedium {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563950), resourceCulture);
            }
        }
        
        public static string LAB_SizeSmall {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563973), resourceCulture);
            }
        }
        
        public static string LAB_SizeUnspecified {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563985), resourceCulture);
            }
        }
        
        public static string LAB_SizeVeryLarge {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564011), resourceCulture);
            }
        }
        
        public static string LAB_SizeVerySmall {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563779), resourceCulture);
            }
        }
        
        public static string LAB_SizeXBytes {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563803), resourceCulture);
            }
        }
        
        public static string LAB_Skip {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563830), resourceCulture);
            }
        }
        
        public static string LAB_SkipAll {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563847), resourceCulture);
            }
        }
        
        public static string LAB_SkipAllX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563857), resourceCulture);
            }
        }
        
        public static string LAB_SkipFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563874), resourceCulture);
            }
        }
        
        public static string LAB_Skipped {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695563903), resourceCulture);
            }
        }
        
        public static string LAB_SkipTour {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564169), resourceCulture);
            }
        }
        
        public static string LAB_SmoothSimpleAndSecure {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564186), resourceCulture);
            }
        }
        
        public static string LAB_Social {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564218), resourceCulture);
            }
        }
        
        public static string LAB_SomeFilesAreNotAvailableOnThisMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564245), resourceCulture);
            }
        }
        
        public static string LAB_SomeItemsRequireAdditionalHandling {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564281), resourceCulture);
            }
        }
        
        public static string LAB_SomeoneAtExampleDotCom {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564076), resourceCulture);
            }
        }
        
        public static string LAB_SortBy {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564111), resourceCulture);
            }
        }
        
        public static string LAB_SortBy_THREEDOTS {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564126), resourceCulture);
            }
        }
        
        public static string LAB_SortByAZ {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564147), resourceCulture);
            }
        }
        
        public static string LAB_SortByZA {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564428), resourceCulture);
            }
        }
        
        public static string LAB_SpecialCharacters {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564441), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_SpiderOak {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564477), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_StarRenteviacom {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564489), resourceCulture);
            }
        }
        
        public static string LAB_StartDate {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564525), resourceCulture);
            }
        }
        
        public static string LAB_StartOnSystemStartup {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564537), resourceCulture);
            }
        }
        
        public static string LAB_StartUsingBc {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564318), resourceCulture);
            }
        }
        
        public static string LAB_StartWithWindows {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564343), resourceCulture);
            }
        }
        
        public static string LAB_Status {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564360), resourceCulture);
            }
        }
        
        public static string LAB_StopTheActivity {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564379), resourceCulture);
            }
        }
        
        public static string LAB_StorageTemporarilyUnavailableTryAgainLater {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564413), resourceCulture);
            }
        }
        
        public static string LAB_Strong {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564712), resourceCulture);
            }
        }
        
        public static string LAB_SuccessfullyLinked {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564731), resourceCulture);
            }
        }
        
        public static string LAB_Summary_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564766), resourceCulture);
            }
        }
        
        public static string LAB_SupportForEveryFileTypeYouLike {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564790), resourceCulture);
            }
        }
        
        public static string LAB_SwipeLeftToBegin {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564569), resourceCulture);
            }
        }
        
        public static string LAB_SwitchToBcAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564594), resourceCulture);
            }
        }
        
        public static string LAB_SwungDashPath {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564630), resourceCulture);
            }
        }
        
        public static string LAB_SyncCancelled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695564654), resourceCulture);
            }
        }
        
        public static string LAB_Synced {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571078), resourceCulture);
            }
        }
        
        public static string LAB_SyncFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571089), resourceCulture);
            }
        }
        
        public static string LAB_Synchronize {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571116), resourceCulture);
            }
        }
        
        public static string LAB_SystemExtensionBlocked {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571130), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_SystemExtensionsDisabled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571173), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_SystemInstabilityDetected {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570950), resourceCulture);
            }
        }
        
        public static string LAB_TableView {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570978), resourceCulture);
            }
        }
        
        public static string LAB_TagItem {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571006), resourceCulture);
            }
        }
        
        public static string LAB_TakePhoto {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571016), resourceCulture);
            }
        }
        
        public static string LAB_TapHereToOpenAnExistingKeyfile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571044), resourceCulture);
            }
        }
        
        public static string LAB_TermsOfUse {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571343), resourceCulture);
            }
        }
        
        public static string LAB_Text {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571354), resourceCulture);
            }
        }
        
        public static string LAB_TheResponseIsMissingALocationHeader {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571371), resourceCulture);
            }
        }
        
        public static string LAB_TheSelectedFileIsNotEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571417), resourceCulture);
            }
        }
        
        public static string LAB_ThirdPartyAppAccess {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571201), resourceCulture);
            }
        }
        
        public static string LAB_ThisIsNoSecureConnection {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571239), resourceCulture);
            }
        }
        
        public static string LAB_ThisKeyfileIsAlreadyExisting {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571264), resourceCulture);
            }
        }
        
        public static string LAB_ThisObjectHasMoreThanOneParent {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571305), resourceCulture);
            }
        }
        
        public static string LAB_ThreeDots {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571600), resourceCulture);
            }
        }
        
        public static string LAB_Timeout {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571628), resourceCulture);
            }
        }
        
        public static string LAB_To_COLLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571646), resourceCulture);
            }
        }
        
        public static string LAB_Today {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571658), resourceCulture);
            }
        }
        
        public static string LAB_ToggleFolderSelection {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571674), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_TooManyWrongSignInAttempts {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571706), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromLabSelectFiletype.Designer.cs)
        public static string LAB_TotalSpace_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571489), resourceCulture);
            }
        }
        
        public static string LAB_TouchId {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571514), resourceCulture);
            }
        }
        
        public static string LAB_TouchIdAndDevicePassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571540), resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Account_Portable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571569), resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Activity_Portable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571857), resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Browser {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571888), resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Browser_Portable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571913), resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Encryption_Portable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571945), resourceCulture);
            }
        }
        
        public static string LAB_TOUR_Provider_Portable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571722), resourceCulture);
            }
        }
        
        public static string LAB_TransferDotBcKeyFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571765), resourceCulture);
            }
        }
        
        public static string LAB_TransferKeyFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571786), resourceCulture);
            }
        }
        
        public static string LAB_TrashWillBeEmptied {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695571820), resourceCulture);
            }
        }
        
        public static string LAB_Trust {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570051), resourceCulture);
            }
        }
        
        public static string LAB_TryAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570067), resourceCulture);
            }
        }
        
        public static string LAB_TryToUploadTheItemAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570092), resourceCulture);
            }
        }
        
        public static string LAB_TryWhisplyNow {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570126), resourceCulture);
            }
        }
        
        public static string LAB_TurnOffCameraUpload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570150), resourceCulture);
            }
        }
        
        public static string LAB_TurnOnCameraUpload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569924), resourceCulture);
            }
        }
        
        public static string LAB_Tutorial {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569947), resourceCulture);
            }
        }
        
        public static string LAB_Twitter {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569972), resourceCulture);
            }
        }
        
        public static string LAB_Type {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569990), resourceCulture);
            }
        }
        
        public static string LAB_TypeX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570007), resourceCulture);
            }
        }
        
        public static string LAB_UltraHighDPI {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570023), resourceCulture);
            }
        }
        
        public static string LAB_UnableToViewFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570044), resourceCulture);
            }
        }
        
        public static string LAB_UnencryptedAndSynced {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570321), resourceCulture);
            }
        }
        
        public static string LAB_UnencryptedAndSyncing {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570358), resourceCulture);
            }
        }
        
        public static string LAB_UnencryptedWithSyncProblems {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570390), resourceCulture);
            }
        }
        
        public static string LAB_UnexpectedStatusCodeForHttpRequest {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570428), resourceCulture);
            }
        }
        
        public static string LAB_UninstallingCBFS {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570211), resourceCulture);
            }
        }
        
        public static string LAB_Unknown {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570244), resourceCulture);
            }
        }
        
        public static string LAB_UnknownFilename {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570262), resourceCulture);
            }
        }
        
        public static string LAB_UnlimitedDevices {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570280), resourceCulture);
            }
        }
        
        public static string LAB_UnlimitedProviders {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570573), resourceCulture);
            }
        }
        
        public static string LAB_UnlimitedProvidersAndDevices {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570592), resourceCulture);
            }
        }
        #endif
        
        public static string LAB_Unlink {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570633), resourceCulture);
            }
        }
        
        public static string LAB_UnlinkDevice {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570648), resourceCulture);
            }
        }
        
        public static string LAB_Unlock {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570673), resourceCulture);
            }
        }
        
        public static string LAB_UnlockRentevia {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570432), resourceCulture);
            }
        }
        
        public static string LAB_Unlocked {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570469), resourceCulture);
            }
        }
        
        public static string LAB_UnlockUsingTouchId {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570486), resourceCulture);
            }
        }
        
        public static string LAB_UnselectAll {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570517), resourceCulture);
            }
        }
        
        public static string LAB_UnsupportedDropboxClient {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570531), resourceCulture);
            }
        }
        
        public static string LAB_UnsupportedMacOSVersion {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570828), resourceCulture);
            }
        }
        
        public static string LAB_UntrustedCertificate {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570862), resourceCulture);
            }
        }
        
        public static string LAB_Update {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570895), resourceCulture);
            }
        }
        
        public static string LAB_Updated_PIPE_X {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570910), resourceCulture);
            }
        }
        
        public static string LAB_UpdateFileFormat {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570929), resourceCulture);
            }
        }
        
        public static string LAB_UpdateFileX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570698), resourceCulture);
            }
        }
        
        public static string LAB_Updates {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570720), resourceCulture);
            }
        }
        
        public static string LAB_Upgrade {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570738), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570764), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeLicense {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570791), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeLicense_CAPS {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695570814), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeOrImportLicense {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569052), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeRequired {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569087), resourceCulture);
            }
        }
        
        public static string LAB_Upload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569105), resourceCulture);
            }
        }
        
        public static string LAB_Upload_CAPS {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569120), resourceCulture);
            }
        }
        
        public static string LAB_Uploaded_LOWCASE {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569150), resourceCulture);
            }
        }
        
        public static string LAB_Uploaded_PIPE_X {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695568915), resourceCulture);
            }
        }
        
        public static string LAB_UploadEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695568949), resourceCulture);
            }
        }
        
        public static string LAB_UploadError {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695568975), resourceCulture);
            }
        }
        
        public static string LAB_UploadFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695568997), resourceCulture);
            }
        }
        
        public static string LAB_UploadFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569010), resourceCulture);
            }
        }
        
        public static string LAB_UploadFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569289), resourceCulture);
            }
        }
        
        public static string LAB_UploadFolders {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569319), resourceCulture);
            }
        }
        
        public static string LAB_UploadFrom {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569343), resourceCulture);
            }
        }
        
        public static string LAB_UploadHere {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569354), resourceCulture);
            }
        }
        
        public static string LAB_Uploading {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569377), resourceCulture);
            }
        }
        
        public static string LAB_UploadingFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569405), resourceCulture);
            }
        }
        
        public static string LAB_UploadIssues {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569175), resourceCulture);
            }
        }
        
        public static string LAB_UploadPhotoOrVideo {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695569196), resourceCulture);
            }
        }
    }
}
