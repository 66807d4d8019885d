namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.cs)
        /// <summary>
        /// Every property in this class follows one pattern: the integer goes to
        /// ResourceKeyResolver.aof, and whatever key it returns is looked up with
        /// ResourceManager.GetString under resourceCulture. The integer is the only thing tying a
        /// property to its text, so it must stay paired with this property when entries are
        /// renamed, moved or copied.
        /// </summary>
        public static string DESC_ErrorOccurredDuringAutomaticCamera {
            get {
                // Two properties that pass the same integer would show the same text. Each new
                // entry needs its own id.
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600466), resourceCulture);
            }
        }
        
        public static string DESC_ErrorOccurredSynchronizingFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598720), resourceCulture);
            }
        }
        
        public static string DESC_ErrorOccurredUploading {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598773), resourceCulture);
            }
        }
        
        public static string DESC_ExportKeys {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598807), resourceCulture);
            }
        }
        
        public static string DESC_FailedToAddTagsToX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598829), resourceCulture);
            }
        }
        
        public static string DESC_FailedToCopyX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598595), resourceCulture);
            }
        }
        
        public static string DESC_FailedToCreateFolderX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598618), resourceCulture);
            }
        }
        
        public static string DESC_FailedToDeleteX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598661), resourceCulture);
            }
        }
        
        public static string DESC_FailedToFinishInstallation {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598686), resourceCulture);
            }
        }
        
        public static string DESC_FailedToGetThePublicLink {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598980), resourceCulture);
            }
        }
        
        public static string DESC_FailedToMoveX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599008), resourceCulture);
            }
        }
        
        public static string DESC_FailedToRenameX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599035), resourceCulture);
            }
        }
        
        public static string DESC_FailedToShareThisObject {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599068), resourceCulture);
            }
        }
        
        public static string DESC_FailedToUploadX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599097), resourceCulture);
            }
        }
        
        public static string DESC_FileCannotBeRead {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598866), resourceCulture);
            }
        }
        
        public static string DESC_FileCannotDecryptedDueBadPadding {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598902), resourceCulture);
            }
        }
        
        public static string DESC_FileIsAlreadyEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598938), resourceCulture);
            }
        }
        
        public static string DESC_FileIsNotEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599236), resourceCulture);
            }
        }
        
        public static string DESC_FileNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599258), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_FilesMicrosoftTeamsCannotDecrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599282), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.cs)
        public static string DESC_FilesWithExtensionXGreaterThanXCannotPreviewed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599328), resourceCulture);
            }
        }
        
        public static string DESC_FinishTour {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599130), resourceCulture);
            }
        }
        
        public static string DESC_FirstName_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599152), resourceCulture);
            }
        }
        
        public static string DESC_FolderIsEmpty {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599189), resourceCulture);
            }
        }
        
        public static string DESC_FoldernameAlreadyExists {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599212), resourceCulture);
            }
        }
        
        public static string DESC_FolderX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599497), resourceCulture);
            }
        }
        
        public static string DESC_GeneratedMasterKey_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599514), resourceCulture);
            }
        }
        
        public static string DESC_GenerateMasterKey {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599558), resourceCulture);
            }
        }
        
        public static string DESC_GoogleDriveAbusiveFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599589), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_GoogleDriveVolumeNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599367), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.cs)
        public static string DESC_GrantAccessToFollowingGroup {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599394), resourceCulture);
            }
        }
        
        public static string DESC_GrantAccessToFollowingUser_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599435), resourceCulture);
            }
        }
        
        public static string DESC_GrantAccessToOtherBcUsers {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695599487), resourceCulture);
            }
        }
        
        public static string DESC_GrantGroupOwnership {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597722), resourceCulture);
            }
        }
        
        public static string DESC_GroupManagementMoved {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597755), resourceCulture);
            }
        }
        
        public static string DESC_HavingTroubleAppProtection {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597787), resourceCulture);
            }
        }
        
        public static string DESC_HideFilesAndFoldersStartingWithDot {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597569), resourceCulture);
            }
        }
        
        public static string DESC_HideOneDriveOnlineFileWarning {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597623), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_HidriveDoesNotSupportFNELonger70Chars {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597662), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.cs)
        public static string DESC_HttpConnectionsNotAvailable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597961), resourceCulture);
            }
        }
        
        public static string DESC_IfYouWantTransferFilesWithWhisplyBCNeedsAccessToX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598006), resourceCulture);
            }
        }
        
        public static string DESC_ImportYourBccFolders {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598069), resourceCulture);
            }
        }
        
        public static string DESC_InformationNotTransmittedAndNeverLeavesDevice {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597845), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_InstallationMustCompletedUseRentevia {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597900), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.cs)
        public static string DESC_InsufficientPermissionsStorage {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597950), resourceCulture);
            }
        }
        
        public static string DESC_InvalidHash {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598240), resourceCulture);
            }
        }
        
        public static string DESC_InvalidHeaderLength {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598265), resourceCulture);
            }
        }
        
        public static string DESC_InvalidParameterPassedToSelector {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598302), resourceCulture);
            }
        }
        
        public static string DESC_InvalidRefreshToken {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598082), resourceCulture);
            }
        }
        
        public static string DESC_InvitationSentToX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598115), resourceCulture);
            }
        }
        
        public static string DESC_Issuer_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598150), resourceCulture);
            }
        }
        
        public static string DESC_ItemDoesNotExistAnymore {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598174), resourceCulture);
            }
        }
        
        public static string DESC_ItemsWithAnOutdatedFileFormat_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598203), resourceCulture);
            }
        }
        
        public static string DESC_ItemsXWillModified {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598504), resourceCulture);
            }
        }
        
        public static string DESC_IWantReceiveNewsletter {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598542), resourceCulture);
            }
        }
        
        public static string DESC_IWantToStickWithFreePlan {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598568), resourceCulture);
            }
        }
        
        public static string DESC_KeyFileName_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598356), resourceCulture);
            }
        }
        
        public static string DESC_KeyFilePasswordNotValid {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598379), resourceCulture);
            }
        }
        
        public static string DESC_KeysSecuredWithYourPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598420), resourceCulture);
            }
        }
        
        public static string DESC_LabelOfBcDrive_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695598461), resourceCulture);
            }
        }
        
        public static string DESC_LastAccessed {
            get {
                // DESC_LastAccessed and DESC_LastAccessed_COLON are separate entries with their
                // own ids. Changing one text does not change the other.
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596701), resourceCulture);
            }
        }
        
        public static string DESC_LastAccessed_COLON {
            get {
                // The _COLON variant has its own id, separate from DESC_LastAccessed.
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596725), resourceCulture);
            }
        }
        
        public static string DESC_LastModified {
            get {
                // DESC_LastModified and DESC_LastModified_COLON are looked up separately, just
                // like the LastAccessed pair.
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596747), resourceCulture);
            }
        }
        
        public static string DESC_LastModified_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596771), resourceCulture);
            }
        }
        
        public static string DESC_LastName_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596545), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreAccountSettings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596571), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreAdvSettings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596615), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_LearnMoreAppProtection {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596647), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.cs, 003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_LearnMoreBcZeroKnowledgeProvider {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596929), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreFilenameEncryption {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596981), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreGroups {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597010), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreLocal {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597047), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreLocations {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596809), resourceCulture);
            }
        }
        
        public static string DESC_LearnMorePermissionMGMT {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596847), resourceCulture);
            }
        }
        
        public static string DESC_LearnMoreThirtPartyAppAccess {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596872), resourceCulture);
            }
        }
        
        /// <summary>
        /// This property starts with Desc_ in mixed case, unlike the DESC_ prefix of its
        /// neighbours. Callers have to use that exact spelling.
        /// </summary>
        public static string Desc_LicenseKeyLooksLikeThis {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695596912), resourceCulture);
            }
        }
        
        public static string DESC_LicenseValidReviewLicenseDetailsHere {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597213), resourceCulture);
            }
        }
        
        public static string DESC_LocationNotAllowedByPolicy {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597261), resourceCulture);
            }
        }
        
        public static string DESC_LocationRequiredByPolicy {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597291), resourceCulture);
            }
        }
        
        public static string DESC_LowLevelOfRandBytes {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597079), resourceCulture);
            }
        }
        
        public static string DESC_ManageYourBcLocations {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597108), resourceCulture);
            }
        }
        
        public static string DESC_MarkFoldersAsFavorite {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597143), resourceCulture);
            }
        }
        
        public static string DESC_MasterKey_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597174), resourceCulture);
            }
        }
        
        public static string DESC_MasterKeyIsSetCompanyCanAccessAllFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597451), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_MicrosoftTeamsCannelCannotModified {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597509), resourceCulture);
            }
        }
        
        public static string DESC_MicrosoftTeamsChannelNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597547), resourceCulture);
            }
        }
        
        public static string DESC_MicrosoftTeamsTeamsCannotModified {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597330), resourceCulture);
            }
        }
        
        public static string DESC_MicrosoftTeamsTenantNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597377), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_MinimumLengthX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695597417), resourceCulture);
            }
        }
        
        public static string DESC_MoreInfoOnPlansAndPrices {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603843), resourceCulture);
            }
        }
        
        public static string DESC_MyComputerThenBc {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603887), resourceCulture);
            }
        }
        
        public static string DESC_NameIsTooShort {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603907), resourceCulture);
            }
        }
        
        public static string DESC_NeverCheckedForUpdatesYet {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603941), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_NextMagentaCloudMigration {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603712), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_NoAccessToTheRequestedResource {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603759), resourceCulture);
            }
        }
        
        public static string DESC_NoAppInstalledOpenX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603793), resourceCulture);
            }
        }
        
        public static string DESC_NoAppsAdded {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603830), resourceCulture);
            }
        }
        
        public static string DESC_NoDriveidReceived {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604111), resourceCulture);
            }
        }
        
        public static string DESC_NoItemsToProcess {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604130), resourceCulture);
            }
        }
        
        public static string DESC_NoMasterKeySet {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604166), resourceCulture);
            }
        }
        
        public static string DESC_NoTargetUrlCouldBeDetermined {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604184), resourceCulture);
            }
        }
        
        public static string DESC_NotAValidUrl {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603968), resourceCulture);
            }
        }
        
        public static string DESC_NotificationIssuesDownloadOfflineFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603992), resourceCulture);
            }
        }
        
        public static string DESC_NotificationIssuesUploadFilesBackToCloud {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604043), resourceCulture);
            }
        }
        
        public static string DESC_ObjectIsAlreadyShared {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604359), resourceCulture);
            }
        }
        
        public static string DESC_ObjectIsNotShared {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604390), resourceCulture);
            }
        }
        
        public static string DESC_ObjectNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604421), resourceCulture);
            }
        }
        
        public static string DESC_OkayGotIt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604447), resourceCulture);
            }
        }
        
        public static string DESC_OnlyAllowCameraUploadWithWifi {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604458), resourceCulture);
            }
        }
        
        public static string DESC_OnlyNumbersAreAllowed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604253), resourceCulture);
            }
        }
        
        public static string DESC_OpenBrowserChangeUserDetailsOnline {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604284), resourceCulture);
            }
        }
        
        public static string DESC_OpenInX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604322), resourceCulture);
            }
        }
        
        public static string DESC_OperationFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604351), resourceCulture);
            }
        }
        
        public static string DESC_OperationFailedToBePerformed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604624), resourceCulture);
            }
        }
        
        public static string DESC_OperationHasBeenCancelled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604664), resourceCulture);
            }
        }
        
        public static string DESC_OrganisationNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604711), resourceCulture);
            }
        }
        
        public static string DESC_OrUseAnAlternativeMethod {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604487), resourceCulture);
            }
        }
        
        public static string DESC_PasteLicenceKeyIntoThisTextbox {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604515), resourceCulture);
            }
        }
        
        public static string DESC_PermanentRedirectOccurred {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604565), resourceCulture);
            }
        }
        
        public static string DESC_PIN_ProtectAppWithPin {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695604592), resourceCulture);
            }
        }
        
        public static string DESC_PinSaved {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602835), resourceCulture);
            }
        }
        
        public static string DESC_PleaseAddYourStorageProviderAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602863), resourceCulture);
            }
        }
        
        public static string DESC_PleaseChooseAVersion {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602898), resourceCulture);
            }
        }
        
        public static string DESC_PleaseContactYourCompanyAdministrator {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602930), resourceCulture);
            }
        }
        
        public static string DESC_PleaseEmailEnterNew_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602733), resourceCulture);
            }
        }
        
        public static string DESC_PleaseEnterFirstname_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602760), resourceCulture);
            }
        }
        
        public static string DESC_PleaseEnterLastname_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602806), resourceCulture);
            }
        }
        
        public static string DESC_PleaseProvideYourXPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603101), resourceCulture);
            }
        }
        
        public static string DESC_PleaseProvideYourXUsername {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603131), resourceCulture);
            }
        }
        
        public static string DESC_PleaseSelectNewLanguage_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603169), resourceCulture);
            }
        }
        
        public static string DESC_PleaseSignInAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602952), resourceCulture);
            }
        }
        
        public static string DESC_PleaseSpecifyWhatDoesntWork {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602991), resourceCulture);
            }
        }
        
        public static string DESC_PleaseUseAnotherEmailAddress {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603028), resourceCulture);
            }
        }
        
        public static string DESC_PostPublicQuestion {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603068), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_PressCancelAuthProblems {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603346), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_PressToBrowse {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603391), resourceCulture);
            }
        }
        
        public static string DESC_PrivilegedHelperTimedOut {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603414), resourceCulture);
            }
        }
        
        public static string DESC_ProvidedFileNotVerifiedAsValidKey {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603442), resourceCulture);
            }
        }
        
        public static string DESC_PROVIDER_EgnyteDomain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603233), resourceCulture);
            }
        }
        
        public static string DESC_PROVIDER_OneDriveBusinessDomain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603264), resourceCulture);
            }
        }
        
        public static string DESC_ProviderIsNotConnectedToRentevia {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603317), resourceCulture);
            }
        }
        
        public static string DESC_ProxyRequiresLoginCredentials {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603611), resourceCulture);
            }
        }
        
        public static string DESC_ReauthenticateX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603650), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_RecycleBinTemporarilyDisabledWindows11 {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603687), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_ReenterPIN {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603473), resourceCulture);
            }
        }
        
        public static string DESC_Refer {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603503), resourceCulture);
            }
        }
        
        public static string DESC_RenewLicense {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603518), resourceCulture);
            }
        }
        
        public static string DESC_ReparentBetweenStoragesNotSupported {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695603542), resourceCulture);
            }
        }
        
        public static string DESC_ResetAppAfter3Attempts {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601799), resourceCulture);
            }
        }
        
        public static string DESC_RightClickFileThenBcThenEncrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601825), resourceCulture);
            }
        }
        
        public static string DESC_RightClickFolderThenBcThenEncrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601866), resourceCulture);
            }
        }
        
        public static string DESC_RightClickThenBcThenDecrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601913), resourceCulture);
            }
        }
        
        public static string DESC_RightClickThenBcThenManagePermissions {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601702), resourceCulture);
            }
        }
        
        public static string DESC_SaveChangesQuestion {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601745), resourceCulture);
            }
        }
        
        public static string DESC_SelectBcxFolder {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601782), resourceCulture);
            }
        }
        
        public static string DESC_SelectBucket_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602059), resourceCulture);
            }
        }
        
        public static string DESC_SelectDrive_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602089), resourceCulture);
            }
        }
        
        public static string DESC_SelectEncryptedFolderToEncryptCameraData {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602124), resourceCulture);
            }
        }
        
        public static string DESC_SelectFileAndDragToEncFolder {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602168), resourceCulture);
            }
        }
        
        /// <summary>
        /// This short form has its own id, separate from DESC_SelectFileAndDragToEncFolder. The two
        /// texts can be changed independently.
        /// </summary>
        public static string DESC_SelectFileAndDragToEncFolderShort {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601952), resourceCulture);
            }
        }
        
        public static string DESC_SelectFilesToUpload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602007), resourceCulture);
            }
        }
        
        public static string DESC_SelectFiletype {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602036), resourceCulture);
            }
        }
        
        public static string DESC_SelectFoldersToUpload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602318), resourceCulture);
            }
        }
        
        public static string DESC_SelectNewDriveLetterForBCDrive {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602345), resourceCulture);
            }
        }
        
        public static string DESC_SelectNewLocation {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602387), resourceCulture);
            }
        }
        
        public static string DESC_SelectRootFolder_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602422), resourceCulture);
            }
        }
        
        public static string DESC_SerialNumber_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602192), resourceCulture);
            }
        }
        
        public static string DESC_ServerCurrentlyNotAvailable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602230), resourceCulture);
            }
        }
        
        public static string DESC_ServerURL {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602271), resourceCulture);
            }
        }
        
        public static string DESC_SetMasteKeyPolicyOnline {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602282), resourceCulture);
            }
        }
        
        public static string DESC_SetMasterKeyPasswordToGenerateMasterKey {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602583), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_SetSecurityLevelToReducedSecurity {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602624), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_SHA1Thumbprint_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602679), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_ShortenFilenameTryAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602455), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromDescLearnMorePermissionMGMT.Designer.cs)
        public static string DESC_SignUpForBcAccountOnLocalKeyServer {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602480), resourceCulture);
            }
        }
        
        public static string DESC_SkippedItems_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695602534), resourceCulture);
            }
        }
        
        public static string DESC_SpotlightHasBeenDisabled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600772), resourceCulture);
            }
        }
        
        public static string DESC_SSLErrors_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600800), resourceCulture);
            }
        }
        
        public static string DESC_StorageAccessDenied {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600837), resourceCulture);
            }
        }
        
        public static string DESC_StorageProviderCouldNotBeAuthenticated {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600858), resourceCulture);
            }
        }
        
        public static string DESC_Subject_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600660), resourceCulture);
            }
        }
        
        public static string DESC_SwipeOrRightClickToSelect {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600687), resourceCulture);
            }
        }
        
        public static string DESC_ThankYouForUsingBc {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600714), resourceCulture);
            }
        }
        
        public static string DESC_TheRenteviaDriveIsNotMounted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600744), resourceCulture);
            }
        }
        
        public static string DESC_TheCallbackTimedOut {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601042), resourceCulture);
            }
        }
        
        public static string DESC_TheClientIdHasExpired {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601075), resourceCulture);
            }
        }
        
        public static string DESC_TheClientIdIsInvalid {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601106), resourceCulture);
            }
        }
        
        public static string DESC_TheKeyHolderWasNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601138), resourceCulture);
            }
        }
        
        public static string DESC_TheRequestedResourceWasNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600927), resourceCulture);
            }
        }
        
        public static string DESC_TheResourceWasNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600960), resourceCulture);
            }
        }
        
        public static string DESC_TheResourceWasNotModified {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695600994), resourceCulture);
            }
        }
        
        public static string DESC_TheSelectedDirectoryIsNotEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601289), resourceCulture);
            }
        }
        
        public static string DESC_ThisActionIsNotAuthorized {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601343), resourceCulture);
            }
        }
        
        public static string DESC_ThisFileTypeCannotBeViewed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601370), resourceCulture);
            }
        }
        
        public static string DESC_ThisPathIsReadOnly {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601152), resourceCulture);
            }
        }
        
        public static string DESC_TourBrowserInfo {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601190), resourceCulture);
            }
        }
        
        public static string DESC_TourEncryptionInfo {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601211), resourceCulture);
            }
        }
        
        public static string DESC_TourProviderInfo {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601241), resourceCulture);
            }
        }
        
        public static string DESC_TrashHasBeenDisabled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601277), resourceCulture);
            }
        }
        
        public static string DESC_TypeLicenseKeyIntoThisTextbox_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601565), resourceCulture);
            }
        }
        
        public static string DESC_UnableToConnect {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601602), resourceCulture);
            }
        }
        
        public static string DESC_UnableToUploadFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601639), resourceCulture);
            }
        }
        
        public static string DESC_UnauthorisedClient {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601413), resourceCulture);
            }
        }
        
        public static string DESC_UnderstandRisk {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601435), resourceCulture);
            }
        }
        
        public static string DESC_UnknownError {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601469), resourceCulture);
            }
        }
        
        public static string DESC_UnlinkThisDevice {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601493), resourceCulture);
            }
        }
        
        public static string DESC_UnsavedChanges {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695601513), resourceCulture);
            }
        }
        
        /// <summary>
        /// The ids from here on fall in a lower range than the entries above them. Each lookup
        /// depends only on its own integer, not on where the property sits in the file.
        /// </summary>
        public static string DESC_UpgradeOrRenewLicense {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591555), resourceCulture);
            }
        }
        
        public static string DESC_UpgradeToCreateGroups {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591586), resourceCulture);
            }
        }
        
        public static string DESC_UpgradeToEnableFilenameEncryption {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591629), resourceCulture);
            }
        }
        
        public static string DESC_UpgradeToEnableMoreLocations {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591664), resourceCulture);
            }
        }
        
        public static string DESC_UseABcAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591448), resourceCulture);
            }
        }
        
        public static string DESC_UseAsAdmin {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591475), resourceCulture);
            }
        }
        
        public static string DESC_UseBcWithLocalAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591497), resourceCulture);
            }
        }
        
        public static string DESC_UsernameNotAvailable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591528), resourceCulture);
            }
        }
        
        public static string DESC_ValidFrom_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591816), resourceCulture);
            }
        }
        #endif
        
        public static string DESC_ValidTo_COLON {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591853), resourceCulture);
            }
        }
        
        public static string DESC_VerifyIdentityContinue {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591876), resourceCulture);
            }
        }
        
        public static string DESC_WebFileNotSupported {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591910), resourceCulture);
            }
        }
        
        public static string DESC_WrongHeaderMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695591687), resourceCulture);
            }
        }
    }
}
