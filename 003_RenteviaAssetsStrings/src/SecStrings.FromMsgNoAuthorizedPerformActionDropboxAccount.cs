namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        public static string MSG_NoAuthorizedPerformActionDropboxAccount {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoConnectionToProvider {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoDebugLogRecordedYet {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoDisableLocationBecauseRequiredByCompanyPolicy {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoLocationsDefined {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoLocationsDefinedEnabledSelectCSPInSettings {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoLocationsDefinedOrEnabledPreferences {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoLogsStored {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoMoreUserCanBeCreated {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoMountBcDiskBecauseVirusbarriersRealtimeScanningEnabled {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoPermissionMoveSharedObject {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoPermissionPerformOperationSharedFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoPermissionsPerformOperationSharedFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoProgramRegistered {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoProxyActive {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoSuitableHeaderCached {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoTemplateHeaderFilenameEnc {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NotFound {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NotSupportedIcloudPleaseTurnWifiTryAgain {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoValidBcClassicFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NoWritePermission {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_NumberOfXBytesTooSmallForAESKeyProvideXBytes {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OldPasswordIncorrect {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OnlineOnlyFilesNotSupported {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_Only1LocalAccPerKeyFilePossible {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpCancelledModificationsPartlyAppliedToSubfoldersFiles {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpCannotBeCompletedFileInFolderOpen {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpCannotBeCompletedFileOpen {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpenedKeyFileInvalidMakeSureUseValid {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpenedKeyFileValid {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpenLocationSettingsToAddParentFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpenPrivacyPreferencesGrantAccess {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationCancelledFileHasNotBeenModified {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationCouldNotBeCompleted {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationFinishedButAllItemsSkipped {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationFinishedFileModifiedSuccessfully {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationHasFinishedNothingHasBeenModified {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNoPossibleBecauseDownloadingItemCancelled {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNoPossibleOnlineFilesWhenNoRunningXY {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNoPossibleOnlineItemsWhenSyncApp {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotCompletedCauseOnlineOnlyMakeOffline {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotPossibleOnDemandFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotPossibleOnDemandFileOffline {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotPossibleOnDemandFileProviderXNotRunning {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotPossibleOnDemandFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotPossibleOnDemandFolderOffline {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationNotPossibleOnDemandFolderProviderXNotRunning {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OperationRefusedByCloudProvider {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpFinishedSuccessfullyNothingModified {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OpFinishedSuccessfullySubfoldersFilesModified {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OSNoSupport {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_OutdatedFileFormatClickHereToFix {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PACFile {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordEnteredTooShort {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordExpiredSetNewOne {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordInvalid {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordMustBeXCharsLong {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordNEConfirmation {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordProtectionMustDisabledAllowFilesAppIntegration {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordProtectionMustEnabledDisallowFilesAppIntegration {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordRememberForbidden {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordStoreForbidden {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PasswordWrongConfirmed {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PathAlreadyExists {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PathLoadFailed {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PathTooLong {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PathTooLongCanEnableSupportInPreferences {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PathWouldChildFolderOfExistingLocation {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PathWouldParentFolderOfExistingLocation {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PinWronglyConfirmedPleaseTryAgain {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseAcceptTermsOfPrivacy {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseAcceptTermsOfUse {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseAddProvider {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseAddStorageProviderFirst {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseCheckTheEnteredDataAndTryAgain {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseChooseSubfolderToContinue {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseCompleteBcTour {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseCompletePurcaseInBrowserClickOk {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseConfirmDeleteSelectedItems {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseConfirmUnderstandLocalAccountUsage {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseConfirmUnderstandRememberPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseConfirmUseBcWithBcAccount {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseConfirmUseKeyFileUseBcLocalAccount {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseContactOurSupport {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseContactOurSupportForAssistance {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseContactSupportOrTryAgainLater {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseContactYourAdmin {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseEnterCurrentPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseEnterPasswordForFilesInBccFolderX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseEnterYourPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseEnterYourPin {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseLoginBcToUseAutomaticCameraUpload {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseMakeSureNoFilesOpenedInAnotherApp {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseMakeSureRememberThisPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseOpenSettingsUncheckOneOfOptions {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseReinstallProblemWithIncompletInstallation {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseReviewSkippdFilesManuallyDeleteX {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseReviewSkippedFilesManually {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectAFolderWithinTheSharedFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectAFolderWithinTheTeamFolder {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectAnotherDir {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectCountry {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectLicensBelowToUpgradeAccount {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectOtherDriveLetterInSettings {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSelectPlan {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseSpecifyWhatDoesntWorkHowReproduceIt {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseTypeInPassword {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseTypeInUsername {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseTypeValidDomain {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseTypeValidNetworkShare {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseTypeValidPath {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseTypeValidServerUrl {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PleaseUnselectRememberPasswordRetry {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PortHasToBeComposedOfNumbers {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_PrivateRsaKeyHasXBitWhichIsNotValid {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        public static string MSG_ProvidedPINMustBe4DigitsLong {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.FromMsgProvidedServerRespondedNoWebdavCompatible.Designer.cs)
        public static string MSG_ProvidedServerRespondedNoWebdavCompatible {
            get {
                string l = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return l;
            }
        }
        #endif
    }
}
