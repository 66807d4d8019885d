/*
 * Supplies a block of user-interface label text as read-only static properties, each fetching its
 * string on demand instead of storing it. Every getter takes the same two steps: it asks
 * KeyDerivation.c for the resource key, then passes that key together with resourceCulture to
 * ResourceManager.GetString and returns the answer untouched. Nothing is cached and no field is
 * written, so whatever resources and culture are in effect at the moment of a read decide the
 * text. The properties share nothing with one another beyond ResourceManager and resourceCulture,
 * and no order of calls among them matters.
 */
namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        /// <summary>
        /// There is no setter, so the text a caller sees can only change through the stored
        /// resource or resourceCulture. Assigning to the property will not compile.
        /// </summary>
        public static string LAB_DriveLetterInUse {
            // This accessor runs on every read. Two reads of LAB_DriveLetterInUse make two calls
            // to KeyDerivation.c and two lookups, so a caller reading it inside a loop pays that
            // cost each time unless it keeps the result in a local.
            get {
                // The key comes from KeyDerivation.c, not from the property name. Renaming this
                // property or any of its neighbours therefore leaves the lookup unchanged.
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                // The result goes back exactly as the lookup produced it: no null check, trimming
                // or fallback text. If the lookup yields null, the caller receives null, and any
                // exception from KeyDerivation.c or ResourceManager propagates out of the getter.
                return l;
            }
        }
        
        /// <summary>
        /// Because the property is static and needs no instance, adding another label to this class
        /// only means adding another getter of the same shape.
        /// </summary>
        public static string LAB_DropboxSmartSync {
            get {
                // resourceCulture is read fresh here on each call. If it is reassigned between two
                // reads of LAB_DropboxSmartSync, the second read returns text for the new culture
                // with no reset step.
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_DropKeyfileHereOrClickToOpen {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// The local l lives only for this call and is not a field. Concurrent readers on different
        /// threads never share it, so any contention is limited to ResourceManager and
        /// resourceCulture.
        /// </summary>
        public static string LAB_DueErrorRemoveAllCloudProvidersBcVersion {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EasilyUseBcOnAnyDevice {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Edit {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EditAccount {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EditProxySettings {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// LAB_Email and LAB_Email_LOWCASE are two independent lookups. Their texts stay consistent
        /// only if the stored resources are kept in step, because no code links them.
        /// </summary>
        public static string LAB_Email {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// Nothing here lowercases the text. The lower-case form has to exist in the resource
        /// itself, since the value comes back with exactly the casing it was stored in.
        /// </summary>
        public static string LAB_Email_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EmailChange {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EmailNotAvailable {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EmailUs {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// No substitution happens in this getter despite the X in the name. A caller that needs a
        /// value placed into the text must format the returned string itself, and passing a null
        /// result to string.Format throws ArgumentNullException.
        /// </summary>
        public static string LAB_EmailX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EmptyFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// Reading LAB_Enable or any of the Enable labels below turns nothing on. None of these
        /// getters stores or checks an enabled state; they only fetch text.
        /// </summary>
        public static string LAB_Enable {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableAppProtection {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableCameraUpload {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Enabled {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableDebugLog {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableFilenameEncryption {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableLogging {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableLongPathSupport {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnablePasswordProtection {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableRecycleBin {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableSpotlight {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EnableTrash {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Encrypt {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptAFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptAFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptAll {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// The getter returns only the template. Filling any slot is left to the caller, and
        /// reading the property again around a string.Format call costs a second lookup.
        /// </summary>
        public static string LAB_EncryptAllX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Encrypted {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// This is kept apart from LAB_Encrypted: each getter returns its stored casing unchanged,
        /// so editing one resource never updates the other.
        /// </summary>
        public static string LAB_Encrypted_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// The Encrypted… status labels that follow carry no state logic. Which one is shown is
        /// decided by the caller, and each getter only fetches its own text.
        /// </summary>
        public static string LAB_EncryptedAndMixedState {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptedAndOnlineOnly {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptedAndSynced {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptedAndSyncing {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptedCache {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_EncryptedFileNameTooLong {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptedWithSyncProblems {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptFileAndFolderNames {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptFiles {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Encrypting {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Encryption {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// The getter appends no colon or space. Any punctuation has to come from the resource
        /// text, because the value is returned exactly as stored.
        /// </summary>
        public static string LAB_EncryptionAlgorithm_COLON {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptionFailed {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptionNotPossible {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptionRequired {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptionSuccessful {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptionWithWorldsLeadingTechnology {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// As with the other X-named labels, the returned text is a raw template. This property
        /// takes no argument and inserts no target name.
        /// </summary>
        public static string LAB_EncryptToX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptWithBC {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EncryptYourFiles {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EndDate {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterLicense {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterLicenseKey {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterLocalPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterSiteUrl {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterWebdavUrl {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterYourOldPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_EnterYourPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Error {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// LAB_Error and LAB_Error_COLON are fetched separately. LAB_Error_COLON is not LAB_Error
        /// plus a colon computed in code, and each reflects only its own resource.
        /// </summary>
        public static string LAB_Error_COLON {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// No argument is accepted or inserted here, so the number of values the text expects is
        /// fixed by the resource. If the text holds more {n} slots than a caller supplies,
        /// string.Format throws FormatException.
        /// </summary>
        public static string LAB_ErrorAccessingTheProviderNXN {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// LAB_ErrorAccessingTheProviderXCodeY and LAB_ErrorAccessingTheProviderNXN are independent
        /// lookups. Choosing between them is up to the caller, and neither getter looks at an error
        /// code.
        /// </summary>
        public static string LAB_ErrorAccessingTheProviderXCodeY {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Executing {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Exit {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Export {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Export_keys {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// LAB_ExportCancelled, LAB_ExportComplete and LAB_ExportError only fetch text. None of
        /// them reflects or changes the outcome of an export.
        /// </summary>
        public static string LAB_ExportCancelled {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_ExportComplete {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_ExportError {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_ExportYourKeys {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// The DPI labels return the same text whatever the screen scale, since nothing in these
        /// getters inspects the display.
        /// </summary>
        public static string LAB_ExtraHighDPI {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_ExtraUltraHighDPI {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Facebook{
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FaceId {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedCreatingFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedDeletingItem {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedExecuteScriptCollectsWebPageInformation {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedFillWebPageBecauseScriptNoEvaluated {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedObtainUrlStringWebView {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedOpeningFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedToContactThe1passwordExtension {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedToFillWebPageBecauseScriptIsMissing {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedToOpenFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// The getter returns the stored template for a failed open. It has no parameter carrying
        /// the item's name, so the caller supplies that name after the read.
        /// </summary>
        public static string LAB_FailedToOpenX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedToRefreshX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedToSerializeJson {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// This getter takes no parameters, so whatever X names can only be added by the caller
        /// once the text is returned.
        /// </summary>
        public static string LAB_FailedToUpdateChangesOfX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// Even with the X in the middle of the name, the text is returned whole like any other
        /// label. Any count placed into it comes from the caller.
        /// </summary>
        public static string LAB_FailedToUpdateXFiles {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedToUploadAllItems {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedUpdatingFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FailedWithException {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FavoredPath {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Favorite {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Favorites {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// The month name comes from the resource for resourceCulture, not from culture date-format
        /// data. It can therefore differ from the month name that date formatting produces.
        /// </summary>
        public static string LAB_February {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_File {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// The lower-case variant is a separate resource entry, and no ToLower call is made.
        /// Culture-specific casing is whatever the stored text contains.
        /// </summary>
        public static string LAB_File_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileBrowser {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileHasChanged {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileInUse {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Filename_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FilenameEncryption {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileNameNotValid {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileNotInRenteviaLocation {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FilePreview {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Files {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FilesAppIntegrationNotice {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileSynchronizationError {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileSynchronizationIssues {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileType {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// Text only: this getter checks no file type. The decision that a file is not allowed is
        /// made by the caller, not here.
        /// </summary>
        public static string LAB_FileTypeNotAllowed {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileWillBeEncrypted {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FileX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FinderIntegrationFailed {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FinderIntegrationImproved {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Fingerprint {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// LAB_FingerprintNotRecognized and LAB_FingerprintRecognized are plain text. Neither
        /// getter checks or reports an actual fingerprint result.
        /// </summary>
        public static string LAB_FingerprintNotRecognized {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FingerprintProtection {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FingerprintRecognized {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FinishTour {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FirstName {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        /// <summary>
        /// This entry is separate from LAB_FirstName. The two can drift apart in wording because no
        /// code ties them together.
        /// </summary>
        public static string LAB_FirstName_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FirstnameNotAvailable {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Fmdatabase {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Folder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Folder_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FolderIsEmpty {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FolderName_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FolderNameNotValid {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Folders {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_FoldersFiles {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Forward {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }

        public static string LAB_Free {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// The _COLLON suffix is used as it stands. As with LAB_EncryptionAlgorithm_COLON, this
        /// getter adds no punctuation and returns the stored text.
        /// </summary>
        public static string LAB_From_COLLON {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// This variant's casing also comes only from its resource. LAB_From_COLLON and
        /// LAB_From_LOWCASE are two unrelated lookups as far as this code is concerned.
        /// </summary>
        public static string LAB_From_LOWCASE {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Fullscreen {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GDocFilesAreNotAllowed {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_General {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Generate {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// This getter fetches text only and generates no key. Its one use of KeyDerivation is to
        /// find its own resource key.
        /// </summary>
        public static string LAB_GenerateMasterKey {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GetHelp {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GetSupport {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_Good {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GoogleDriveFileStream {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GoToDirectory {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GoToPage {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GoToSettings {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// The GrantAccess labels return text only. Reading them grants nothing and changes no
        /// permission, ownership or group right.
        /// </summary>
        public static string LAB_GrantAccess {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GrantAccessToGroup {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GrantAccessToUser {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        public static string LAB_GrantGroupOwnership {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        
        /// <summary>
        /// This is the last property in the block. Like every getter above it, it has no effects
        /// beyond its calls to KeyDerivation.c and ResourceManager.GetString.
        /// </summary>
        public static string LAB_GrantOthersAccessToEncryptedFiles {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
    }
}
