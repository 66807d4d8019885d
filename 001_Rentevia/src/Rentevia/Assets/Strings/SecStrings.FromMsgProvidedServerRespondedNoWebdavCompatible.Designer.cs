namespace Rentevia.Assets.Strings {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class SecStrings {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The provided server did not respond with a webdav compatible response. Please try again later. ähnelt.
        /// </summary>
        public static string MSG_ProvidedServerRespondedNoWebdavCompatible {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675850), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgProvidedUrlNoFound.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The provided url could not be found. Please check the parameters and try again. ähnelt.
        /// </summary>
        public static string MSG_ProvidedUrlNoFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675654), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide your first name ähnelt.
        /// </summary>
        public static string MSG_ProvideFirstName {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675685), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide a group name. ähnelt.
        /// </summary>
        public static string MSG_ProvideGroupName {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675710), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide your last name ähnelt.
        /// </summary>
        public static string MSG_ProvideLastName {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675731), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide a new password. ähnelt.
        /// </summary>
        public static string MSG_ProvideNewPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675765), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide a new password with least {0} characters. ähnelt.
        /// </summary>
        public static string MSG_ProvideNewPasswordWithMinLength {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676040), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide your password ähnelt.
        /// </summary>
        public static string MSG_ProvidePassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676082), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Could not read the server SSL certificate ähnelt.
        /// </summary>
        public static string MSG_PROVIDER_CouldNotReadSSLCertificate {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676116), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximum number of providers reached. Please contact the administrator. ähnelt.
        /// </summary>
        public static string MSG_PROVIDER_MaxNumProviders {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676154), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} has been successfully added to the Rentevia Drive. ähnelt.
        /// </summary>
        public static string MSG_ProviderXAdded {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675943), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} is downloading this file, please try again later. ähnelt.
        /// </summary>
        public static string MSG_ProviderXIsDownloadingThisFileTryAgainLater {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675966), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide a valid http/https address of your Server ähnelt.
        /// </summary>
        public static string MSG_ProvideValidAddressServerXY {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676020), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide a valid e-mail address. ähnelt.
        /// </summary>
        public static string MSG_ProvideValidEmail {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676306), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please provide a valid password. ähnelt.
        /// </summary>
        public static string MSG_ProvideValidPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676342), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auto-detect ähnelt.
        /// </summary>
        public static string MSG_ProxyAutoDetect {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676375), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die To remove Rentevia Disk is not attached, first quit Rentevia by right-clicking the Rentevia tray icon or from the Finder App. Then open Rentevia again, navigate to Settings and find this error message as well as buttons to quickly remove Rentevia Disk without the need to restart computer. ähnelt.
        /// </summary>
        public static string MSG_QuitRenteviaInOrderRemoveRenteviaDisk {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676393), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Quote exceeded. ähnelt.
        /// </summary>
        public static string MSG_QuotaExceeded {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676197), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You reached the maximum number of locations you are allowed. ähnelt.
        /// </summary>
        public static string MSG_ReachedMaximumNumberLocationsAllowed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676221), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Read the Privacy Policy ähnelt.
        /// </summary>
        public static string MSG_ReadThePrivacyPolicy {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695676258), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Really remove from favorites? ähnelt.
        /// </summary>
        public static string MSG_ReallyRemoveFromFavorites {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674499), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Really remove provider? ähnelt.
        /// </summary>
        public static string MSG_ReallyRemoveProvider {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674543), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rebuilding Spotlight index failed because the Mac with the index was not attached. ähnelt.
        /// </summary>
        public static string MSG_RebuildingSpotlightIndexFailedMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674572), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We recommend reviewing the account for problems by visiting the iCloud System Preferences or icloud.com. Please those visit and make sure to turn iCloud Drive off, select to keep removed files removed in Rentevia Drive, password-protect your Mac, and turn off Find My Mac. You do not need to remove files or empty iCloud Drive. Then try again. If you do not wish to disable iCloud Drive, you can also import the workaround license. ähnelt.
        /// </summary>
        public static string MSG_RecommendReviewIcloudDriveOptionsSystemPreferencesMake {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674608), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We recommend relaunching Finder or restarting your Mac to complete Finder integration. ähnelt.
        /// </summary>
        public static string MSG_RelaunchFinderOrRestartMacCompleteFinderIntegration {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674419), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remounting Rentevia Disk failed. Disk must be unmounted while switching between Storage Provider connections. ähnelt.
        /// </summary>
        public static string MSG_RemountingVolumeFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674481), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please do not remove the drive letter assignment while Rentevia is shutting down. Once Rentevia has completed the shut down process you can remove the drive letter assignment by clicking the DRIVE button. ähnelt.
        /// </summary>
        public static string MSG_RemoveDriveLetterAssignmentTryAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674768), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgProvidedUrlNoFound.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The group owner cannot be removed from the group. ähnelt.
        /// </summary>
        public static string MSG_RemoveGroupOwnerNotAllowed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674822), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removing user from group failed. ähnelt.
        /// </summary>
        public static string MSG_RemovingUserFromGoupFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674861), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removing provider &apos;{0}&apos; failed. ähnelt.
        /// </summary>
        public static string MSG_RemovingXFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674632), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Renaming failed. ähnelt.
        /// </summary>
        public static string MSG_RenameFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674658), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Renaming failed. A file with the same name already exists. ähnelt.
        /// </summary>
        public static string MSG_RenameFileAlreadyExists {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674683), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Renaming failed. A folder with the same name already exists. ähnelt.
        /// </summary>
        public static string MSG_RenameFolderAlreadyExists {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674725), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The request could not be completed due to the user&apos;s request. ähnelt.
        /// </summary>
        public static string MSG_RequestCancelledByUser {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675009), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The requested operation cannot be completed due to a conflict with the cloud provider. ähnelt.
        /// </summary>
        public static string MSG_RequestedOperationFailedByCloudProvider {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675040), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rentevia will require re-authentication when launching the application. ähnelt.
        /// </summary>
        public static string MSG_RequireReAuthenticationWhenLaunchingApp {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675090), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Turning on background updates, auto-launch, and action with device unlock and device attach does require you turn off battery optimization. ähnelt.
        /// </summary>
        public static string MSG_RequireTurnedOffBatteryOptimization {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674892), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please select &apos;Reset application data...&apos;, to continue. ähnelt.
        /// </summary>
        public static string MSG_ResetAppToContinue {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674930), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgProvidedUrlNoFound.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please try again, possibly with a different Network or contact your Cloud administrator for support. ähnelt.
        /// </summary>
        public static string MSG_ResolveWithCloudAdministratorSupport {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695674961), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Operating system drivers must be updated. Restart Rentevia to apply changes. ähnelt.
        /// </summary>
        public static string MSG_RestartRenteviaToApplyChanges {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675270), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We recommend restarting the computer to fix this issue. If that does not work, please contact support ähnelt.
        /// </summary>
        public static string MSG_RestartComputerOrContactSupport {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675304), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We recommend restarting your Mac to complete Finder integration. This will provide better Finder integration. ähnelt.
        /// </summary>
        public static string MSG_RestartMacBenefitBetterFinderIntegration {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675346), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Revoking owner permission for &quot;{0}&quot; on &quot;{1}&quot; failed. ähnelt.
        /// </summary>
        public static string MSG_RevokingXAsOwnerOfXFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675151), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The selected member is not yet loaded. Please wait a moment and try again. ähnelt.
        /// </summary>
        public static string MSG_SelectedMemberNotYetLoadedPleaseTryAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675179), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please select a group. ähnelt.
        /// </summary>
        public static string MSG_SelectGroup {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675236), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Server not responding ähnelt.
        /// </summary>
        public static string MSG_ServerNotResponding {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695675250), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The user cannot be set as group owner. ähnelt.
        /// </summary>
        public static string MSG_SetGroupOwnerNotAllowed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665296), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Setting change will remove Rentevia Disk. Please remount Rentevia Disk after clicking OK. ähnelt.
        /// </summary>
        public static string MSG_SettingChangeRequiresDeviceRemount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665330), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have permissions to share this item. After you have placed the item in a shared folder please try again. ähnelt.
        /// </summary>
        public static string MSG_SharingForbidden {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665377), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgProvidedUrlNoFound.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have permissions to share this item. Your administrator has disabled file sharing in your cloud provider. ähnelt.
        /// </summary>
        public static string MSG_SharingHasBeenDisabledForThisAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665402), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have permissions to share this item. Public anonymous links exchange is disabled for your account. ähnelt.
        /// </summary>
        public static string MSG_SharingPublicAnonymousLinksDisabledAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665195), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have permissions to share this item. Public anonymous links exchange is disabled for your account. Are you sharing personal OneDrive items as a OneDrive Business, University, or Apple user? Share personal OneDrive items as a personal user only. ähnelt.
        /// </summary>
        public static string MSG_SharingPublicAnonymousLinksDisabledAccountOneDrive {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665254), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die To move portable Rentevia on macOS 10.13 or higher, please sign out and use the Installer to perform the move. Once the move is finished your portable Rentevia will work again. ähnelt.
        /// </summary>
        public static string MSG_SierraMovePortable {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665573), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sign-in failed. Please try again. ähnelt.
        /// </summary>
        public static string MSG_SignInFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665592), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sign in again, sign in from another device, sign in from another country, or contact your administrator for support. ähnelt.
        /// </summary>
        public static string MSG_SigninOtherCountryOrContactAdministrator {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665617), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sign in again, sign in from another location, or contact your administrator for support. ähnelt.
        /// </summary>
        public static string MSG_SigninOtherLocationOrContactAdministrator {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665410), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please sign in to proceed ähnelt.
        /// </summary>
        public static string MSG_SignInToProceed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665470), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sign-out failed. Please try again. ähnelt.
        /// </summary>
        public static string MSG_SignOutFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665488), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sign out from existing device, unlink existing on the website or contact your administrator for support. ähnelt.
        /// </summary>
        public static string MSG_SignoutOtherDeviceOrUnlinkExistingDeviceWebsite {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665512), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slow internet connection. Please switch to a faster connection. ähnelt.
        /// </summary>
        public static string MSG_SlowInternetConnectionConnectFaster {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665826), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Some items could not be imported and were skipped. Retry skipped items under Settings &gt; Troubleshoot / Advanced Options. ähnelt.
        /// </summary>
        public static string MSG_SomeItemsSkippedImportRetrySkippedItems {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665872), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The source folder could not be removed, please delete it manually. ähnelt.
        /// </summary>
        public static string MSG_SourceFolderCouldNotBeRemovedDeleteManually {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665666), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spaces not allowed. ähnelt.
        /// </summary>
        public static string MSG_SpacesNotAllowed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665720), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spotlight disabled because no enabled Mac is attached. ähnelt.
        /// </summary>
        public static string MSG_SpotlightDisabledBecauseNoEnabledMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665757), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spotlight is still enabled because no disabled Mac is attached. ähnelt.
        /// </summary>
        public static string MSG_SpotlightStillEnabledBecauseNoDisabledMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695666050), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spotlight was successfully enabled for the Mac and will index files after you restart Rentevia. ähnelt.
        /// </summary>
        public static string MSG_SpotlightSuccessfullyEnabledWillIndex {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695666110), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spotlight is temporarily unavailable due to incompatibility with non-local files. If possible, disable iCloud Drive. ähnelt.
        /// </summary>
        public static string MSG_SpotlightTemporarilyUnavailableIncompatibility {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695666158), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please start {0} and try again. ähnelt.
        /// </summary>
        public static string MSG_StartXAndTryAgain {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665953), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgProvidedUrlNoFound.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storage permission activated. ähnelt.
        /// </summary>
        public static string MSG_STORAGE_PERMISSION_ACTIVATED {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665989), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storage permission denied. Rentevia cannot continue without granting the permission. ähnelt.
        /// </summary>
        public static string MSG_STORAGE_PERMISSION_DENIED {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695666018), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storage provider information could not be retrieved. Try to sign in again. ähnelt.
        /// </summary>
        public static string MSG_StorageProviderNoVerified {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664270), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rentevia needs access to your photos for taking photos in Rentevia Drive. ähnelt.
        /// </summary>
        public static string MSG_StorePhotoRenteviaNeedsAccessYourPhotos {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664298), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die License activated successfully. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyActivatedLicense {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664358), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New location {0} successfully added. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyAddedNewLocationX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664143), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Successfully added user &quot;{0}&quot; to group &quot;{1}&quot; as a &quot;{2}&quot;. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyAddedUserXToGroupX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664183), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Language changed successfully. All relevant Rentevia processes were restarted. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyChangedLanguage {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664222), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Third-party apps have read-only access unless you manually save, modify, or rename files. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyChangedThirdParty {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664516), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Successfully created new group &quot;{0}&quot;. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyCreatedNewGroupX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664556), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Successfully deleted group &quot;{0}&quot; and restricted access to added resources. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyDeletedGroupX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664597), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Successfully left group &quot;{0}&quot;. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyLeftGroupX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664625), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Successfully made &quot;{0}&quot; owner of &quot;{1}&quot;. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyMadeXOwnerOfX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664400), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Provider &apos;{0}&apos; removed. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyRemovedX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664444), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0}&quot; and its corresponding entry in group &quot;{1}&quot; successfully removed. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyRemovedXFromX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664477), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Successfully renamed &apos;{0}&apos; to &apos;{1}&apos;. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyRenamedXToX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664505), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Owner permission for &quot;{0}&quot; on &quot;{1}&quot; successfully revoked. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullyRevokedXAsOwnerOfX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664795), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die File &apos;{0}&apos; successfully saved. ähnelt.
        /// </summary>
        public static string MSG_SuccessfullySavedFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664834), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sync client &quot;{0}&quot; expected at &quot;{1}&quot; is missing. Please see the website for download links or click &apos;change folder&apos; to select an existing sync client. ähnelt.
        /// </summary>
        public static string MSG_SyncClientXAtXIsMissing {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664866), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sync client &quot;{0}&quot; is missing. Please see the website for download links or click &apos;change folder&apos; to select an existing sync client. ähnelt.
        /// </summary>
        public static string MSG_SyncClientXIsMissing {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664652), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sync of open files cannot be guaranteed, and files may be encrypted twice. For sync issues close open files and folders, sync again, reload synced files in Rentevia Drive, redownload open files, and contact storage provider support for sync issues. ähnelt.
        /// </summary>
        public static string MSG_SyncOpenFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664685), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System is unable to determine the correct extension to display with this file. Please open with the file with the correct application. ähnelt.
        /// </summary>
        public static string MSG_SystemCantDetermineCorrectFileExtension {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664698), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System extension required because no Rentevia Disk is loaded. ähnelt.
        /// </summary>
        public static string MSG_SystemExtensionRequiredBcNoLoaded {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664756), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Take care of your key file. You are solely responsible for the secure storage of this key file. Keep the key file and your password at a place where only you have access, like your personal USB-flash drive or another secure location. ähnelt.
        /// </summary>
        public static string MSG_TakeCareOfKeyFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665048), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rentevia needs access to your camera for taking photos in Rentevia Drive. ähnelt.
        /// </summary>
        public static string MSG_TakePhotoRenteviaNeedsAccessYourCamera {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665084), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The targeted file already has a shared link. ähnelt.
        /// </summary>
        public static string MSG_TheFileDoesAlreadyHaveASharedLink {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665129), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The group has already access to this directory. ähnelt.
        /// </summary>
        public static string MSG_TheGroupHasAlreadyAccessToThisDirectory {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664925), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The item could not be found in the linked account. Maybe it has been deleted already. ähnelt.
        /// </summary>
        public static string MSG_TheItemCouldNotBeFoundInTheLinkedAccount {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664975), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The item was removed from the cache since the file already exists in the linked account. ähnelt.
        /// </summary>
        public static string MSG_TheItemWasRemovedFromTheCache {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695665016), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The provided passwords do not match! ähnelt.
        /// </summary>
        public static string MSG_TheProvidedPINsDoNotMatch {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663264), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The provided server address is not a valid url. ähnelt.
        /// </summary>
        public static string MSG_TheProvidedServerAddressIsNotAValidUrl {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663308), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The provided file path is invalid, because that path references a folder. ähnelt.
        /// </summary>
        public static string MSG_TheRequestedResourceIsNotAFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663359), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The requested file path references a file, not a folder. ähnelt.
        /// </summary>
        public static string MSG_TheRequestedResourceIsNotAFolder {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663142), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die There seems something wrong with the parameters you provided. ähnelt.
        /// </summary>
        public static string MSG_ThereSeemsSomethingWrongParameters {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663179), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The user has already access to this directory. ähnelt.
        /// </summary>
        public static string MSG_TheUserHasAlreadyAccessToThisDirectory {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663230), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The users keys are expired or not yet set. ähnelt.
        /// </summary>
        public static string MSG_TheUsersKeysAreExpiredOrNotYetSet {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663529), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This directory has not yet been encrypted, remove it to get rid of the warning icon. ähnelt.
        /// </summary>
        public static string MSG_ThisDirectoryHasNotYetBeenEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663581), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This file has not yet been encrypted, remove it to get rid of the warning icon. ähnelt.
        /// </summary>
        public static string MSG_ThisFileHasNotYetBeenEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663363), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This operation is limited to {0}. ähnelt.
        /// </summary>
        public static string MSG_ThisOperationIsLimitedToX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663402), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgProvidedUrlNoFound.Designer.cs, 003_RenteviaAssetsStrings/src/SecStrings.FromMsgUnmountingBcDiskFailedMac.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This operation is limited to {0} elements, proceed with {1} elements? ähnelt.
        /// </summary>
        public static string MSG_ThisOperationIsLimitedToXElementsProceedWithY {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663446), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This operation is limited to {0}, proceed with {1} elements? ähnelt.
        /// </summary>
        public static string MSG_ThisOperationIsLimitedToXProceedWithY {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663758), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ... or open Rentevia Drive from another device. Just keep the &apos;official&apos; Rentevia app acccessible, for example your Documents, Desktop, or iCloud Drive folder. ähnelt.
        /// </summary>
        public static string MSG_THREEDOTS_OpenDeviceBcBesidesAirdrop {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663806), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ... or open Rentevia Drive to unlock it for you. ähnelt.
        /// </summary>
        public static string MSG_THREEDOTS_OpenKeyFileBc {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663855), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Your account or network was blocked from the cloud storage provider. Please try again later, try again with another network, or contact your cloud administrator for support. ähnelt.
        /// </summary>
        public static string MSG_TooManyRequests {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663625), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too many unlock attempts failed. Please restart the app and enter your app password. ähnelt.
        /// </summary>
        public static string MSG_TooManyUnlockAttemptsFailedEnterPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663651), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Authentication and keys exchange successfully completed. Your Rentevia account is all set and ready for you! ähnelt.
        /// </summary>
        public static string MSG_TOUR_EndTextLoginReady {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663708), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cannot create file or folder inside an invalid parent folder. Try to resolve naming conflict first, then remount Rentevia Drive if necessary. ähnelt.
        /// </summary>
        public static string MSG_TryingCreateFileOrFolderInsideFolderInvalid {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663743), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are trying to upload an unencrypted file and folder. You might want to encrypt these items. ähnelt.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFileFolderWantToEncrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664053), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are trying to upload unencrypted files and folders, do you want to encrypt them? ähnelt.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFilesFoldersWantToEncrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695664108), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are trying to upload an unencrypted file, do you want to encrypt this file? ähnelt.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFileWantToEncrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663905), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are trying to upload an unencrypted folder, do you want to encrypt this folder? ähnelt.
        /// </summary>
        public static string MSG_TryingCreateUnencryptedFolderWantToEncrypt {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663954), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unable to find destination storage engine camera upload. Please disable and enable camera upload in Settings. ähnelt.
        /// </summary>
        public static string MSG_UnableFindDestinationFolderCameraUploadReenableSettings {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662217), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unable to leave group. Please try again later. ähnelt.
        /// </summary>
        public static string MSG_UnableToLeaveGroup {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662283), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unable to save all relevant data for the file &apos;{0}&apos;. ähnelt.
        /// </summary>
        public static string MSG_UnableToSaveAllDataForFileX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662318), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unable to upload file because the selected location is read-only, but Rentevia does not have the &quot;Full Disk Access&quot; permission. We recommend selecting a different Rentevia folder or enabling the &quot;Full Disk Access&quot; permission. ähnelt.
        /// </summary>
        public static string MSG_UnableToUploadFileDirectoryIsReadOnly {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662100), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unauthorized, please sign in again. ähnelt.
        /// </summary>
        public static string MSG_Unauthorized {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662148), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Uncompleted activities may prevent the current operation to complete or finish successfully. ähnelt.
        /// </summary>
        public static string MSG_UncompletedActivities {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662173), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unknown or unsupported encryption status: {0}. ähnelt.
        /// </summary>
        public static string MSG_UnknownEncryptStatus {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662205), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An unknown error ocurred: {0} ähnelt.
        /// </summary>
        public static string MSG_UnknownError {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662482), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An unknown error occured. If the problem persists, please submit this support request: {0}. If authenticated, click the menu icon and select Support. ähnelt.
        /// </summary>
        public static string MSG_UnknownErrorProblemPersistsMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662507), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An unknown key file format was provided. ähnelt.
        /// </summary>
        public static string MSG_UnknownKeyFileFormat {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662546), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unknown server error. ähnelt.
        /// </summary>
        public static string MSG_UnknownServerError {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662579), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlink Device removes settings, cache and sign out. Unlink device together with paired Device Protect app to remove sign-in limit. ähnelt.
        /// </summary>
        public static string MSG_UnlinkDeviceRemovesSettingsCacheAndSignOut {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662358), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlocking master key failed. ähnelt.
        /// </summary>
        public static string MSG_UnlockingMasterKeyFailed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662413), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unmounting Rentevia disk failed. ähnelt.
        /// </summary>
        public static string MSG_UnmountingBcDiskFailedMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662446), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unmounting Rentevia disk timed out. Try again once Rentevia is done moving drive. ähnelt.
        /// </summary>
        public static string MSG_UnmountingBcDiskTimedOutMac {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662730), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The last group owner cannot be removed. ähnelt.
        /// </summary>
        public static string MSG_UnsetLastGroupOwnerNotAllowed {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662768), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Updating Rentevia is not allowed by the administrator. Please contact your administrator or download a new Rentevia Installer. ähnelt.
        /// </summary>
        public static string MSG_UpdatingDisabledAskAdmin {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662808), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New file names can be longer than old filenames, which could impact syncing in your account. Rentevia can warn if names exceed limits, and also has an option to shorten and obfuscate names. Your Rentevia license does not support longer name length options. ähnelt.
        /// </summary>
        public static string MSG_upgrade_dialog_text_filename_encryption {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662597), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die To remove limits from rename operations, upgrade your Rentevia license. Please import the workaround license. ähnelt.
        /// </summary>
        public static string MSG_UpgradeOrImportLicense {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662647), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancelling upload. ähnelt.
        /// </summary>
        public static string MSG_UploadCancelled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662678), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Upload completed. ähnelt.
        /// </summary>
        public static string MSG_UploadComplete {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662696), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Upload completted unsuccessfully. ähnelt.
        /// </summary>
        public static string MSG_UploadCompletWithErrors {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662979), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Uploading a file inside an encrypted folder does lead to an encrypted file. ähnelt.
        /// </summary>
        public static string MSG_UploadingFileIntoEncFolderLeadsEncFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663021), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Uploading photos was paused because Rentevia is disabled or Rentevia Drive is unloaded. Please relaunch Rentevia, enable the &apos;Run in background&apos; option under settings, or contact support. ähnelt.
        /// </summary>
        public static string MSG_UploadingPhotosPausedReopenBcX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695663068), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rentevia needs access to your photos for uploading picture to Rentevia Drive. ähnelt.
        /// </summary>
        public static string MSG_UploadPhotoRenteviaNeedsAccessYourPhotos {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662855), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Upload started. ähnelt.
        /// </summary>
        public static string MSG_UploadStarted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662898), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Upload timed out, try again later or call support. Close open files first, please. ähnelt.
        /// </summary>
        public static string MSG_UploadTimedOutCloseCurrent {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662922), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rentevia requires access to your microphone to upload video to Rentevia Drive. ähnelt.
        /// </summary>
        public static string MSG_UploadVideoBcNeedsAccessMicrophone {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695662961), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Your current license does not support longer file and folder names. Your current license does not allow files renamed to longer than &quot;{0}&quot; characters. Change Advanced Settings. ähnelt.
        /// </summary>
        public static string MSG_UpradeForFilenameEncryption {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669412), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The provided server address is not a valid url. ähnelt.
        /// </summary>
        public static string MSG_URLNotValid {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669442), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The user already has the selected permissions. ähnelt.
        /// </summary>
        public static string MSG_UserAlreadyHasPermission {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669464), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The target user is already member of this group. ähnelt.
        /// </summary>
        public static string MSG_UserAlreadyMemberOfGroup {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669253), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Consentation of the user is missing to use the groups feature. Please contact your administrator. ähnelt.
        /// </summary>
        public static string MSG_UserConsentMissing {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669286), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The user could not be added to the group. Proably device limits reached or inconsistent in account status. ähnelt.
        /// </summary>
        public static string MSG_UserCouldNotBeAdded {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669317), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User either restricted by administrator or has a free personal account. ähnelt.
        /// </summary>
        public static string MSG_UserEitherFreePersonalOrRestrictedByCompanyAdmin {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669339), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User already has access to the file because the containing folder is shared. ähnelt.
        /// </summary>
        public static string MSG_UserHasAllreadyAccesToFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669660), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The user&apos;s keys have expired or is not yet set, and must sign in again to Rentevia and reset its keys. ähnelt.
        /// </summary>
        public static string MSG_UserKeysExpired {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669691), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User must sign in to this Rentevia Drive or running Rentevia application before selected operation can completed. As an alternative you can also add below user as a member to the group. ähnelt.
        /// </summary>
        public static string MSG_UserMustSigninBcApplicationBeforeOperationCompleted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669725), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The username provided may no valid {0} username. ähnelt.
        /// </summary>
        public static string MSG_UsernameProvidedMayNoValidX {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669523), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User is not allowed to join groups because the sharing feature is disabled for this user. ähnelt.
        /// </summary>
        public static string MSG_UserNotAllowedToJoinGroups {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669561), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User not found. ähnelt.
        /// </summary>
        public static string MSG_UserNotFound {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669604), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User not found. Do you want to invite the user by e-mail? ähnelt.
        /// </summary>
        public static string MSG_UserNotFoundDoYouWantToInvite {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669629), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User &apos;{0}&apos; will no longer be able to access files belonging to the group &apos;{1}&apos;. If you share additional permissions, directories in the user&apos;s Rentevia Drive will be renamed to &apos;{2}&apos;. ähnelt.
        /// </summary>
        public static string MSG_UserWontAbleAccessFilesPermissionsGroupAnymore {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669925), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please use &apos;Show Original&apos; to permanently download this file. ähnelt.
        /// </summary>
        public static string MSG_UseShowOriginalPermanentlyDownloadFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669980), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Validating username and password failed. The provided server respondend with &quot;{0}&quot; but webdav compatible server was expected. ähnelt.
        /// </summary>
        public static string MSG_ValidatingUsernamePasswordProvidedServerRespondedUnableEstablish {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669775), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rentevia version {0} is not supported on macOS v{1}. ähnelt.
        /// </summary>
        public static string MSG_VersionBcDoesNoSupportVersionMacos {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669840), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Virusbarrier&apos;s real-time scanning does not give permissions to file transferring apps such as Rentevia. Please select Real-Time Scanning under VirusBarrier preferences, navigate to Trusted apps and add Rentevia. ähnelt.
        /// </summary>
        public static string MSG_VirusbarriersRealtimeScanningNoDisabled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695670151), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Visit the website for information about anonymized and aggregated data submitted as part of usability and statistical purposes. ähnelt.
        /// </summary>
        public static string MSG_VisitWebsiteInformationAboutAnonymizedDataSubmittedStatistical {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695670193), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The volume must be mounted while enabling or disabling Spotlight. ähnelt.
        /// </summary>
        public static string MSG_VolumeMustMountedEnableOrDisableSpotlight {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695670264), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you want to keep your Favorites Section clean? Please give Rentevia full disk access by visiting System Preferences / Privacy / Full Disk Access. This will allow backup Rentevia from using the XXPHOLDVOLUMEXXPeek preview feature. ähnelt.
        /// </summary>
        public static string MSG_WantKeepFavoritesSectionCleanFinderAccessXY {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695670068), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you want to keep your folder clean? Please give Rentevia full disk access by visiting System Preferences / Privacy / Full Disk Access. This will stop Rentevia from using the Peek feature and avoid the warning messages. ähnelt.
        /// </summary>
        public static string MSG_WantKeepFolderCleanAccessBcFinderFavoritesXYZ {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695670114), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The exact number of directories cannot be determined! All selected items will be decrypted! ähnelt.
        /// </summary>
        public static string MSG_WarningAllSelectedItemsWillBeDecrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668378), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The exact number of directories cannot be determined! All selected items will be encrypted! ähnelt.
        /// </summary>
        public static string MSG_WarningAllSelectedItemsWillBeEncrypted {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668437), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You should change advanced settings only if you are an experienced user! ähnelt.
        /// </summary>
        public static string MSG_WarnOnlyChangeAdvSettingsExperiencedUser {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668228), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WebView runtime not installed. ähnelt.
        /// </summary>
        public static string MSG_WebView2RuntimeNotInstalled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668273), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die News file format detected, This might be caused by a WebView Runtime processes previously. Please update to latest Webview Runtime and try again. ähnelt.
        /// </summary>
        public static string MSG_WebView2RuntimeOutdatedRequiresUpdate {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668319), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgUnmountingBcDiskFailedMac.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We found {0} files with outdated format, continue to update these files? ähnelt.
        /// </summary>
        public static string MSG_WeFoundXFilesWithOutdatedFileFormatContinuetoUpdateFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668623), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We found {0} inconsistency(100000000#), continue to fix inconsistency(100000001#)? ähnelt.
        /// </summary>
        public static string MSG_WeFoundXInconsistenciesContinueToFix {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668680), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die We found {0} inconsistency(100000000#), press next to continue. ähnelt.
        /// </summary>
        public static string MSG_WeFoundXInconsistenciesPressNextToContinue {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668729), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die When you sign out Rentevia application data, cache, and settings are erased and reset to factory defaults. ähnelt.
        /// </summary>
        public static string MSG_WhenSignOutSettingsResetToFactory {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668532), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die When you sign out, the settings will be reset to factory default and the application must restart. Please save changes to Rentevia files first. ähnelt.
        /// </summary>
        public static string MSG_WhenSignoutSettingsWillResetFactoryDefaults {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668568), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die When you sign out, Rentevia Drive will be removed, and the Rentevia application data, cache, and settings will be erased and reset to factory defaults. ähnelt.
        /// </summary>
        public static string MSG_WhenYouSignOutDriveRemovedAndSettingsReset {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668886), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0}&quot; does no support Rentevia folders, Rentevia team folders, or Rentevia shared folders. Please select an individual file or select a different cloud. ähnelt.
        /// </summary>
        public static string MSG_WhisplyDoesNoSupportShareFolders {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668941), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0}&quot; does not use Rentevia shared files for plaintext fiels. Please select a different cloud. ähnelt.
        /// </summary>
        public static string MSG_WhisplyNoUsedSharePlaintextFiles {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668982), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Whispli supports Dropbox, Google Drive or OneDrive for sharing end-to-end encrypted files. ähnelt.
        /// </summary>
        public static string MSG_WhisplySupportsDropboxGoogleDriveOnedrive {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668763), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WiFi is required to upload images. ähnelt.
        /// </summary>
        public static string MSG_WifiRequired {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668823), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You will be notified as soon as an update is ready to be installed. ähnelt.
        /// </summary>
        public static string MSG_WillNotifiedWhenUpdatesAreReadyInstalled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695668844), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User &apos;{0}&apos; will no longer be able to access files belonging to the group &apos;{1}&apos;. ähnelt.
        /// </summary>
        public static string MSG_WontAbleAccessFilesPermissionsGroupAnymore {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669145), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Would you like to visit the website for information on how to upgrade? ähnelt.
        /// </summary>
        public static string MSG_WouldYouLikeVisitWebsiteUpgradeInfo {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669204), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid username or password. ähnelt.
        /// </summary>
        public static string MSG_WrongCredentials {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669242), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wrong Entries ähnelt.
        /// </summary>
        public static string MSG_WrongEntries {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669023), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wrong Password ähnelt.
        /// </summary>
        public static string MSG_WrongPassword {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669044), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The target user is already member of this group. ähnelt.
        /// </summary>
        public static string MSG_XAlreadyGroupMember {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669068), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} is currently downloading this file, please try again later. ähnelt.
        /// </summary>
        public static string MSG_XCurrentlyDownloadingFileTryAgainLater {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695669090), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die There are active Renteviabr permissions for &apos;{0}&apos;. However, none are Rentevia permissions on &apos;{1}&apos;.br Uploaded files will be accessible only to &apos;{0}&apos;.br ähnelt.
        /// </summary>
        public static string MSG_XDifferentRenteviaPermissionsThanY {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667357), resourceCulture);
            }
        }
        #endif
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} is disabled ähnelt.
        /// </summary>
        public static string MSG_XDisabled {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667394), resourceCulture);
            }
        }
        
        #if false // left out: another copy is built (003_RenteviaAssetsStrings/src/SecStrings.FromMsgUnmountingBcDiskFailedMac.Designer.cs)
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parent folder &apos;{0}&apos; hides other items with the same encrypted name &apos;{1}&apos;, please click here to resolve this issue: {2} ähnelt.
        /// </summary>
        public static string MSG_XHidesOtherItemsWithSameNameClickHereToResolve {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667422), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} photos waiting for wifi connection ... ähnelt.
        /// </summary>
        public static string MSG_XPhotosAreWaitingForWifiConnectionUpload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667217), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} photos waiting for better internet connection ... ähnelt.
        /// </summary>
        public static string MSG_XPhotosWaitingBetterInternetConnectionUpload {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667266), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die File &apos;{0}&apos; is used by another process. ähnelt.
        /// </summary>
        public static string MSG_XUsedByAnotherProcess {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667323), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are not allowed to modify these permissions. ähnelt.
        /// </summary>
        public static string MSG_YouAreNotAllowedToModifyThesePermissions {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667611), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are not allowed to sign in from this country due to restrictions. ähnelt.
        /// </summary>
        public static string MSG_YouAreNotAllowedToSignInFromThisCountry {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667668), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You cannot upload a zero-byte file with Rentevia. For storage providers other than OneDrive, zero-byte files will not sync between Rentevia and the provider. Sample text file names: &apos;{0}&apos;. ähnelt.
        /// </summary>
        public static string MSG_YouCanNotUploadZeroByteFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667462), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You currently have no internet connection. Your files changes won&apos;t sync. ähnelt.
        /// </summary>
        public static string MSG_YouCurrentlyHaveNoInterneFileChangesWontSync {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667500), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have access to this file. ähnelt.
        /// </summary>
        public static string MSG_YouDoNotHaveAccessToThisFile {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667557), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have permissions to access this item. ähnelt.
        /// </summary>
        public static string MSG_YouDoNotHavePermissionsToAccessThisItem {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667842), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You do not have access to the selected location. This may be due to an account reset. Please contact your administrator for support. ähnelt.
        /// </summary>
        public static string MSG_YouDontHaveAccessDueToAccountReset {
            get {
                return ResourceManager.GetString(ResourceKeyResolver.aof(1695667900), resourceCulture);
            }
        }
        #endif
    }
}
