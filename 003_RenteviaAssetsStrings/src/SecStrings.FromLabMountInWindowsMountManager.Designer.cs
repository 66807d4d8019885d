namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        /// <summary>
        ///   Looks up a localized string similar to In Windows Explorer mount point.
        /// </summary>
        public static string LAB_MountInWindowsMountManager {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move.
        /// </summary>
        public static string LAB_Move {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to move.
        /// </summary>
        public static string LAB_Move_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to moved.
        /// </summary>
        public static string LAB_Moved_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move &quot;{0}&quot; to...
        /// </summary>
        public static string LAB_MoveItemX {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move &quot;{0}&quot; from &quot;{1}&quot;.
        /// </summary>
        public static string LAB_MoveItemXFromY {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to To another provider.
        /// </summary>
        public static string LAB_MoveToAnotherProvider {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Within this provider.
        /// </summary>
        public static string LAB_MoveWithinProvider {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move {0} items.
        /// </summary>
        public static string LAB_MoveXItems {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Moving....
        /// </summary>
        public static string LAB_Moving {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Moving Failed.
        /// </summary>
        public static string LAB_MovingFailed {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Moving folders or files inside a shared folder is currently not supported by Onedrive Business..
        /// </summary>
        public static string LAB_MovingSharedItemsIsNotSupportedByOnedrive {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft Excel.
        /// </summary>
        public static string LAB_MsExcel {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft OneNote.
        /// </summary>
        public static string LAB_MsOneNote {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft Outlook.
        /// </summary>
        public static string LAB_MsOutlook {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft PowerPoint.
        /// </summary>
        public static string LAB_MsPowerPoint {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft Visio.
        /// </summary>
        public static string LAB_MsVisio {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft Word.
        /// </summary>
        public static string LAB_MsWord {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to My Drive.
        /// </summary>
        public static string LAB_MyDrive {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string LAB_Name {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name&apos;:&apos;.
        /// </summary>
        public static string LAB_Name_COLON {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name already exists.
        /// </summary>
        public static string LAB_NameAlreadyExists {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name conflict.
        /// </summary>
        public static string LAB_NameConflict {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network Share.
        /// </summary>
        public static string LAB_NetworkShareHint {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Never.
        /// </summary>
        public static string LAB_NeverRateUs {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Email.
        /// </summary>
        public static string LAB_NewEmail {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Encrypted Folder.
        /// </summary>
        public static string LAB_NewEncryptedFolder {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Encryption Visualization.
        /// </summary>
        public static string LAB_NewEncryptionVisualization {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Newest Created.
        /// </summary>
        public static string LAB_NewestCreated {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Newest Modified.
        /// </summary>
        public static string LAB_NewestModified {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New File.
        /// </summary>
        public static string LAB_NewFile {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to new file.
        /// </summary>
        public static string LAB_NewFile_LOWCASE_File {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Firstname.
        /// </summary>
        public static string LAB_NewFirstname {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Folder.
        /// </summary>
        public static string LAB_NewFolder {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to new folder.
        /// </summary>
        public static string LAB_NewFolder_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Lastname.
        /// </summary>
        public static string LAB_NewLastname {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Password.
        /// </summary>
        public static string LAB_NewPassword {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Password&apos;:&apos;.
        /// </summary>
        public static string LAB_NewPassword_COLON {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New PIN.
        /// </summary>
        public static string LAB_NewPIN {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Textfile.
        /// </summary>
        public static string LAB_NewTextfile {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        public static string LAB_Next {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string LAB_No {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No sharing.
        /// </summary>
        public static string LAB_No_sharing {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No activities to show.
        /// </summary>
        public static string LAB_NoActivities {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You currently have no activities.
        /// </summary>
        public static string LAB_NoActivitiesAvailable {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Amazon S3 Buckets found for this Credential.
        /// </summary>
        public static string LAB_NoAmazonS3BucketsFound {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Drive.
        /// </summary>
        public static string LAB_NoDrive {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No, encrypt this file.
        /// </summary>
        public static string LAB_NoEncryptAllX {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have no favorites.
        /// </summary>
        public static string LAB_NoFavoritesAvailable {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No hotbox accounts found for this Credential.
        /// </summary>
        public static string LAB_NoHotboxBucketsFound {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No input found.
        /// </summary>
        public static string LAB_NoInput {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Internet connection found.
        /// </summary>
        public static string LAB_NoInternetConnection {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No limits.
        /// </summary>
        public static string LAB_NoLimits {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have no Locations defined.
        /// </summary>
        public static string LAB_NoLocationsDefined {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have currently no files available offline. Add a file to offline access to be able to work offline..
        /// </summary>
        public static string LAB_NoOfflineFiles {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permission Management not available..
        /// </summary>
        public static string LAB_NoPermissionManagement {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Permissions managed for %s..
        /// </summary>
        public static string LAB_NoPermisstionMGMT {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        public static string LAB_NoProviderAdded {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Proxy.
        /// </summary>
        public static string LAB_NoProxy {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Normal (100%).
        /// </summary>
        public static string LAB_NormalDPI {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Space left on device.
        /// </summary>
        public static string LAB_NoSpaceLeft {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No synchronization of this account..
        /// </summary>
        public static string LAB_NoSyncOfAccount {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing recorded yet.
        /// </summary>
        public static string LAB_NothingRecorded {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not set.
        /// </summary>
        public static string LAB_NotSet {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not supported.
        /// </summary>
        public static string LAB_NotSupported {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have no uploads in progress.
        /// </summary>
        public static string LAB_NoUploadsAvailable {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No valid key file.
        /// </summary>
        public static string LAB_NoValidKeyFile {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        public static string LAB_November {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Now.
        /// </summary>
        public static string LAB_NowRateUs {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Numbers.
        /// </summary>
        public static string LAB_Numbers {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to October.
        /// </summary>
        public static string LAB_October {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to of.
        /// </summary>
        public static string LAB_Of_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline Available.
        /// </summary>
        public static string Lab_OfflineAvailable {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline Files.
        /// </summary>
        public static string LAB_OfflineFiles {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline synchronization error.
        /// </summary>
        public static string LAB_OfflineFileSynchronizationError {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline synchronization issues.
        /// </summary>
        public static string LAB_OfflineFileSynchronizationIssues {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline Mode.
        /// </summary>
        public static string LAB_OfflineMode {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string LAB_Ok {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Older.
        /// </summary>
        public static string LAB_Older {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Oldest Created.
        /// </summary>
        public static string LAB_OldestCreated {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Oldest Modified.
        /// </summary>
        public static string LAB_OldestModified {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to old Password.
        /// </summary>
        public static string LAB_OldPassword_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On-Demand Files.
        /// </summary>
        public static string LAB_OnDemandFiles {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On-Demand Folder.
        /// </summary>
        public static string LAB_OnDemandFolder {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to One day &amp; Battery efficient.
        /// </summary>
        public static string LAB_OneDayBatteryEfficient {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to One hour &amp; Medium battery load.
        /// </summary>
        public static string LAB_OneHourMediumBattery {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ongoing Uploads.
        /// </summary>
        public static string LAB_OngoingUploads {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string LAB_Open {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Rentevia.
        /// </summary>
        public static string LAB_OpenBcC {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Rentevia Drive.
        /// </summary>
        public static string LAB_OpenBcDrive {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Rentevia.
        /// </summary>
        public static string LAB_OpenRentevia {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open via *.bc key file.
        /// </summary>
        public static string LAB_OpenDotBcKeyFile {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opened pipe at &apos;{0}&apos;.
        /// </summary>
        public static string LAB_Opened_PIPE_X {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open File.
        /// </summary>
        public static string LAB_OpenFile {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open &quot;{0}&quot;.
        /// </summary>
        public static string LAB_OpenFileX {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open in another App.
        /// </summary>
        public static string LAB_OpenInAnotherApp {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Keyfile.
        /// </summary>
        public static string LAB_OpenKeyFile {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open location.
        /// </summary>
        public static string LAB_OpenLocation {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Preferences.
        /// </summary>
        public static string LAB_OpenPreferences {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Privacy Preferences.
        /// </summary>
        public static string LAB_OpenPrivacyPreferences_OSX {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Security Settings.
        /// </summary>
        public static string LAB_OpenSecuritySettings {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Source Licenses.
        /// </summary>
        public static string LAB_OpenSourceLicenses {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open System Preferences.
        /// </summary>
        public static string LAB_OpenSystemPreferences_CAPS {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation Cancelled.
        /// </summary>
        public static string LAB_OperationCancelled {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation Failed.
        /// </summary>
        public static string LAB_OperationFailed {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation failed. Please retry again later..
        /// </summary>
        public static string LAB_OperationFailedPleaseRetryLater {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation &quot;{0}&quot; not supported by provider.
        /// </summary>
        public static string LAB_OperationNotSupportedByProviderX {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation Successful.
        /// </summary>
        public static string LAB_OperationSuccessfull {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to or.
        /// </summary>
        public static string LAB_Or_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to or use a different method.
        /// </summary>
        public static string LAB_OrUseADifferentMethod_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OSXFUSE Applications.
        /// </summary>
        public static string LAB_OSXFUSEApplications {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string LAB_Other {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other Application....
        /// </summary>
        public static string LAB_OtherApp {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outdated file format.
        /// </summary>
        public static string LAB_OutdatedFileFormat {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite.
        /// </summary>
        public static string LAB_Overwrite {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite existing....
        /// </summary>
        public static string LAB_OverwriteExisting {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PAC.
        /// </summary>
        public static string LAB_PAC {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pages.
        /// </summary>
        public static string LAB_Pages {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parent folder.
        /// </summary>
        public static string LAB_ParentFolder {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Partially completed.
        /// </summary>
        public static string LAB_PartiallyCompleted {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string LAB_Password {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password&apos;:&apos;.
        /// </summary>
        public static string LAB_Password_COLON {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to password.
        /// </summary>
        public static string LAB_Password_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password Manager.
        /// </summary>
        public static string LAB_PasswordManager {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password Protection.
        /// </summary>
        public static string LAB_PasswordProtection {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        public static string LAB_PasswordProtectionMustBeDisabled {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password Protection must be enabled.
        /// </summary>
        public static string LAB_PasswordProtectionMustBeEnabled {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string LAB_Paste {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string LAB_Path {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path is too long.
        /// </summary>
        public static string LAB_PathIsTooLong {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to path to location.
        /// </summary>
        public static string LAB_PathToLocation_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PDF.
        /// </summary>
        public static string LAB_PDF {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permission Denied.
        /// </summary>
        public static string LAB_PermissionDenied {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permission Management.
        /// </summary>
        public static string LAB_PermissionMGMT {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permissions:.
        /// </summary>
        public static string LAB_Permissions_COLON {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Denied.
        /// </summary>
        public static string LAB_PermissionsDenied {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permissions granted.
        /// </summary>
        public static string LAB_PermissionsGranted {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personal.
        /// </summary>
        public static string LAB_Personal {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personal Features.
        /// </summary>
        public static string LAB_Personal_Features {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rentevia Personal.
        /// </summary>
        public static string LAB_PersonalPlanTitle {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to $36.00.
        /// </summary>
        public static string LAB_PersonalPrice {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to per year.
        /// </summary>
        public static string LAB_PerYear_LOWCASE {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adobe Photoshop.
        /// </summary>
        public static string LAB_Photoshop {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PHP.
        /// </summary>
        public static string LAB_Php_CAPS {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN.
        /// </summary>
        public static string LAB_PIN {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 0.
        /// </summary>
        public static string LAB_PIN_0 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 1.
        /// </summary>
        public static string LAB_PIN_1 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 2.
        /// </summary>
        public static string LAB_PIN_2 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 3.
        /// </summary>
        public static string LAB_PIN_3 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 4.
        /// </summary>
        public static string LAB_PIN_4 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 5.
        /// </summary>
        public static string LAB_PIN_5 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 6.
        /// </summary>
        public static string LAB_PIN_6 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 7.
        /// </summary>
        public static string LAB_PIN_7 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 8.
        /// </summary>
        public static string LAB_PIN_8 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN 9.
        /// </summary>
        public static string LAB_PIN_9 {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PIN Protection.
        /// </summary>
        public static string LAB_PINProtection {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plaintext.
        /// </summary>
        public static string LAB_Plaintext {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plaintext and mixed state files.
        /// </summary>
        public static string LAB_PlaintextAndMixedState {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plaintext and Online-only files.
        /// </summary>
        public static string LAB_PlaintextAndOnlineOnly {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plaintext Cache.
        /// </summary>
        public static string LAB_PlaintextCache {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        public static string LAB_Play {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter your Egnyte domain.
        /// </summary>
        public static string LAB_PleaseEnterYourEgnyteDomain {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please log in again.
        /// </summary>
        public static string LAB_PleaseLogin {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please provide the required information and retry your request..
        /// </summary>
        public static string LAB_PleaseProvideTheRequiredInformation {
            get {
                string value = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return value;
            }
        }
    }
}
