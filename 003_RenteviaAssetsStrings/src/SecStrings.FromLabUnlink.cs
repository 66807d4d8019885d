/*
 * Provides localized label and message texts as public static read-only string properties, each
 * resolving its text on demand with ResourceManager.GetString. Every getter follows one path:
 * KeyDerivation.c yields the lookup key, resourceCulture supplies the culture, and the entry found
 * for that pair is returned exactly as stored. Nothing is cached, so each read repeats both steps,
 * and a change to resourceCulture shows up on the next read of any property. The getters hold no
 * state of their own and do not call one another, so they can be read in any order. The only state
 * they share is ResourceManager and resourceCulture.
 */
namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        /// <summary>
        /// Each getter here resolves its text the same way: KeyDerivation.c yields the key and
        /// ResourceManager returns the entry for that key in resourceCulture. The property's own
        /// name is never passed to the lookup. Renaming the property therefore leaves the returned
        /// text unchanged; only the key that KeyDerivation.c returns decides which entry is read.
        /// </summary>
        public static string LAB_Unlink {
            get {
                // C# evaluates arguments left to right, so KeyDerivation.c runs before
                // resourceCulture is read. The culture used is the value resourceCulture holds at
                // the moment of this read, not its value when the class was first used.
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Read independently of LAB_Unlink: neither getter calls the other, and the two share
        /// nothing beyond ResourceManager and resourceCulture. Changing how one of them is looked
        /// up leaves the other alone.
        /// </summary>
        public static string LAB_UnlinkDevice {
            get {
                // The lookup has no try/catch, so an exception from KeyDerivation.c or from
                // GetString propagates straight to whoever read the property. Code that reads
                // these texts inside its own error handling gets no fallback string from here.
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Unlock {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UnlockRentevia {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Unlocked {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UnlockUsingTouchId {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UnselectAll {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UnsupportedMacOSVersion {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UntrustedCertificate {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Only a getter is declared, so code cannot assign a different text through this property.
        /// Changing what it returns means changing the resource entry its key points at, separately
        /// for each culture.
        /// </summary>
        public static string LAB_Update {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the stored text untouched and fills nothing in. If the entry is meant
        /// to carry a value in place of the X in the name, the caller inserts it after reading, for
        /// example with string.Format.
        /// </summary>
        public static string LAB_Updated_PIPE_X {
            get {
                // With the standard System.Resources.ResourceManager, a key missing from
                // resourceCulture falls back through its parent cultures to the neutral resources.
                // Only if none of them has it does GetString return null, and passing that null to
                // string.Format throws ArgumentNullException.
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UpdateFileFormat {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UpdateFileX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Updates {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Upgrade {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeAccount {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeLicense {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Read as its own entry rather than derived from LAB_UpgradeLicense. Nothing here calls
        /// ToUpper or makes any other case change, so the capitals come only from the stored text,
        /// and each culture's entry must already hold the capitalised form.
        /// </summary>
        public static string LAB_UpgradeLicense_CAPS {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UpgradeOrImportLicense {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Upload {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Upload_CAPS {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Lower case is a property of the stored entry, not of this getter: the result is not
        /// lowered. A culture whose entry starts with a capital returns it that way.
        /// </summary>
        public static string LAB_Uploaded_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadEncrypted {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadError {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read performs a complete lookup and changes no state. A loop that needs this text
        /// many times can read it once into a local, accepting that a culture change made during
        /// the loop will then not be seen.
        /// </summary>
        public static string LAB_UploadFailed {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadFile {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadFiles {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadFolders {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadFrom {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadHere {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Uploading {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadingFailed {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadIssues {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadPhotoOrVideo {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadPlain {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Uploads {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UploadTo {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UpToX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_URL {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_URL_COLLON {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Use_Rentevia_on_any_device {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseCellularData {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseCertificateAndProceed {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseDevicePassword {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UsedSpace_COLON {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseExistingKeyFile {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseFilenameEncryption {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseFilePreview {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UsefulLinks {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UseOpeninFeatureAnotherAppUploadFile {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UserManual_PORTABLE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Username {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// LAB_Username and LAB_Username_COLON are two separate lookups, and the getter appends no
        /// colon. The punctuation, along with any space before it that a culture needs, comes only
        /// from this entry's stored text.
        /// </summary>
        public static string LAB_Username_COLON {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UserNotFound {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UsersAndGroups {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_UserSettings {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Vector {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_VerifyNow {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Version {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Version_COLON {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_VersionInYourCloud {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the other names carrying X, the getter does not check that the stored text has
        /// any slot for a value. If the text has no slot, string.Format with a version argument
        /// simply returns the text without the version.
        /// </summary>
        public static string LAB_VersionX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// This property only supplies text. Mapping a measured strength onto LAB_VeryWeak,
        /// LAB_Weak or LAB_VeryStrong is done by whoever reads them, not here.
        /// </summary>
        public static string LAB_VeryStrong {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_VeryWeak {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Video {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_ViewAsGrid {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_ViewAsList {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_VpnApplications {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// The suffix describes the expected text only, and no ellipsis is appended here. Whether
        /// three dots or a single ellipsis character appears depends on each culture's entry.
        /// </summary>
        public static string LAB_WaitingForSync_THREEDOTS {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WantBcLocalAccountTransferExistingKeyFileMac_THREEDOTS {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Warning {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Weak {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Web {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Webdav {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WebFileNotSupported {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WebProxyServer {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Website {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular and plural come from separate properties, and nothing here looks at a count.
        /// The caller picks between LAB_Week_LOWCASE and LAB_Weeks_LOWCASE, for example one for 1
        /// and the other for 2. Cultures that have more than two plural forms get only these two
        /// texts from here.
        /// </summary>
        public static string LAB_Week_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Weeks_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Welcome {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WelcomeToBc {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WhatsNew {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WhenToUpload {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WhisplyDoesntSupportX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Why {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WhyDoINeedBcAccount {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Wifi {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Supplies only the option text. This getter knows nothing of network state or settings,
        /// so the caller decides which of LAB_WifiOnly, LAB_WifiOrDataPlan or
        /// LAB_WifiOrDataPlanNoRoaming is shown or stored as selected.
        /// </summary>
        public static string LAB_WifiOnly {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WifiOrDataPlan {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WifiOrDataPlanNoRoaming {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WindowAlwaysOnTop {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WithBasicFeatures {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WorkOffline {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_WrongXAccount {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Text built from several properties, such as this one filled with other labels, takes
        /// each part from resourceCulture as it stands when that part is read. Set the culture
        /// before reading any of the parts so they all come from one culture.
        /// </summary>
        public static string LAB_XAndY_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XBit {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XByY {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XDetails {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XErrorY {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Count-bearing labels such as LAB_XFiles, LAB_XFolders and LAB_XItems get one text each,
        /// and the getter takes no count. One file and two files therefore receive the same text
        /// unless the caller picks a different property for the singular.
        /// </summary>
        public static string LAB_XFiles {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XFolders {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// No case change happens here. If the caller embeds this text mid-sentence and a culture's
        /// entry begins with a capital, that capital shows in the middle of the combined text.
        /// </summary>
        public static string LAB_XIsBeingProcessed_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XItems {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Xml {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XReportedAccessDenied {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XToY_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_XXago {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Year_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Years_LOWCASE {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Static access means any code can read this without an instance. Every property reads the
        /// same resourceCulture member, so setting it switches all of them together.
        /// </summary>
        public static string LAB_Yes {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_Yesterday {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_YouAreResponsibleToManageYourKeyFile {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_YouCannotConnectDevice {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string LAB_YouCannotRemoveTheOwner {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// The items that follow this text are assembled by the caller. This getter returns the
        /// lead-in alone, with whatever trailing punctuation its entry holds.
        /// </summary>
        public static string LAB_YouCanUsOneOfTheseProviders_COLON {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_ properties use the same lookup path as the LAB_ ones above. The prefix changes
        /// nothing in how the text is found; it only changes which property a caller reads.
        /// </summary>
        public static string MSG_AccConnectedToMaxDeviceNumberUnlinkOthersOrUpgrade {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccessEncFilesIphoneOrIpadMustFirstIos {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// This message, MSG_AccountNotVerifiedCheckInboxConfirmEmail and
        /// MSG_AccountNotVerifiedConfirmEmailAddress are separate entries. Nothing here chooses
        /// among them, so the caller decides which wording fits its case.
        /// </summary>
        public static string MSG_ACCOUNT_NotVerified {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccountAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// With the standard ResourceManager, a null resourceCulture makes GetString use the
        /// current thread's CurrentUICulture. Leaving the culture unset therefore ties these texts
        /// to the UI culture of whichever thread reads them.
        /// </summary>
        public static string MSG_AccountDisabled {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccountExpired {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccountLocked {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccountNotVerifiedCheckInboxConfirmEmail {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccountNotVerifiedConfirmEmailAddress {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AccountSuccessfullyCreated {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_ActionNoPerformedLocation {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AddOneIcloudAccountTime {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AdministratorPrivilegesRequiredEnableMountAllUsers {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AesKeyNotBase64Encoded {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AgreeToTermsOfUse {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AllSelectedItemsWillDownloadedMadeLocallyAvailable {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AllUnsavedChangesPermissionsWillLost {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_ALocationAlreadyExistsForThisPath {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the message only. Checking whether an item with that name exists, and putting
        /// the name into the text, both happen in the caller.
        /// </summary>
        public static string MSG_AnItemWithTheNameXAlreadyExists {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AntiMalwareInstalledPreventingBCFromAlteringRegistry {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AppXRequiresBCAccess {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreCurrentlySignedInPleaseSignOutTryAgain {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreNotAuthenticatedYourStorageProvider {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureCancelImportBcUnableDecryptBccFiles {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureDecryptFileOrFolderHere {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureDecryptFileOrFolderNameHere {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns only the question text and has no side effects. Showing the text, collecting the
        /// answer and deleting anything all happen outside this getter.
        /// </summary>
        public static string MSG_AreYouSureDeleteFileX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureDeleteFolderX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureDeleteGroupX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureDeleteItems {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureDisableX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureLeaveGroupX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureLockMasterKex {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Both X in the name are just part of the identifier; the getter does not know how many
        /// values the text takes and checks none. A caller formatting it must supply as many
        /// arguments as the stored text refers to, or string.Format throws FormatException.
        /// </summary>
        public static string MSG_AreYouSureMakeXOwnerOfX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureRemoveX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureRemoveXFromGroupX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        public static string MSG_AreYouSureRevokeXAsOwnerOfX {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the others, this reads resourceCulture at call time. A screen that stored the
        /// result before a culture switch keeps the old text until this property is read again.
        /// </summary>
        public static string MSG_AreYouSureUnlink {
            get {
                return ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
            }
        }
    }
}
