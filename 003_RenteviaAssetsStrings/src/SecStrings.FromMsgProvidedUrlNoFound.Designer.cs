namespace Rentevia.Assets.Strings {
    public partial class SecStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to {0} provided URL could not be translated to BaseUrl!.
        /// </summary>
        public static string MSG_ProvidedUrlNoFound {
            get {
                return ResourceManager.GetString("MSG_ProvidedUrlNoFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide firstname!.
        /// </summary>
        public static string MSG_ProvideFirstName {
            get {
                return ResourceManager.GetString("MSG_ProvideFirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a name regarding the corporate group.
        /// </summary>
        public static string MSG_ProvideGroupName {
            get {
                return ResourceManager.GetString("MSG_ProvideGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide lastname!.
        /// </summary>
        public static string MSG_ProvideLastName {
            get {
                return ResourceManager.GetString("MSG_ProvideLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide new password!.
        /// </summary>
        public static string MSG_ProvideNewPassword {
            get {
                return ResourceManager.GetString("MSG_ProvideNewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a password with at least {0} characters.
        /// </summary>
        public static string MSG_ProvideNewPasswordWithMinLength {
            get {
                return ResourceManager.GetString("MSG_ProvideNewPasswordWithMinLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide password!.
        /// </summary>
        public static string MSG_ProvidePassword {
            get {
                return ResourceManager.GetString("MSG_ProvidePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t read SSL certificate.\nPlease inform Rentevia support..
        /// </summary>
        public static string MSG_PROVIDER_CouldNotReadSSLCertificate {
            get {
                return ResourceManager.GetString("MSG_PROVIDER_CouldNotReadSSLCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of storage providers reached..
        /// </summary>
        public static string MSG_PROVIDER_MaxNumProviders {
            get {
                return ResourceManager.GetString("MSG_PROVIDER_MaxNumProviders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage provider {0} added..
        /// </summary>
        public static string MSG_ProviderXAdded {
            get {
                return ResourceManager.GetString("MSG_ProviderXAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage provider {0} right now downloading this file.\nPlease try it later again!.
        /// </summary>
        public static string MSG_ProviderXIsDownloadingThisFileTryAgainLater {
            get {
                return ResourceManager.GetString("MSG_ProviderXIsDownloadingThisFileTryAgainLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a valid address to server x.y.
        /// </summary>
        public static string MSG_ProvideValidAddressServerXY {
            get {
                return ResourceManager.GetString("MSG_ProvideValidAddressServerXY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a valid email address!.
        /// </summary>
        public static string MSG_ProvideValidEmail {
            get {
                return ResourceManager.GetString("MSG_ProvideValidEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a valid syntax for your password!.
        /// </summary>
        public static string MSG_ProvideValidPassword {
            get {
                return ResourceManager.GetString("MSG_ProvideValidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trying to autodetect proxy!.
        /// </summary>
        public static string MSG_ProxyAutoDetect {
            get {
                return ResourceManager.GetString("MSG_ProxyAutoDetect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You need to quit Rentevia in order to remove the Rentevia disk..
        /// </summary>
        public static string MSG_QuitRenteviaInOrderRemoveRenteviaDisk {
            get {
                return ResourceManager.GetString("MSG_QuitRenteviaInOrderRemoveRenteviaDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quota exceeded,\nplease remove some data or upgrade account.
        /// </summary>
        public static string MSG_QuotaExceeded {
            get {
                return ResourceManager.GetString("MSG_QuotaExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reached maximum number of locations allowed. Upgrade your account to add more..
        /// </summary>
        public static string MSG_ReachedMaximumNumberLocationsAllowed {
            get {
                return ResourceManager.GetString("MSG_ReachedMaximumNumberLocationsAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please read our detailed privacy policy.
        /// </summary>
        public static string MSG_ReadThePrivacyPolicy {
            get {
                return ResourceManager.GetString("MSG_ReadThePrivacyPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All files will be removed from offline access. Do you really want to continue?.
        /// </summary>
        public static string MSG_ReallyRemoveFromFavorites {
            get {
                return ResourceManager.GetString("MSG_ReallyRemoveFromFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Really remove from provider list?.
        /// </summary>
        public static string MSG_ReallyRemoveProvider {
            get {
                return ResourceManager.GetString("MSG_ReallyRemoveProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rebuilding Spotlight index failed. Please restart your Mac in order to complete Finder integration..
        /// </summary>
        public static string MSG_RebuildingSpotlightIndexFailedMac {
            get {
                return ResourceManager.GetString("MSG_RebuildingSpotlightIndexFailedMac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is recommended that you review your iCloud Drive options in the System Preferences to ensure a proper workflow between Rentevia and iCloud.\n\nFor more information please see our manual.
        /// </summary>
        public static string MSG_RecommendReviewIcloudDriveOptionsSystemPreferencesMake {
            get {
                return ResourceManager.GetString("MSG_RecommendReviewIcloudDriveOptionsSystemPreferencesMake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relaunching Finder failed. Please relaunch Finder manually or restart your Mac in order to complete Finder integration.
        /// </summary>
        public static string MSG_RelaunchFinderOrRestartMacCompleteFinderIntegration {
            get {
                return ResourceManager.GetString("MSG_RelaunchFinderOrRestartMacCompleteFinderIntegration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remounting virtual drive failed. Please restart Rentevia and make sure the settings for the drive letter (in &quot;Settings&quot; -&gt; &quot;Rentevia Disk&quot;) are valid..
        /// </summary>
        public static string MSG_RemountingVolumeFailed {
            get {
                return ResourceManager.GetString("MSG_RemountingVolumeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Owner cannot be deleted..
        /// </summary>
        public static string MSG_RemoveGroupOwnerNotAllowed {
            get {
                return ResourceManager.GetString("MSG_RemoveGroupOwnerNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing user from group failed!.
        /// </summary>
        public static string MSG_RemovingUserFromGoupFailed {
            get {
                return ResourceManager.GetString("MSG_RemovingUserFromGoupFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing {0} failed..
        /// </summary>
        public static string MSG_RemovingXFailed {
            get {
                return ResourceManager.GetString("MSG_RemovingXFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename failed!.
        /// </summary>
        public static string MSG_RenameFailed {
            get {
                return ResourceManager.GetString("MSG_RenameFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename failed destination file already exists!.
        /// </summary>
        public static string MSG_RenameFileAlreadyExists {
            get {
                return ResourceManager.GetString("MSG_RenameFileAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename failed destination folder already exists!.
        /// </summary>
        public static string MSG_RenameFolderAlreadyExists {
            get {
                return ResourceManager.GetString("MSG_RenameFolderAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation cancelled.
        /// </summary>
        public static string MSG_RequestCancelledByUser {
            get {
                return ResourceManager.GetString("MSG_RequestCancelledByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The requested operation could not be completed due to a file system limitation..
        /// </summary>
        public static string MSG_RequestedOperationFailedByCloudProvider {
            get {
                return ResourceManager.GetString("MSG_RequestedOperationFailedByCloudProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please resolve the problem and try again. If the problem persists, please contact your administrator..
        /// </summary>
        public static string MSG_ResolveWithCloudAdministratorSupport {
            get {
                return ResourceManager.GetString("MSG_ResolveWithCloudAdministratorSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please restart Rentevia to apply the changes&quot;.
        /// </summary>
        public static string MSG_RestartRenteviaToApplyChanges {
            get {
                return ResourceManager.GetString("MSG_RestartRenteviaToApplyChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please restart your computer or contact support..
        /// </summary>
        public static string MSG_RestartComputerOrContactSupport {
            get {
                return ResourceManager.GetString("MSG_RestartComputerOrContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Mac to benefit from better Finder integration..
        /// </summary>
        public static string MSG_RestartMacBenefitBetterFinderIntegration {
            get {
                return ResourceManager.GetString("MSG_RestartMacBenefitBetterFinderIntegration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revoking {0} as owner of&quot; +&quot; {1} failed..
        /// </summary>
        public static string MSG_RevokingXAsOwnerOfXFailed {
            get {
                return ResourceManager.GetString("MSG_RevokingXAsOwnerOfXFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected member is not yet loaded, please try again later..
        /// </summary>
        public static string MSG_SelectedMemberNotYetLoadedPleaseTryAgain {
            get {
                return ResourceManager.GetString("MSG_SelectedMemberNotYetLoadedPleaseTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select at least one group!.
        /// </summary>
        public static string MSG_SelectGroup {
            get {
                return ResourceManager.GetString("MSG_SelectGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentevia server not responding, please try again later!.
        /// </summary>
        public static string MSG_ServerNotResponding {
            get {
                return ResourceManager.GetString("MSG_ServerNotResponding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting a group owner is not allowed..
        /// </summary>
        public static string MSG_SetGroupOwnerNotAllowed {
            get {
                return ResourceManager.GetString("MSG_SetGroupOwnerNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The requested operation requires a new creation of your Rentevia drive. All changes have been saved successfully..
        /// </summary>
        public static string MSG_SettingChangeRequiresDeviceRemount {
            get {
                return ResourceManager.GetString("MSG_SettingChangeRequiresDeviceRemount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sharing has been disabled for this account..
        /// </summary>
        public static string MSG_SharingHasBeenDisabledForThisAccount {
            get {
                return ResourceManager.GetString("MSG_SharingHasBeenDisabledForThisAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is disabled in your Dropbox account. Dropbox restricts publicly-editable anonymous links to business and enterprise accounts only. Please ask your administrator..
        /// </summary>
        public static string MSG_SharingPublicAnonymousLinksDisabledAccount {
            get {
                return ResourceManager.GetString("MSG_SharingPublicAnonymousLinksDisabledAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is disabled in your OneDrive account. OneDrive restricts publicly-editable anonymous links to business and education accounts only. Please ask your administrator..
        /// </summary>
        public static string MSG_SharingPublicAnonymousLinksDisabledAccountOneDrive {
            get {
                return ResourceManager.GetString("MSG_SharingPublicAnonymousLinksDisabledAccountOneDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To start upgrading your Rentevia drive, please move it from its current location into a folder or file system location where you have read and write access..
        /// </summary>
        public static string MSG_SierraMovePortable {
            get {
                return ResourceManager.GetString("MSG_SierraMovePortable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in failed!.
        /// </summary>
        public static string MSG_SignInFailed {
            get {
                return ResourceManager.GetString("MSG_SignInFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign-in from another country is blocked for security reasons. Please try again later or contact administrator.
        /// </summary>
        public static string MSG_SigninOtherCountryOrContactAdministrator {
            get {
                return ResourceManager.GetString("MSG_SigninOtherCountryOrContactAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign-in from a different geographic location is blocked for security reasons..
        /// </summary>
        public static string MSG_SigninOtherLocationOrContactAdministrator {
            get {
                return ResourceManager.GetString("MSG_SigninOtherLocationOrContactAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please sign in to Rentevia to proceed!.
        /// </summary>
        public static string MSG_SignInToProceed {
            get {
                return ResourceManager.GetString("MSG_SignInToProceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signing out failed!.
        /// </summary>
        public static string MSG_SignOutFailed {
            get {
                return ResourceManager.GetString("MSG_SignOutFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to login with this device, please sign out from your other device or unlink it in &quot;My Devices&quot; on the website.
        /// </summary>
        public static string MSG_SignoutOtherDeviceOrUnlinkExistingDeviceWebsite {
            get {
                return ResourceManager.GetString("MSG_SignoutOtherDeviceOrUnlinkExistingDeviceWebsite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting your computer to a faster internet connection will reduce wait times significantly.
        /// </summary>
        public static string MSG_SlowInternetConnectionConnectFaster {
            get {
                return ResourceManager.GetString("MSG_SlowInternetConnectionConnectFaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some items were skipped during the import due to a failure.\nUse &quot;Retry skipped items&quot; in the import options to try importing them again..
        /// </summary>
        public static string MSG_SomeItemsSkippedImportRetrySkippedItems {
            get {
                return ResourceManager.GetString("MSG_SomeItemsSkippedImportRetrySkippedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The source folder could not be removed successfully. Please delete manually..
        /// </summary>
        public static string MSG_SourceFolderCouldNotBeRemovedDeleteManually {
            get {
                return ResourceManager.GetString("MSG_SourceFolderCouldNotBeRemovedDeleteManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spaces in file and folder names are not allowed..
        /// </summary>
        public static string MSG_SpacesNotAllowed {
            get {
                return ResourceManager.GetString("MSG_SpacesNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spotlight indexing of decrypted files is disabled. Spotlight indexing of decrypted files is automatically disabled if there is no Mac in your user account, which supports it..
        /// </summary>
        public static string MSG_SpotlightDisabledBecauseNoEnabledMac {
            get {
                return ResourceManager.GetString("MSG_SpotlightDisabledBecauseNoEnabledMac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spotlight indexing of decrypted files remains enabled. A Spotlight indexing for decrypted file can only be disabled if a Mac capable of deactivating the Spotlight indexing is available in your user account..
        /// </summary>
        public static string MSG_SpotlightStillEnabledBecauseNoDisabledMac {
            get {
                return ResourceManager.GetString("MSG_SpotlightStillEnabledBecauseNoDisabledMac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spotlight indexing of the decrypted files has been activated. Please be patient while your files are being indexed by Spotlight. This may take a couple of minutes to complete..
        /// </summary>
        public static string MSG_SpotlightSuccessfullyEnabledWillIndex {
            get {
                return ResourceManager.GetString("MSG_SpotlightSuccessfullyEnabledWillIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access to photos successfully activated.
        /// </summary>
        public static string MSG_STORAGE_PERMISSION_ACTIVATED {
            get {
                return ResourceManager.GetString("MSG_STORAGE_PERMISSION_ACTIVATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please go to your device settings and allow Rentevia to access storage..
        /// </summary>
        public static string MSG_STORAGE_PERMISSION_DENIED {
            get {
                return ResourceManager.GetString("MSG_STORAGE_PERMISSION_DENIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage provider not verified, loading Login..
        /// </summary>
        public static string MSG_StorageProviderNoVerified {
            get {
                return ResourceManager.GetString("MSG_StorageProviderNoVerified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentevia needs access to your photos to let you take pictures directly in Rentevia as well as to save pictures to your Rentevia drive..
        /// </summary>
        public static string MSG_StorePhotoRenteviaNeedsAccessYourPhotos {
            get {
                return ResourceManager.GetString("MSG_StorePhotoRenteviaNeedsAccessYourPhotos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License successfully activated!.
        /// </summary>
        public static string MSG_SuccessfullyActivatedLicense {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyActivatedLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully added new location {0}..
        /// </summary>
        public static string MSG_SuccessfullyAddedNewLocationX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyAddedNewLocationX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully added user {0} to group {1}.
        /// </summary>
        public static string MSG_SuccessfullyAddedUserXToGroupX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyAddedUserXToGroupX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully changed language!.
        /// </summary>
        public static string MSG_SuccessfullyChangedLanguage {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyChangedLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully changed settings.
        /// </summary>
        public static string MSG_SuccessfullyChangedThirdParty {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyChangedThirdParty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully created new group {0}..
        /// </summary>
        public static string MSG_SuccessfullyCreatedNewGroupX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyCreatedNewGroupX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully deleted group {0}.
        /// </summary>
        public static string MSG_SuccessfullyDeletedGroupX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyDeletedGroupX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully left group {0}.
        /// </summary>
        public static string MSG_SuccessfullyLeftGroupX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyLeftGroupX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully made {0} owner of {1}..
        /// </summary>
        public static string MSG_SuccessfullyMadeXOwnerOfX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyMadeXOwnerOfX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully removed {0}.
        /// </summary>
        public static string MSG_SuccessfullyRemovedX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyRemovedX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully removed {0} from {1}.
        /// </summary>
        public static string MSG_SuccessfullyRemovedXFromX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyRemovedXFromX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully renamed {0} to {1}..
        /// </summary>
        public static string MSG_SuccessfullyRenamedXToX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyRenamedXToX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully revoked {0} as owner of {1}.
        /// </summary>
        public static string MSG_SuccessfullyRevokedXAsOwnerOfX {
            get {
                return ResourceManager.GetString("MSG_SuccessfullyRevokedXAsOwnerOfX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully saved file!.
        /// </summary>
        public static string MSG_SuccessfullySavedFile {
            get {
                return ResourceManager.GetString("MSG_SuccessfullySavedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync client {0} at {1} is missing..
        /// </summary>
        public static string MSG_SyncClientXAtXIsMissing {
            get {
                return ResourceManager.GetString("MSG_SyncClientXAtXIsMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync client {0} is missing..
        /// </summary>
        public static string MSG_SyncClientXIsMissing {
            get {
                return ResourceManager.GetString("MSG_SyncClientXIsMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open file.
        /// </summary>
        public static string MSG_SyncOpenFile {
            get {
                return ResourceManager.GetString("MSG_SyncOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The system was unable to determine the correct extension, please reinstall Rentevia..
        /// </summary>
        public static string MSG_SystemCantDetermineCorrectFileExtension {
            get {
                return ResourceManager.GetString("MSG_SystemCantDetermineCorrectFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The system extension required for the Rentevia drive is not loaded. Open the system settings to enable the Rentevia drive..
        /// </summary>
        public static string MSG_SystemExtensionRequiredBcNoLoaded {
            get {
                return ResourceManager.GetString("MSG_SystemExtensionRequiredBcNoLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please store your recovery key on a private location you access only!\nWithout your recovery key you will not be able to restore access to any encrypted file.
        /// </summary>
        public static string MSG_TakeCareOfKeyFile {
            get {
                return ResourceManager.GetString("MSG_TakeCareOfKeyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentevia needs access to your camera to let you take pictures directly in Rentevia..
        /// </summary>
        public static string MSG_TakePhotoRenteviaNeedsAccessYourCamera {
            get {
                return ResourceManager.GetString("MSG_TakePhotoRenteviaNeedsAccessYourCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The desired file does already have a shared link!.
        /// </summary>
        public static string MSG_TheFileDoesAlreadyHaveASharedLink {
            get {
                return ResourceManager.GetString("MSG_TheFileDoesAlreadyHaveASharedLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The desired group has already access to this directory!.
        /// </summary>
        public static string MSG_TheGroupHasAlreadyAccessToThisDirectory {
            get {
                return ResourceManager.GetString("MSG_TheGroupHasAlreadyAccessToThisDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item could not be found in your linked cloud storage provider account..
        /// </summary>
        public static string MSG_TheItemCouldNotBeFoundInTheLinkedAccount {
            get {
                return ResourceManager.GetString("MSG_TheItemCouldNotBeFoundInTheLinkedAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item was removed from the cache..
        /// </summary>
        public static string MSG_TheItemWasRemovedFromTheCache {
            get {
                return ResourceManager.GetString("MSG_TheItemWasRemovedFromTheCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The provided PINs do not match..
        /// </summary>
        public static string MSG_TheProvidedPINsDoNotMatch {
            get {
                return ResourceManager.GetString("MSG_TheProvidedPINsDoNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The provided server address is not a valid URL..
        /// </summary>
        public static string MSG_TheProvidedServerAddressIsNotAValidUrl {
            get {
                return ResourceManager.GetString("MSG_TheProvidedServerAddressIsNotAValidUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The requested resource is not a file!.
        /// </summary>
        public static string MSG_TheRequestedResourceIsNotAFile {
            get {
                return ResourceManager.GetString("MSG_TheRequestedResourceIsNotAFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The requested resource is not a folder!.
        /// </summary>
        public static string MSG_TheRequestedResourceIsNotAFolder {
            get {
                return ResourceManager.GetString("MSG_TheRequestedResourceIsNotAFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There seems something wrong with the parameters!.
        /// </summary>
        public static string MSG_ThereSeemsSomethingWrongParameters {
            get {
                return ResourceManager.GetString("MSG_ThereSeemsSomethingWrongParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The desired user has already access to this directory!.
        /// </summary>
        public static string MSG_TheUserHasAlreadyAccessToThisDirectory {
            get {
                return ResourceManager.GetString("MSG_TheUserHasAlreadyAccessToThisDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User&apos;s keys are expired or not yet set.To use this feature keys are required. Please ask the opposite user to re-upload his keys. Afterwards you can try again..
        /// </summary>
        public static string MSG_TheUsersKeysAreExpiredOrNotYetSet {
            get {
                return ResourceManager.GetString("MSG_TheUsersKeysAreExpiredOrNotYetSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This directory has not yet been encrypted!\nWill be encrypted automatically soon..
        /// </summary>
        public static string MSG_ThisDirectoryHasNotYetBeenEncrypted {
            get {
                return ResourceManager.GetString("MSG_ThisDirectoryHasNotYetBeenEncrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This file has not yet been encrypted!\nIt will be encrypted automatically in a few minutes..
        /// </summary>
        public static string MSG_ThisFileHasNotYetBeenEncrypted {
            get {
                return ResourceManager.GetString("MSG_ThisFileHasNotYetBeenEncrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation is limited to {0} elements. Proceed with {1}?.
        /// </summary>
        public static string MSG_ThisOperationIsLimitedToXElementsProceedWithY {
            get {
                return ResourceManager.GetString("MSG_ThisOperationIsLimitedToXElementsProceedWithY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation is limited to {0}. Proceed with {1}?.
        /// </summary>
        public static string MSG_ThisOperationIsLimitedToXProceedWithY {
            get {
                return ResourceManager.GetString("MSG_ThisOperationIsLimitedToXProceedWithY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For example open a device with Rentevia from its own internal location (other than AirDrop)..
        /// </summary>
        public static string MSG_THREEDOTS_OpenDeviceBcBesidesAirdrop {
            get {
                return ResourceManager.GetString("MSG_THREEDOTS_OpenDeviceBcBesidesAirdrop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thats it, now you are able to start using Rentevia. Via &quot;Open key file with Rentevia&quot; you can specify another key file or integrate Rentevia on other devices..
        /// </summary>
        public static string MSG_THREEDOTS_OpenKeyFileBc {
            get {
                return ResourceManager.GetString("MSG_THREEDOTS_OpenKeyFileBc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many requests have been made to the provider. Please try again later..
        /// </summary>
        public static string MSG_TooManyRequests {
            get {
                return ResourceManager.GetString("MSG_TooManyRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many unlocking attempts with PIN failed. Please enter your full email and master password combination to unlock.
        /// </summary>
        public static string MSG_TooManyUnlockAttemptsFailedEnterPassword {
            get {
                return ResourceManager.GetString("MSG_TooManyUnlockAttemptsFailedEnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your Rentevia is now ready to use.
        ///Remove the Rentevia Demo Container&quot; to start using your own cloud storage!.
        /// </summary>
        public static string MSG_TOUR_EndTextLoginReady {
            get {
                return ResourceManager.GetString("MSG_TOUR_EndTextLoginReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It seems you are trying to create files or folders today in a folder which is not encrypted. Please note files or folders beyond Rentevia demo container are stored unencrypted..
        /// </summary>
        public static string MSG_TryingCreateFileOrFolderInsideFolderInvalid {
            get {
                return ResourceManager.GetString("MSG_TryingCreateFileOrFolderInsideFolderInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This file does not seem to be encrypted by Rentevia. Would you like to encrypt it?.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFileFolderWantToEncrypt {
            get {
                return ResourceManager.GetString("MSG_TryingCreateUnencryptedFileFolderWantToEncrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We are still determining whether the following files or folders are encrypted by Rentevia. Please note that any file or folder that does not display a corresponding Rentevia extension icon will not be Rentevia-encrypted. Would you like to encrypt these files and folders now?.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFilesFoldersWantToEncrypt {
            get {
                return ResourceManager.GetString("MSG_TryingCreateUnencryptedFilesFoldersWantToEncrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This file does not seem to be encrypted by Rentevia. Would you like to encrypt it now?.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFileWantToEncrypt {
            get {
                return ResourceManager.GetString("MSG_TryingCreateUnencryptedFileWantToEncrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This folder does not seem to be encrypted by Rentevia. Would you like to encrypt it now?.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFolderWantToEncrypt {
            get {
                return ResourceManager.GetString("MSG_TryingCreateUnencryptedFolderWantToEncrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to find destination folder for camera uploads. Please reenable camera uploads in the integration settings..
        /// </summary>
        public static string MSG_UnableFindDestinationFolderCameraUploadReenableSettings {
            get {
                return ResourceManager.GetString("MSG_UnableFindDestinationFolderCameraUploadReenableSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All members of the group have to grant access to all files again!.
        /// </summary>
        public static string MSG_UnableToLeaveGroup {
            get {
                return ResourceManager.GetString("MSG_UnableToLeaveGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem saving all your changes for the file {0}. Please try again..
        /// </summary>
        public static string MSG_UnableToSaveAllDataForFileX {
            get {
                return ResourceManager.GetString("MSG_UnableToSaveAllDataForFileX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload to this directory is not possible the directory is set to &quot;readonly&quot;.
        /// </summary>
        public static string MSG_UnableToUploadFileDirectoryIsReadOnly {
            get {
                return ResourceManager.GetString("MSG_UnableToUploadFileDirectoryIsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not authorized.
        /// </summary>
        public static string MSG_Unauthorized {
            get {
                return ResourceManager.GetString("MSG_Unauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot quit Rentevia while some operations are still pending..
        /// </summary>
        public static string MSG_UncompletedActivities {
            get {
                return ResourceManager.GetString("MSG_UncompletedActivities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown encrypt status!.
        /// </summary>
        public static string MSG_UnknownEncryptStatus {
            get {
                return ResourceManager.GetString("MSG_UnknownEncryptStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown error, restart Rentevia Disk and try again.
        /// </summary>
        public static string MSG_UnknownError {
            get {
                return ResourceManager.GetString("MSG_UnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unknown error occurred, please contact Rentevia Support..
        /// </summary>
        public static string MSG_UnknownErrorProblemPersistsMac {
            get {
                return ResourceManager.GetString("MSG_UnknownErrorProblemPersistsMac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown keyfile format!.
        /// </summary>
        public static string MSG_UnknownKeyFileFormat {
            get {
                return ResourceManager.GetString("MSG_UnknownKeyFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown server error!.
        /// </summary>
        public static string MSG_UnknownServerError {
            get {
                return ResourceManager.GetString("MSG_UnknownServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlinking this device removes settings, cache and signs out from Rentevia. If you unlink&quot; +&quot; this device forever, it can&apos;t be signed in again until the owner of the account signs in on another device..
        /// </summary>
        public static string MSG_UnlinkDeviceRemovesSettingsCacheAndSignOut {
            get {
                return ResourceManager.GetString("MSG_UnlinkDeviceRemovesSettingsCacheAndSignOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlocking master key failed!.
        /// </summary>
        public static string MSG_UnlockingMasterKeyFailed {
            get {
                return ResourceManager.GetString("MSG_UnlockingMasterKeyFailed", resourceCulture);
            }
        }
    }
}
