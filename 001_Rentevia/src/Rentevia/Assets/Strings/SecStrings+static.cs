namespace Rentevia.Assets.Strings
{
    public partial class SecStrings
    {
        /// <summary>
        /// Every property in this class reads its text through ResourceManager on each access and
        /// caches nothing, so a change of apn takes effect on the next read. The resource key comes
        /// from df.aof with a fixed integer, not from the property name. Renaming a property
        /// therefore leaves the lookup unchanged, but changing the integer points it at a different
        /// entry.
        /// </summary>
        public static string DESC_WrongPinTryAgain
        {
            // GetString returns null when the store has no entry under the resolved key, so
            // callers see null rather than an exception for an absent text. It can still throw
            // MissingManifestResourceException if no usable resource set exists at all.
            get => ResourceManager.GetString(df.aof(1695591705), apn);
        }
        public static string DESC_XCannotBePreviewed
        {
            // Each getter passes its own integer to df.aof. Copying a getter to add a new text
            // without changing that integer would make two properties return the same entry.
            get => ResourceManager.GetString(df.aof(1695591741), apn);
        }
        public static string DESC_XContainsIllegalCharacters
        {
            get => ResourceManager.GetString(df.aof(1695591763), apn);
        }
        public static string DESC_XContainsUnsupportedCharacter
        {
            get => ResourceManager.GetString(df.aof(1695591801), apn);
        }
        public static string DESC_XDoesNotSupportCurrentOperation
        {
            get => ResourceManager.GetString(df.aof(1695592096), apn);
        }
        public static string DESC_XFileFormatCannotBePreviewed
        {
            get => ResourceManager.GetString(df.aof(1695592149), apn);
        }
        public static string DESC_XHasUnsupportedFormat
        {
            get => ResourceManager.GetString(df.aof(1695592189), apn);
        }
        public static string DESC_XWillBeModified
        {
            get => ResourceManager.GetString(df.aof(1695591964), apn);
        }
        public static string DESC_YouAreResponsibleToManageYourKeyFile
        {
            get => ResourceManager.GetString(df.aof(1695591985), apn);
        }
        public static string DESC_YouCanExportYourKeysAnyTime
        {
            get => ResourceManager.GetString(df.aof(1695592033), apn);
        }
        public static string DESC_YouMustSignInFirst
        {
            get => ResourceManager.GetString(df.aof(1695592334), apn);
        }
        /// <summary>
        /// This and LAB_0Mb_CAPS are separate entries with their own integers, so each unit text is
        /// translated on its own rather than built from a shared piece.
        /// </summary>
        public static string LAB_0Kb_CAPS
        {
            get => ResourceManager.GetString(df.aof(1695592364), apn);
        }
        public static string LAB_0Mb_CAPS
        {
            get => ResourceManager.GetString(df.aof(1695592377), apn);
        }
        public static string LAB_1Item
        {
            get => ResourceManager.GetString(df.aof(1695592394), apn);
        }
        public static string LAB_1passwordExtensionWasCancelledByTheUser
        {
            get => ResourceManager.GetString(df.aof(1695592410), apn);
        }
        /// <summary>
        /// LAB_256Bit_LOWCASE is a store entry like any other. The figure in the name is not
        /// computed or checked against anything in this code.
        /// </summary>
        public static string LAB_256Bit_LOWCASE
        {
            get => ResourceManager.GetString(df.aof(1695592212), apn);
        }
        public static string LAB_About
        {
            get => ResourceManager.GetString(df.aof(1695592239), apn);
        }
        public static string LAB_AboutBelbetia_PORTABLE
        {
            get => ResourceManager.GetString(df.aof(1695592255), apn);
        }
        public static string LAB_AbsoluteSecurityThroughZeroKnowledge
        {
            get => ResourceManager.GetString(df.aof(1695592281), apn);
        }
        public static string LAB_Accept
        {
            // The integers passed to df.aof do not follow the alphabetical order of the
            // properties. Their order says nothing about which key sits next to which, so a new
            // property cannot take its integer from its neighbours.
            get => ResourceManager.GetString(df.aof(1695590542), apn);
        }
        public static string LAB_AccessDenied
        {
            get => ResourceManager.GetString(df.aof(1695590553), apn);
        }
        public static string LAB_AccessKey
        {
            get => ResourceManager.GetString(df.aof(1695590582), apn);
        }
        public static string LAB_AccessRequired
        {
            get => ResourceManager.GetString(df.aof(1695590594), apn);
        }
        public static string LAB_AccessToXRequired
        {
            get => ResourceManager.GetString(df.aof(1695590629), apn);
        }
        public static string LAB_Account
        {
            get => ResourceManager.GetString(df.aof(1695590649), apn);
        }
        public static string LAB_ACCOUNT_Manage
        {
            get => ResourceManager.GetString(df.aof(1695590411), apn);
        }
        public static string LAB_Acknowledgements
        {
            get => ResourceManager.GetString(df.aof(1695590434), apn);
        }
        public static string LAB_ActionRequired
        {
            get => ResourceManager.GetString(df.aof(1695590471), apn);
        }
        public static string LAB_Activities
        {
            get => ResourceManager.GetString(df.aof(1695590494), apn);
        }
        public static string LAB_Add
        {
            get => ResourceManager.GetString(df.aof(1695590517), apn);
        }
        public static string LAB_Add_Favorites
        {
            get => ResourceManager.GetString(df.aof(1695590523), apn);
        }
        public static string LAB_AddFile
        {
            get => ResourceManager.GetString(df.aof(1695590803), apn);
        }
        public static string LAB_AddGroup
        {
            get => ResourceManager.GetString(df.aof(1695590829), apn);
        }
        public static string LAB_AddLocation
        {
            get => ResourceManager.GetString(df.aof(1695590846), apn);
        }
        public static string LAB_AddMember
        {
            get => ResourceManager.GetString(df.aof(1695590868), apn);
        }
        public static string LAB_AddPhoto
        {
            get => ResourceManager.GetString(df.aof(1695590880), apn);
        }
        public static string LAB_AddProvider
        {
            get => ResourceManager.GetString(df.aof(1695590909), apn);
        }
        public static string LAB_AddToFavorites
        {
            get => ResourceManager.GetString(df.aof(1695590667), apn);
        }
        public static string LAB_AddToX
        {
            get => ResourceManager.GetString(df.aof(1695590690), apn);
        }
        public static string LAB_AddUser
        {
            get => ResourceManager.GetString(df.aof(1695590717), apn);
        }
        public static string LAB_AddX
        {
            get => ResourceManager.GetString(df.aof(1695590735), apn);
        }
        public static string LAB_AddXToFavorites
        {
            get => ResourceManager.GetString(df.aof(1695590748), apn);
        }
        public static string LAB_Administrator
        {
            get => ResourceManager.GetString(df.aof(1695590774), apn);
        }
        public static string LAB_Advanced
        {
            get => ResourceManager.GetString(df.aof(1695591054), apn);
        }
        public static string LAB_AdvancedOptions
        {
            get => ResourceManager.GetString(df.aof(1695591067), apn);
        }
        public static string LAB_AdvancedSettings
        {
            get => ResourceManager.GetString(df.aof(1695591101), apn);
        }
        public static string LAB_AESKey
        {
            get => ResourceManager.GetString(df.aof(1695591126), apn);
        }
        public static string LAB_AfterFifteenSeconds
        {
            get => ResourceManager.GetString(df.aof(1695591137), apn);
        }
        public static string LAB_AfterFiveMinutes
        {
            get => ResourceManager.GetString(df.aof(1695590919), apn);
        }
        public static string LAB_AfterOneMinute
        {
            get => ResourceManager.GetString(df.aof(1695590936), apn);
        }
        public static string LAB_Agree
        {
            get => ResourceManager.GetString(df.aof(1695590963), apn);
        }
        public static string LAB_AllowFilesAppIntegration
        {
            get => ResourceManager.GetString(df.aof(1695590979), apn);
        }
        public static string LAB_AllPersonalFeatures
        {
            get => ResourceManager.GetString(df.aof(1695591020), apn);
        }
        public static string LAB_AllRightsReserved
        {
            get => ResourceManager.GetString(df.aof(1695591298), apn);
        }
        public static string LAB_AlreadyHaveAccount
        {
            get => ResourceManager.GetString(df.aof(1695591334), apn);
        }
        public static string LAB_AmazonCloudDriveSupportDiscontinues
        {
            get => ResourceManager.GetString(df.aof(1695591365), apn);
        }
        public static string LAB_AndYoursMustBeThere
        {
            get => ResourceManager.GetString(df.aof(1695591403), apn);
        }
        public static string LAB_App
        {
            get => ResourceManager.GetString(df.aof(1695591177), apn);
        }
        public static string LAB_AppExtensionApiNotAvailableInVersionOfIos
        {
            get => ResourceManager.GetString(df.aof(1695591199), apn);
        }
        public static string LAB_Application
        {
            get => ResourceManager.GetString(df.aof(1695591243), apn);
        }
        public static string LAB_Apply
        {
            get => ResourceManager.GetString(df.aof(1695591265), apn);
        }
        public static string LAB_ApplyToAll
        {
            get => ResourceManager.GetString(df.aof(1695591281), apn);
        }
        public static string LAB_ApplyToAllSubfoldersAndFilesInThisFolder
        {
            get => ResourceManager.GetString(df.aof(1695589516), apn);
        }
        public static string LAB_AppProtection
        {
            get => ResourceManager.GetString(df.aof(1695589561), apn);
        }
        public static string LAB_AppProtectionError
        {
            get => ResourceManager.GetString(df.aof(1695589585), apn);
        }
        public static string LAB_April
        {
            get => ResourceManager.GetString(df.aof(1695589620), apn);
        }
        public static string LAB_Archive
        {
            get => ResourceManager.GetString(df.aof(1695589380), apn);
        }
        public static string LAB_Archives
        {
            get => ResourceManager.GetString(df.aof(1695589398), apn);
        }
        public static string LAB_AttemptsRemaining
        {
            get => ResourceManager.GetString(df.aof(1695589411), apn);
        }
        public static string LAB_Audio
        {
            get => ResourceManager.GetString(df.aof(1695589447), apn);
        }
        public static string LAB_August
        {
            get => ResourceManager.GetString(df.aof(1695589463), apn);
        }
        public static string LAB_AuthenticationFailed
        {
            get => ResourceManager.GetString(df.aof(1695589478), apn);
        }
        public static string LAB_AuthorizeInBrowser
        {
            get => ResourceManager.GetString(df.aof(1695589767), apn);
        }
        public static string LAB_AutoEncryptFiles
        {
            get => ResourceManager.GetString(df.aof(1695589786), apn);
        }
        public static string LAB_Back
        {
            get => ResourceManager.GetString(df.aof(1695589823), apn);
        }
        public static string LAB_BackToBrowser
        {
            get => ResourceManager.GetString(df.aof(1695589836), apn);
        }
        public static string LAB_BcAccessDenied
        {
            get => ResourceManager.GetString(df.aof(1695589860), apn);
        }
        public static string LAB_BcClassicFolder
        {
            get => ResourceManager.GetString(df.aof(1695589887), apn);
        }
        public static string LAB_BcLocations
        {
            get => ResourceManager.GetString(df.aof(1695589649), apn);
        }
        public static string LAB_BcManual
        {
            get => ResourceManager.GetString(df.aof(1695589679), apn);
        }
        /// <summary>
        /// LAB_BcManual, LAB_BcManual_AND, LAB_BcManual_WIN and LAB_BcManual_WIN_PHONE each use a
        /// different integer, so each is a separate entry. Choosing among them is left to the
        /// caller.
        /// </summary>
        public static string LAB_BcManual_AND
        {
            get => ResourceManager.GetString(df.aof(1695589688), apn);
        }
        public static string LAB_BcManual_WIN
        {
            get => ResourceManager.GetString(df.aof(1695589713), apn);
        }
        public static string LAB_BcManual_WIN_PHONE
        {
            get => ResourceManager.GetString(df.aof(1695589742), apn);
        }
        public static string LAB_BcProxyAuthRequired
        {
            get => ResourceManager.GetString(df.aof(1695590029), apn);
        }
        public static string LAB_BcSettings
        {
            get => ResourceManager.GetString(df.aof(1695590051), apn);
        }
        public static string LAB_BcTour
        {
            get => ResourceManager.GetString(df.aof(1695590078), apn);
        }
        public static string LAB_BcTutorial
        {
            get => ResourceManager.GetString(df.aof(1695590089), apn);
        }
        public static string LAB_BcVsBcClassic
        {
            get => ResourceManager.GetString(df.aof(1695590116), apn);
        }
        public static string LAB_BecauseSkippedFilesDuringDecExistingFileNoDeleted
        {
            get => ResourceManager.GetString(df.aof(1695590140), apn);
        }
        public static string LAB_BenefitsOfABcAccount
        {
            get => ResourceManager.GetString(df.aof(1695589936), apn);
        }
        public static string LAB_BlockSize_COLON
        {
            get => ResourceManager.GetString(df.aof(1695589969), apn);
        }
        public static string LAB_Blog
        {
            get => ResourceManager.GetString(df.aof(1695589995), apn);
        }
        public static string LAB_Book
        {
            get => ResourceManager.GetString(df.aof(1695590008), apn);
        }
        public static string LAB_Books
        {
            get => ResourceManager.GetString(df.aof(1695590281), apn);
        }
        /// <summary>
        /// The LAB_Rentevia group follows the same pattern as the rest of the class. Only the
        /// integer distinguishes one entry from another.
        /// </summary>
        public static string LAB_Rentevia
        {
            get => ResourceManager.GetString(df.aof(1695590297), apn);
        }
        public static string LAB_RenteviaAccount
        {
            get => ResourceManager.GetString(df.aof(1695590324), apn);
        }
        public static string LAB_RenteviaCancelledThePreview
        {
            get => ResourceManager.GetString(df.aof(1695590344), apn);
        }
        public static string LAB_RenteviaCannotAccessX
        {
            get => ResourceManager.GetString(df.aof(1695590384), apn);
        }
        public static string LAB_RenteviaCannotBeStartedHere
        {
            get => ResourceManager.GetString(df.aof(1695590162), apn);
        }
        public static string LAB_RenteviaError
        {
            get => ResourceManager.GetString(df.aof(1695590202), apn);
        }
        public static string LAB_RenteviaErrorX
        {
            get => ResourceManager.GetString(df.aof(1695590236), apn);
        }
        public static string LAB_RenteviaIsAlreadyRunning
        {
            get => ResourceManager.GetString(df.aof(1695590257), apn);
        }
        public static string LAB_RenteviaIsRunning
        {
            get => ResourceManager.GetString(df.aof(1695588508), apn);
        }
        public static string LAB_RenteviaKeyfiles
        {
            get => ResourceManager.GetString(df.aof(1695588530), apn);
        }
        public static string LAB_RenteviaLogin
        {
            get => ResourceManager.GetString(df.aof(1695588561), apn);
        }
        public static string LAB_RenteviaNeedsPhotosAccess
        {
            get => ResourceManager.GetString(df.aof(1695588587), apn);
        }
        public static string LAB_RenteviaOffline
        {
            get => ResourceManager.GetString(df.aof(1695588369), apn);
        }
        public static string LAB_RenteviaOfflineNoSecureConnection
        {
            get => ResourceManager.GetString(df.aof(1695588405), apn);
        }
        public static string LAB_RenteviaSupportCenter
        {
            get => ResourceManager.GetString(df.aof(1695588443), apn);
        }
        public static string LAB_Browse
        {
            get => ResourceManager.GetString(df.aof(1695588741), apn);
        }
        /// <summary>
        /// LAB_Browse and LAB_Browse_THREEDOTS are separate entries, so the trailing part of the
        /// second is whatever the store holds for it and is not appended here.
        /// </summary>
        public static string LAB_Browse_THREEDOTS
        {
            get => ResourceManager.GetString(df.aof(1695588756), apn);
        }
        public static string LAB_Business
        {
            get => ResourceManager.GetString(df.aof(1695588777), apn);
        }
        public static string LAB_BusinessPlanTitle
        {
            get => ResourceManager.GetString(df.aof(1695588794), apn);
        }
        public static string LAB_BusinessPrice
        {
            get => ResourceManager.GetString(df.aof(1695588830), apn);
        }
        public static string LAB_Bytes
        {
            get => ResourceManager.GetString(df.aof(1695588854), apn);
        }
        public static string LAB_Cache
        {
            get => ResourceManager.GetString(df.aof(1695588614), apn);
        }
        /// <summary>
        /// LAB_Cache_Size and LAB_CacheSize (below) use different integers, so they may hold
        /// different texts. Changing one does not change the other.
        /// </summary>
        public static string LAB_Cache_Size
        {
            get => ResourceManager.GetString(df.aof(1695588630), apn);
        }
        public static string LAB_CacheDisabled
        {
            get => ResourceManager.GetString(df.aof(1695588653), apn);
        }
        public static string LAB_CacheSize
        {
            get => ResourceManager.GetString(df.aof(1695588677), apn);
        }
        public static string LAB_CameraUpload
        {
            get => ResourceManager.GetString(df.aof(1695588689), apn);
        }
        public static string LAB_CameraUploadError
        {
            get => ResourceManager.GetString(df.aof(1695588718), apn);
        }
        public static string LAB_CameraUploadIssues
        {
            get => ResourceManager.GetString(df.aof(1695588994), apn);
        }
        public static string LAB_CameraUploadSavedXPhotos
        {
            get => ResourceManager.GetString(df.aof(1695589025), apn);
        }
        public static string LAB_Cancel
        {
            get => ResourceManager.GetString(df.aof(1695589058), apn);
        }
        /// <summary>
        /// The _CAPS variant is its own store entry. No case conversion is applied in this code, so
        /// LAB_Cancel and LAB_Cancel_CAPS are translated independently.
        /// </summary>
        public static string LAB_Cancel_CAPS
        {
            get => ResourceManager.GetString(df.aof(1695589085), apn);
        }
        public static string LAB_CancelAll
        {
            get => ResourceManager.GetString(df.aof(1695589099), apn);
        }
        public static string LAB_Canceled
        {
            get => ResourceManager.GetString(df.aof(1695588871), apn);
        }
        public static string LAB_CancelImport
        {
            get => ResourceManager.GetString(df.aof(1695588880), apn);
        }
        public static string LAB_CannotBeHandled
        {
            get => ResourceManager.GetString(df.aof(1695588905), apn);
        }
        public static string LAB_CannotGrantAnyoneAccessToEncryptedFiles
        {
            get => ResourceManager.GetString(df.aof(1695588931), apn);
        }
        public static string LAB_CannotOpenFile
        {
            get => ResourceManager.GetString(df.aof(1695588989), apn);
        }
        public static string LAB_CannotSendFile
        {
            get => ResourceManager.GetString(df.aof(1695589268), apn);
        }
        public static string LAB_CannotSendFiles
        {
            get => ResourceManager.GetString(df.aof(1695589295), apn);
        }
        public static string LAB_CantParseUrlFromPasteboard
        {
            get => ResourceManager.GetString(df.aof(1695589313), apn);
        }
        public static string LAB_Caution
        {
            get => ResourceManager.GetString(df.aof(1695589356), apn);
        }
        public static string LAB_Cellular
        {
            get => ResourceManager.GetString(df.aof(1695589374), apn);
        }
        public static string LAB_Certificate
        {
            get => ResourceManager.GetString(df.aof(1695589131), apn);
        }
        public static string LAB_Change
        {
            get => ResourceManager.GetString(df.aof(1695589153), apn);
        }
        public static string LAB_ChangeAdvSettings
        {
            get => ResourceManager.GetString(df.aof(1695589168), apn);
        }
        public static string LAB_ChangeDescription
        {
            get => ResourceManager.GetString(df.aof(1695589204), apn);
        }
        public static string LAB_ChangeFirstname
        {
            get => ResourceManager.GetString(df.aof(1695589224), apn);
        }
        public static string LAB_ChangeFolder
        {
            get => ResourceManager.GetString(df.aof(1695595650), apn);
        }
        public static string LAB_ChangeLanguage
        {
            get => ResourceManager.GetString(df.aof(1695595675), apn);
        }
        public static string LAB_ChangeLastname
        {
            get => ResourceManager.GetString(df.aof(1695595698), apn);
        }
        public static string LAB_ChangePassword
        {
            get => ResourceManager.GetString(df.aof(1695595733), apn);
        }
        public static string LAB_ChangePhotosAccess
        {
            get => ResourceManager.GetString(df.aof(1695595756), apn);
        }
        public static string LAB_ChangeTargetDir
        {
            get => ResourceManager.GetString(df.aof(1695595523), apn);
        }
        public static string LAB_ChangeUserDetails
        {
            get => ResourceManager.GetString(df.aof(1695595557), apn);
        }
        public static string LAB_CheckForUpdates
        {
            get => ResourceManager.GetString(df.aof(1695595577), apn);
        }
        public static string LAB_Checkmark
        {
            get => ResourceManager.GetString(df.aof(1695595603), apn);
        }
        public static string LAB_CheckOutRentevia
        {
            get => ResourceManager.GetString(df.aof(1695595631), apn);
        }
        public static string LAB_ChooseDestination
        {
            get => ResourceManager.GetString(df.aof(1695595906), apn);
        }
        public static string LAB_ChooseProvider
        {
            get => ResourceManager.GetString(df.aof(1695595942), apn);
        }
        public static string LAB_ChunkedUploadFailed
        {
            get => ResourceManager.GetString(df.aof(1695595961), apn);
        }
        public static string LAB_ClassicFolder
        {
            get => ResourceManager.GetString(df.aof(1695595999), apn);
        }
        public static string LAB_CleanUp
        {
            get => ResourceManager.GetString(df.aof(1695596023), apn);
        }
        public static string LAB_ClearAll
        {
            get => ResourceManager.GetString(df.aof(1695595777), apn);
        }
        public static string LAB_ClearAllCompletedActivities
        {
            get => ResourceManager.GetString(df.aof(1695595794), apn);
        }
        public static string LAB_ClearStoredLogs
        {
            get => ResourceManager.GetString(df.aof(1695595832), apn);
        }
        public static string LAB_ClickHereToOpenAnExistingKeyfile
        {
            get => ResourceManager.GetString(df.aof(1695595858), apn);
        }
        public static string LAB_Close
        {
            get => ResourceManager.GetString(df.aof(1695596167), apn);
        }
        public static string LAB_CloseOpenFile
        {
            get => ResourceManager.GetString(df.aof(1695596183), apn);
        }
        public static string LAB_CloseOpenFiles
        {
            get => ResourceManager.GetString(df.aof(1695596207), apn);
        }
        public static string LAB_CloudProviderConnectionIssues
        {
            get => ResourceManager.GetString(df.aof(1695596230), apn);
        }
        public static string LAB_CloudStorageAtYourFingertips
        {
            get => ResourceManager.GetString(df.aof(1695596270), apn);
        }
        public static string LAB_CloudVersion
        {
            get => ResourceManager.GetString(df.aof(1695596055), apn);
        }
        public static string LAB_CodeColonX
        {
            get => ResourceManager.GetString(df.aof(1695596076), apn);
        }
        public static string LAB_CollectUsageData
        {
            get => ResourceManager.GetString(df.aof(1695596091), apn);
        }
        public static string LAB_ColumnView
        {
            get => ResourceManager.GetString(df.aof(1695596124), apn);
        }
        public static string LAB_CommercialUse
        {
            get => ResourceManager.GetString(df.aof(1695596139), apn);
        }
        public static string LAB_Community
        {
            get => ResourceManager.GetString(df.aof(1695596419), apn);
        }
        public static string LAB_Company_COLON
        {
            get => ResourceManager.GetString(df.aof(1695596447), apn);
        }
        public static string LAB_CompanyAdministrator
        {
            get => ResourceManager.GetString(df.aof(1695596471), apn);
        }
        public static string LAB_Completed
        {
            get => ResourceManager.GetString(df.aof(1695596500), apn);
        }
        public static string LAB_CompletedWithErrors
        {
            get => ResourceManager.GetString(df.aof(1695596512), apn);
        }
        public static string LAB_CompletePurchase
        {
            get => ResourceManager.GetString(df.aof(1695596294), apn);
        }
        public static string LAB_Confirm
        {
            get => ResourceManager.GetString(df.aof(1695596315), apn);
        }
        public static string LAB_Confirmation
        {
            get => ResourceManager.GetString(df.aof(1695596341), apn);
        }
        public static string LAB_ConfirmFingerprintToContinue
        {
            get => ResourceManager.GetString(df.aof(1695596354), apn);
        }
        public static string LAB_ConfirmPassword
        {
            get => ResourceManager.GetString(df.aof(1695596395), apn);
        }
        public static string LAB_ConfirmPasswordToContinue
        {
            get => ResourceManager.GetString(df.aof(1695594637), apn);
        }
        public static string LAB_ConfirmPIN
        {
            get => ResourceManager.GetString(df.aof(1695594665), apn);
        }
        public static string LAB_ConfirmPINtoContinue
        {
            get => ResourceManager.GetString(df.aof(1695594692), apn);
        }
        public static string LAB_ConfirmYourPassword
        {
            get => ResourceManager.GetString(df.aof(1695594725), apn);
        }
        public static string LAB_ConflictedEncryption
        {
            get => ResourceManager.GetString(df.aof(1695594747), apn);
        }
        public static string LAB_ConflictedFileVersion
        {
            get => ResourceManager.GetString(df.aof(1695594520), apn);
        }
        public static string LAB_ConflictingVersions
        {
            get => ResourceManager.GetString(df.aof(1695594552), apn);
        }
        public static string LAB_Congratulations
        {
            get => ResourceManager.GetString(df.aof(1695594590), apn);
        }
        public static string LAB_ConnectionFailed
        {
            get => ResourceManager.GetString(df.aof(1695594608), apn);
        }
        public static string LAB_ConnectionTimedOut
        {
            get => ResourceManager.GetString(df.aof(1695594901), apn);
        }
        public static string LAB_ConnectWithCredentials
        {
            get => ResourceManager.GetString(df.aof(1695594920), apn);
        }
        public static string LAB_Contact
        {
            get => ResourceManager.GetString(df.aof(1695594955), apn);
        }
        public static string LAB_ContactUs
        {
            get => ResourceManager.GetString(df.aof(1695594981), apn);
        }
        public static string LAB_Continue
        {
            get => ResourceManager.GetString(df.aof(1695594993), apn);
        }
        public static string LAB_ContinueAnyway
        {
            get => ResourceManager.GetString(df.aof(1695594754), apn);
        }
        public static string LAB_ConvertToLocalAccount
        {
            get => ResourceManager.GetString(df.aof(1695594789), apn);
        }
        public static string LAB_Copied_LOWCASE
        {
            // LAB_Copied_LOWCASE and LAB_Copy_LOWCASE likewise come straight from the store with
            // no lowering of case here.
            get => ResourceManager.GetString(df.aof(1695594821), apn);
        }
        public static string LAB_Copy
        {
            get => ResourceManager.GetString(df.aof(1695594844), apn);
        }
        public static string LAB_Copy_LOWCASE
        {
            get => ResourceManager.GetString(df.aof(1695594861), apn);
        }
        public static string LAB_CopyBetweenStoragesNotSupported
        {
            get => ResourceManager.GetString(df.aof(1695594874), apn);
        }
        public static string LAB_CopyFromOtherProvider
        {
            get => ResourceManager.GetString(df.aof(1695595180), apn);
        }
        public static string LAB_Copying
        {
            get => ResourceManager.GetString(df.aof(1695595212), apn);
        }
        public static string LAB_CopyingFailed
        {
            get => ResourceManager.GetString(df.aof(1695595230), apn);
        }
        public static string LAB_CopyItemXFromY
        {
            get => ResourceManager.GetString(df.aof(1695595254), apn);
        }
        public static string LAB_CopyToAnotherProvider
        {
            get => ResourceManager.GetString(df.aof(1695595017), apn);
        }
        public static string LAB_CopyToClipboard
        {
            get => ResourceManager.GetString(df.aof(1695595049), apn);
        }
        public static string LAB_CopyToX
        {
            get => ResourceManager.GetString(df.aof(1695595075), apn);
        }
        public static string LAB_CopyWithinProvider
        {
            get => ResourceManager.GetString(df.aof(1695595101), apn);
        }
        public static string LAB_CopyXItems
        {
            get => ResourceManager.GetString(df.aof(1695595120), apn);
        }
        public static string LAB_CorruptedFile
        {
            get => ResourceManager.GetString(df.aof(1695595407), apn);
        }
        public static string LAB_CouldNotImportFile
        {
            get => ResourceManager.GetString(df.aof(1695595431), apn);
        }
        public static string LAB_CouldNotReadX
        {
            get => ResourceManager.GetString(df.aof(1695595450), apn);
        }
        public static string LAB_CouldNotSendLog
        {
            get => ResourceManager.GetString(df.aof(1695595474), apn);
        }
        public static string LAB_CouldNotUpdateTheChangesToTheFilesX
        {
            get => ResourceManager.GetString(df.aof(1695595508), apn);
        }
        public static string LAB_CouldNotUpdateX
        {
            get => ResourceManager.GetString(df.aof(1695595290), apn);
        }
        public static string LAB_Country
        {
            get => ResourceManager.GetString(df.aof(1695595324), apn);
        }
        public static string LAB_Country_COLON
        {
            get => ResourceManager.GetString(df.aof(1695595342), apn);
        }
        public static string LAB_CountryNotAvailable
        {
            get => ResourceManager.GetString(df.aof(1695595366), apn);
        }
        public static string LAB_Cplusplus
        {
            get => ResourceManager.GetString(df.aof(1695593604), apn);
        }
        public static string LAB_Create
        {
            get => ResourceManager.GetString(df.aof(1695593616), apn);
        }
        public static string LAB_CreateAccount
        {
            get => ResourceManager.GetString(df.aof(1695593635), apn);
        }
        public static string LAB_CreateAndSendSecureLinksOfFiles
        {
            get => ResourceManager.GetString(df.aof(1695593659), apn);
        }
        public static string LAB_CreateANewGroup
        {
            get => ResourceManager.GetString(df.aof(1695593709), apn);
        }
        public static string LAB_Created
        {
            get => ResourceManager.GetString(df.aof(1695593479), apn);
        }
        /// <summary>
        /// The _PIPE_X suffix is part of the property name only. The text returned is whatever the
        /// store holds under the resolved key, with no formatting done in this getter.
        /// </summary>
        public static string LAB_Created_PIPE_X
        {
            get => ResourceManager.GetString(df.aof(1695593489), apn);
        }
        public static string LAB_CreateEncryptedFile
        {
            get => ResourceManager.GetString(df.aof(1695593512), apn);
        }
        public static string LAB_CreateEncryptedFolder
        {
            get => ResourceManager.GetString(df.aof(1695593550), apn);
        }
        public static string LAB_CreateEncryptedTextFile
        {
            get => ResourceManager.GetString(df.aof(1695593582), apn);
        }
        public static string LAB_CreateFileX
        {
            get => ResourceManager.GetString(df.aof(1695593864), apn);
        }
        public static string LAB_CreateFolderX
        {
            get => ResourceManager.GetString(df.aof(1695593894), apn);
        }
        public static string LAB_CreateGroup
        {
            get => ResourceManager.GetString(df.aof(1695593918), apn);
        }
        public static string LAB_CreateKeyFile
        {
            get => ResourceManager.GetString(df.aof(1695593940), apn);
        }
        public static string LAB_CreateNewAccount
        {
            get => ResourceManager.GetString(df.aof(1695593964), apn);
        }
        public static string LAB_CreateNewFolder
        {
            get => ResourceManager.GetString(df.aof(1695593729), apn);
        }
        public static string LAB_CreatePassword
        {
            get => ResourceManager.GetString(df.aof(1695593755), apn);
        }
        public static string LAB_CreateTag
        {
            get => ResourceManager.GetString(df.aof(1695593778), apn);
        }
        public static string LAB_CreateUnencryptedFolder
        {
            get => ResourceManager.GetString(df.aof(1695593806), apn);
        }
        /// <summary>
        /// Like every property above, this returns null, not an empty string, when the current
        /// store lacks the entry. Display code that concatenates or formats the result has to allow
        /// for that.
        /// </summary>
        public static string LAB_CreateWhisplyLink
        {
            get => ResourceManager.GetString(df.aof(1695593832), apn);
        }
    }
}
