/*
 * Exposes UI text as read-only static properties on the partial class SecStrings, each tied to one
 * fixed integer. Every getter has the same shape: it passes its integer to df.aof, hands the
 * result with resourceCulture to ResourceManager.GetString, and returns what that lookup gives
 * back. The properties share no state except those two class members, so they can be read in any
 * order and in any number, and no read changes anything. The culture in resourceCulture at the
 * moment of a read decides which language comes back. The text is returned as stored: no
 * formatting, case change, null check or fallback happens here.
 */
namespace Rentevia.Assets.Strings
{
    public partial class SecStrings
    {
        /// <summary>
        /// Every property in this class reads its text through ResourceManager on each access and
        /// caches nothing, so a change of resourceCulture takes effect on the next read. The resource key comes
        /// from df.aof with a fixed integer, not from the property name. Renaming a property
        /// therefore leaves the lookup unchanged, but changing the integer points it at a different
        /// entry.
        /// </summary>
        public static string DESC_WrongPinTryAgain
        {
            // The integer is evaluated on every read, not once when the type loads, so each access
            // calls df.aof and then GetString again. Code that needs the same text many times,
            // such as in a tight loop or a large list, can read the property once and keep the
            // string in a local.
            get => ResourceManager.GetString(df.aof(1695591705), resourceCulture);
        }
        /// <summary>
        /// Nothing in the getter substitutes values into the returned text. Any placeholder the
        /// stored entry holds therefore reaches the caller unchanged and has to be filled there
        /// before display.
        /// </summary>
        public static string DESC_XCannotBePreviewed
        {
            // GetString receives resourceCulture explicitly on each call. The result depends on
            // that field's value at this instant, not on anything captured when the class was
            // first used.
            get => ResourceManager.GetString(df.aof(1695591741), resourceCulture);
        }
        /// <summary>
        /// This property and DESC_XContainsUnsupportedCharacter below have similar names but read
        /// different integers, 1695591763 and 1695591801. Editing the stored text of one leaves the
        /// other untouched.
        /// </summary>
        public static string DESC_XContainsIllegalCharacters
        {
            get => ResourceManager.GetString(df.aof(1695591763), resourceCulture);
        }
        public static string DESC_XContainsUnsupportedCharacter
        {
            get => ResourceManager.GetString(df.aof(1695591801), resourceCulture);
        }
        public static string DESC_XDoesNotSupportCurrentOperation
        {
            // No try/catch surrounds the lookup. If df.aof or GetString throws, the exception
            // leaves the property getter directly and reaches whatever code read the property.
            get => ResourceManager.GetString(df.aof(1695592096), resourceCulture);
        }
        public static string DESC_XFileFormatCannotBePreviewed
        {
            get => ResourceManager.GetString(df.aof(1695592149), resourceCulture);
        }
        public static string DESC_XHasUnsupportedFormat
        {
            get => ResourceManager.GetString(df.aof(1695592189), resourceCulture);
        }
        public static string DESC_XWillBeModified
        {
            // The integers do not rise in step with the order of the properties; here 1695591964
            // follows 1695592189 just above. When adding or repointing a property, copy the exact
            // integer for the wanted entry rather than working it out from its neighbours.
            get => ResourceManager.GetString(df.aof(1695591964), resourceCulture);
        }
        public static string DESC_YouAreResponsibleToManageYourKeyFile
        {
            get => ResourceManager.GetString(df.aof(1695591985), resourceCulture);
        }
        public static string DESC_YouCanExportYourKeysAnyTime
        {
            get => ResourceManager.GetString(df.aof(1695592033), resourceCulture);
        }
        /// <summary>
        /// The property has only a getter and no backing field, so it cannot be assigned. Its text
        /// can change only through resourceCulture or through the stored entry itself, and the same
        /// holds for every property in the class.
        /// </summary>
        public static string DESC_YouMustSignInFirst
        {
            get => ResourceManager.GetString(df.aof(1695592334), resourceCulture);
        }
        /// <summary>
        /// The _CAPS suffix does nothing in code because no case conversion is applied. The letter
        /// case a reader sees comes entirely from the stored entry for 1695592364, and the same is
        /// true of LAB_0Mb_CAPS below.
        /// </summary>
        public static string LAB_0Kb_CAPS
        {
            get => ResourceManager.GetString(df.aof(1695592364), resourceCulture);
        }
        public static string LAB_0Mb_CAPS
        {
            get => ResourceManager.GetString(df.aof(1695592377), resourceCulture);
        }
        /// <summary>
        /// The getter does no pluralisation and takes no count. Choosing between this entry and any
        /// count-dependent text is left to the caller.
        /// </summary>
        public static string LAB_1Item
        {
            get => ResourceManager.GetString(df.aof(1695592394), resourceCulture);
        }
        public static string LAB_1passwordExtensionWasCancelledByTheUser
        {
            get => ResourceManager.GetString(df.aof(1695592410), resourceCulture);
        }
        /// <summary>
        /// As with _CAPS, the _LOWCASE suffix is only part of the name, and ToLower is never
        /// called. The text is lower case only if the stored entry is written that way.
        /// </summary>
        public static string LAB_256Bit_LOWCASE
        {
            get => ResourceManager.GetString(df.aof(1695592212), resourceCulture);
        }
        public static string LAB_About
        {
            get => ResourceManager.GetString(df.aof(1695592239), resourceCulture);
        }
        /// <summary>
        /// The _PORTABLE suffix selects nothing at runtime. This property reads 1695592255 while
        /// LAB_About above reads 1695592239, so the two are separate entries, and the caller
        /// decides which one to show.
        /// </summary>
        public static string LAB_AboutBelbetia_PORTABLE
        {
            get => ResourceManager.GetString(df.aof(1695592255), resourceCulture);
        }
        public static string LAB_AbsoluteSecurityThroughZeroKnowledge
        {
            get => ResourceManager.GetString(df.aof(1695592281), resourceCulture);
        }
        public static string LAB_Accept
        {
            // Example: with resourceCulture set to one culture, a read calls
            // GetString(df.aof(1695590542), thatCulture). After resourceCulture is reassigned, the
            // next read passes the same integer with the new culture, so the same property can
            // return another translation without any reset.
            get => ResourceManager.GetString(df.aof(1695590542), resourceCulture);
        }
        public static string LAB_AccessDenied
        {
            get => ResourceManager.GetString(df.aof(1695590553), resourceCulture);
        }
        public static string LAB_AccessKey
        {
            get => ResourceManager.GetString(df.aof(1695590582), resourceCulture);
        }
        public static string LAB_AccessRequired
        {
            get => ResourceManager.GetString(df.aof(1695590594), resourceCulture);
        }
        public static string LAB_AccessToXRequired
        {
            get => ResourceManager.GetString(df.aof(1695590629), resourceCulture);
        }
        public static string LAB_Account
        {
            get => ResourceManager.GetString(df.aof(1695590649), resourceCulture);
        }
        public static string LAB_ACCOUNT_Manage
        {
            get => ResourceManager.GetString(df.aof(1695590411), resourceCulture);
        }
        public static string LAB_Acknowledgements
        {
            get => ResourceManager.GetString(df.aof(1695590434), resourceCulture);
        }
        public static string LAB_ActionRequired
        {
            get => ResourceManager.GetString(df.aof(1695590471), resourceCulture);
        }
        public static string LAB_Activities
        {
            get => ResourceManager.GetString(df.aof(1695590494), resourceCulture);
        }
        public static string LAB_Add
        {
            get => ResourceManager.GetString(df.aof(1695590517), resourceCulture);
        }
        /// <summary>
        /// LAB_Add_Favorites, LAB_AddToFavorites and LAB_AddXToFavorites read three different
        /// integers: 1695590523, 1695590667 and 1695590748. They are independent entries, so a
        /// wording change made to one does not carry over to the others.
        /// </summary>
        public static string LAB_Add_Favorites
        {
            get => ResourceManager.GetString(df.aof(1695590523), resourceCulture);
        }
        public static string LAB_AddFile
        {
            get => ResourceManager.GetString(df.aof(1695590803), resourceCulture);
        }
        public static string LAB_AddGroup
        {
            get => ResourceManager.GetString(df.aof(1695590829), resourceCulture);
        }
        public static string LAB_AddLocation
        {
            get => ResourceManager.GetString(df.aof(1695590846), resourceCulture);
        }
        public static string LAB_AddMember
        {
            get => ResourceManager.GetString(df.aof(1695590868), resourceCulture);
        }
        public static string LAB_AddPhoto
        {
            get => ResourceManager.GetString(df.aof(1695590880), resourceCulture);
        }
        public static string LAB_AddProvider
        {
            get => ResourceManager.GetString(df.aof(1695590909), resourceCulture);
        }
        public static string LAB_AddToFavorites
        {
            get => ResourceManager.GetString(df.aof(1695590667), resourceCulture);
        }
        public static string LAB_AddToX
        {
            get => ResourceManager.GetString(df.aof(1695590690), resourceCulture);
        }
        public static string LAB_AddUser
        {
            get => ResourceManager.GetString(df.aof(1695590717), resourceCulture);
        }
        public static string LAB_AddX
        {
            get => ResourceManager.GetString(df.aof(1695590735), resourceCulture);
        }
        public static string LAB_AddXToFavorites
        {
            get => ResourceManager.GetString(df.aof(1695590748), resourceCulture);
        }
        public static string LAB_Administrator
        {
            get => ResourceManager.GetString(df.aof(1695590774), resourceCulture);
        }
        public static string LAB_Advanced
        {
            get => ResourceManager.GetString(df.aof(1695591054), resourceCulture);
        }
        public static string LAB_AdvancedOptions
        {
            get => ResourceManager.GetString(df.aof(1695591067), resourceCulture);
        }
        public static string LAB_AdvancedSettings
        {
            get => ResourceManager.GetString(df.aof(1695591101), resourceCulture);
        }
        public static string LAB_AESKey
        {
            get => ResourceManager.GetString(df.aof(1695591126), resourceCulture);
        }
        /// <summary>
        /// Only label text is returned, with no numeric duration attached. A chosen label cannot be
        /// turned back into a time span through this class, so the link between label and value
        /// must be kept by whatever code offers these choices.
        /// </summary>
        public static string LAB_AfterFifteenSeconds
        {
            get => ResourceManager.GetString(df.aof(1695591137), resourceCulture);
        }
        public static string LAB_AfterFiveMinutes
        {
            get => ResourceManager.GetString(df.aof(1695590919), resourceCulture);
        }
        public static string LAB_AfterOneMinute
        {
            get => ResourceManager.GetString(df.aof(1695590936), resourceCulture);
        }
        public static string LAB_Agree
        {
            get => ResourceManager.GetString(df.aof(1695590963), resourceCulture);
        }
        public static string LAB_AllowFilesAppIntegration
        {
            get => ResourceManager.GetString(df.aof(1695590979), resourceCulture);
        }
        public static string LAB_AllPersonalFeatures
        {
            get => ResourceManager.GetString(df.aof(1695591020), resourceCulture);
        }
        public static string LAB_AllRightsReserved
        {
            get => ResourceManager.GetString(df.aof(1695591298), resourceCulture);
        }
        public static string LAB_AlreadyHaveAccount
        {
            get => ResourceManager.GetString(df.aof(1695591334), resourceCulture);
        }
        public static string LAB_AmazonCloudDriveSupportDiscontinues
        {
            get => ResourceManager.GetString(df.aof(1695591365), resourceCulture);
        }
        public static string LAB_AndYoursMustBeThere
        {
            get => ResourceManager.GetString(df.aof(1695591403), resourceCulture);
        }
        public static string LAB_App
        {
            get => ResourceManager.GetString(df.aof(1695591177), resourceCulture);
        }
        public static string LAB_AppExtensionApiNotAvailableInVersionOfIos
        {
            get => ResourceManager.GetString(df.aof(1695591199), resourceCulture);
        }
        public static string LAB_Application
        {
            get => ResourceManager.GetString(df.aof(1695591243), resourceCulture);
        }
        public static string LAB_Apply
        {
            get => ResourceManager.GetString(df.aof(1695591265), resourceCulture);
        }
        public static string LAB_ApplyToAll
        {
            get => ResourceManager.GetString(df.aof(1695591281), resourceCulture);
        }
        public static string LAB_ApplyToAllSubfoldersAndFilesInThisFolder
        {
            get => ResourceManager.GetString(df.aof(1695589516), resourceCulture);
        }
        public static string LAB_AppProtection
        {
            get => ResourceManager.GetString(df.aof(1695589561), resourceCulture);
        }
        public static string LAB_AppProtectionError
        {
            get => ResourceManager.GetString(df.aof(1695589585), resourceCulture);
        }
        public static string LAB_April
        {
            // Month names come back in the language of resourceCulture, whatever culture any
            // separate date formatting uses. If the two differ, combining this text with formatted
            // dates can mix two languages on one screen.
            get => ResourceManager.GetString(df.aof(1695589620), resourceCulture);
        }
        public static string LAB_Archive
        {
            get => ResourceManager.GetString(df.aof(1695589380), resourceCulture);
        }
        public static string LAB_Archives
        {
            get => ResourceManager.GetString(df.aof(1695589398), resourceCulture);
        }
        public static string LAB_AttemptsRemaining
        {
            get => ResourceManager.GetString(df.aof(1695589411), resourceCulture);
        }
        public static string LAB_Audio
        {
            get => ResourceManager.GetString(df.aof(1695589447), resourceCulture);
        }
        public static string LAB_August
        {
            get => ResourceManager.GetString(df.aof(1695589463), resourceCulture);
        }
        public static string LAB_AuthenticationFailed
        {
            get => ResourceManager.GetString(df.aof(1695589478), resourceCulture);
        }
        public static string LAB_AuthorizeInBrowser
        {
            get => ResourceManager.GetString(df.aof(1695589767), resourceCulture);
        }
        public static string LAB_AutoEncryptFiles
        {
            get => ResourceManager.GetString(df.aof(1695589786), resourceCulture);
        }
        public static string LAB_Back
        {
            get => ResourceManager.GetString(df.aof(1695589823), resourceCulture);
        }
        public static string LAB_BackToBrowser
        {
            get => ResourceManager.GetString(df.aof(1695589836), resourceCulture);
        }
        public static string LAB_BcAccessDenied
        {
            get => ResourceManager.GetString(df.aof(1695589860), resourceCulture);
        }
        public static string LAB_BcClassicFolder
        {
            get => ResourceManager.GetString(df.aof(1695589887), resourceCulture);
        }
        public static string LAB_BcLocations
        {
            get => ResourceManager.GetString(df.aof(1695589649), resourceCulture);
        }
        /// <summary>
        /// LAB_BcManual and its _AND, _WIN and _WIN_PHONE variants read four separate integers.
        /// Nothing here chooses among them at runtime, so the caller must read the variant it
        /// wants, and a missing text in one is not covered by another.
        /// </summary>
        public static string LAB_BcManual
        {
            get => ResourceManager.GetString(df.aof(1695589679), resourceCulture);
        }
        public static string LAB_BcManual_AND
        {
            get => ResourceManager.GetString(df.aof(1695589688), resourceCulture);
        }
        public static string LAB_BcManual_WIN
        {
            get => ResourceManager.GetString(df.aof(1695589713), resourceCulture);
        }
        public static string LAB_BcManual_WIN_PHONE
        {
            get => ResourceManager.GetString(df.aof(1695589742), resourceCulture);
        }
        public static string LAB_BcProxyAuthRequired
        {
            get => ResourceManager.GetString(df.aof(1695590029), resourceCulture);
        }
        public static string LAB_BcSettings
        {
            get => ResourceManager.GetString(df.aof(1695590051), resourceCulture);
        }
        public static string LAB_BcTour
        {
            get => ResourceManager.GetString(df.aof(1695590078), resourceCulture);
        }
        public static string LAB_BcTutorial
        {
            get => ResourceManager.GetString(df.aof(1695590089), resourceCulture);
        }
        public static string LAB_BcVsBcClassic
        {
            get => ResourceManager.GetString(df.aof(1695590116), resourceCulture);
        }
        public static string LAB_BecauseSkippedFilesDuringDecExistingFileNoDeleted
        {
            get => ResourceManager.GetString(df.aof(1695590140), resourceCulture);
        }
        public static string LAB_BenefitsOfABcAccount
        {
            get => ResourceManager.GetString(df.aof(1695589936), resourceCulture);
        }
        public static string LAB_BlockSize_COLON
        {
            // No colon is appended in code, so any colon shown is part of the stored entry. A
            // caller that adds its own colon after this text can end up displaying two.
            get => ResourceManager.GetString(df.aof(1695589969), resourceCulture);
        }
        public static string LAB_Blog
        {
            get => ResourceManager.GetString(df.aof(1695589995), resourceCulture);
        }
        public static string LAB_Book
        {
            get => ResourceManager.GetString(df.aof(1695590008), resourceCulture);
        }
        /// <summary>
        /// LAB_Book and LAB_Books are separate entries, 1695590008 and 1695590281, and no
        /// pluralisation logic links them. The caller picks singular or plural.
        /// </summary>
        public static string LAB_Books
        {
            get => ResourceManager.GetString(df.aof(1695590281), resourceCulture);
        }
        /// <summary>
        /// The LAB_Rentevia group follows the same pattern as the rest of the class. Only the
        /// integer distinguishes one entry from another.
        /// </summary>
        public static string LAB_Rentevia
        {
            get => ResourceManager.GetString(df.aof(1695590297), resourceCulture);
        }
        public static string LAB_RenteviaAccount
        {
            get => ResourceManager.GetString(df.aof(1695590324), resourceCulture);
        }
        public static string LAB_RenteviaCancelledThePreview
        {
            get => ResourceManager.GetString(df.aof(1695590344), resourceCulture);
        }
        public static string LAB_RenteviaCannotAccessX
        {
            get => ResourceManager.GetString(df.aof(1695590384), resourceCulture);
        }
        public static string LAB_RenteviaCannotBeStartedHere
        {
            get => ResourceManager.GetString(df.aof(1695590162), resourceCulture);
        }
        public static string LAB_RenteviaError
        {
            get => ResourceManager.GetString(df.aof(1695590202), resourceCulture);
        }
        public static string LAB_RenteviaErrorX
        {
            get => ResourceManager.GetString(df.aof(1695590236), resourceCulture);
        }
        public static string LAB_RenteviaIsAlreadyRunning
        {
            get => ResourceManager.GetString(df.aof(1695590257), resourceCulture);
        }
        public static string LAB_RenteviaIsRunning
        {
            // A property's position in the class has no bearing on its lookup. Grouping the
            // LAB_Rentevia names together does not group their integers, and moving a property
            // within the file changes nothing at runtime.
            get => ResourceManager.GetString(df.aof(1695588508), resourceCulture);
        }
        public static string LAB_RenteviaKeyfiles
        {
            get => ResourceManager.GetString(df.aof(1695588530), resourceCulture);
        }
        public static string LAB_RenteviaLogin
        {
            get => ResourceManager.GetString(df.aof(1695588561), resourceCulture);
        }
        public static string LAB_RenteviaNeedsPhotosAccess
        {
            get => ResourceManager.GetString(df.aof(1695588587), resourceCulture);
        }
        public static string LAB_RenteviaOffline
        {
            get => ResourceManager.GetString(df.aof(1695588369), resourceCulture);
        }
        public static string LAB_RenteviaOfflineNoSecureConnection
        {
            get => ResourceManager.GetString(df.aof(1695588405), resourceCulture);
        }
        public static string LAB_RenteviaSupportCenter
        {
            get => ResourceManager.GetString(df.aof(1695588443), resourceCulture);
        }
        public static string LAB_Browse
        {
            get => ResourceManager.GetString(df.aof(1695588741), resourceCulture);
        }
        /// <summary>
        /// No ellipsis is added by the getter. Any trailing dots come from the entry for
        /// 1695588756, while LAB_Browse above reads its own entry, 1695588741.
        /// </summary>
        public static string LAB_Browse_THREEDOTS
        {
            get => ResourceManager.GetString(df.aof(1695588756), resourceCulture);
        }
        public static string LAB_Business
        {
            get => ResourceManager.GetString(df.aof(1695588777), resourceCulture);
        }
        public static string LAB_BusinessPlanTitle
        {
            get => ResourceManager.GetString(df.aof(1695588794), resourceCulture);
        }
        public static string LAB_BusinessPrice
        {
            get => ResourceManager.GetString(df.aof(1695588830), resourceCulture);
        }
        public static string LAB_Bytes
        {
            get => ResourceManager.GetString(df.aof(1695588854), resourceCulture);
        }
        public static string LAB_Cache
        {
            get => ResourceManager.GetString(df.aof(1695588614), resourceCulture);
        }
        /// <summary>
        /// LAB_Cache_Size here and LAB_CacheSize below read different integers, 1695588630 and
        /// 1695588677. Both exist side by side, so pick the one whose stored text is wanted;
        /// changing one does not affect the other.
        /// </summary>
        public static string LAB_Cache_Size
        {
            get => ResourceManager.GetString(df.aof(1695588630), resourceCulture);
        }
        public static string LAB_CacheDisabled
        {
            get => ResourceManager.GetString(df.aof(1695588653), resourceCulture);
        }
        public static string LAB_CacheSize
        {
            get => ResourceManager.GetString(df.aof(1695588677), resourceCulture);
        }
        public static string LAB_CameraUpload
        {
            get => ResourceManager.GetString(df.aof(1695588689), resourceCulture);
        }
        public static string LAB_CameraUploadError
        {
            get => ResourceManager.GetString(df.aof(1695588718), resourceCulture);
        }
        public static string LAB_CameraUploadIssues
        {
            get => ResourceManager.GetString(df.aof(1695588994), resourceCulture);
        }
        public static string LAB_CameraUploadSavedXPhotos
        {
            get => ResourceManager.GetString(df.aof(1695589025), resourceCulture);
        }
        public static string LAB_Cancel
        {
            get => ResourceManager.GetString(df.aof(1695589058), resourceCulture);
        }
        /// <summary>
        /// LAB_Cancel and LAB_Cancel_CAPS read separate integers, 1695589058 and 1695589085, and
        /// there is no fallback between properties. If one entry has no text for a culture, the
        /// other is not consulted.
        /// </summary>
        public static string LAB_Cancel_CAPS
        {
            get => ResourceManager.GetString(df.aof(1695589085), resourceCulture);
        }
        public static string LAB_CancelAll
        {
            get => ResourceManager.GetString(df.aof(1695589099), resourceCulture);
        }
        public static string LAB_Canceled
        {
            get => ResourceManager.GetString(df.aof(1695588871), resourceCulture);
        }
        public static string LAB_CancelImport
        {
            get => ResourceManager.GetString(df.aof(1695588880), resourceCulture);
        }
        public static string LAB_CannotBeHandled
        {
            get => ResourceManager.GetString(df.aof(1695588905), resourceCulture);
        }
        public static string LAB_CannotGrantAnyoneAccessToEncryptedFiles
        {
            get => ResourceManager.GetString(df.aof(1695588931), resourceCulture);
        }
        public static string LAB_CannotOpenFile
        {
            get => ResourceManager.GetString(df.aof(1695588989), resourceCulture);
        }
        public static string LAB_CannotSendFile
        {
            get => ResourceManager.GetString(df.aof(1695589268), resourceCulture);
        }
        public static string LAB_CannotSendFiles
        {
            // The plural form is a separate entry from LAB_CannotSendFile above, not a derived
            // string. Choosing between them by item count happens in the caller.
            get => ResourceManager.GetString(df.aof(1695589295), resourceCulture);
        }
        public static string LAB_CantParseUrlFromPasteboard
        {
            get => ResourceManager.GetString(df.aof(1695589313), resourceCulture);
        }
        public static string LAB_Caution
        {
            get => ResourceManager.GetString(df.aof(1695589356), resourceCulture);
        }
        public static string LAB_Cellular
        {
            get => ResourceManager.GetString(df.aof(1695589374), resourceCulture);
        }
        public static string LAB_Certificate
        {
            get => ResourceManager.GetString(df.aof(1695589131), resourceCulture);
        }
        public static string LAB_Change
        {
            get => ResourceManager.GetString(df.aof(1695589153), resourceCulture);
        }
        public static string LAB_ChangeAdvSettings
        {
            get => ResourceManager.GetString(df.aof(1695589168), resourceCulture);
        }
        public static string LAB_ChangeDescription
        {
            get => ResourceManager.GetString(df.aof(1695589204), resourceCulture);
        }
        public static string LAB_ChangeFirstname
        {
            get => ResourceManager.GetString(df.aof(1695589224), resourceCulture);
        }
        public static string LAB_ChangeFolder
        {
            get => ResourceManager.GetString(df.aof(1695595650), resourceCulture);
        }
        public static string LAB_ChangeLanguage
        {
            get => ResourceManager.GetString(df.aof(1695595675), resourceCulture);
        }
        public static string LAB_ChangeLastname
        {
            get => ResourceManager.GetString(df.aof(1695595698), resourceCulture);
        }
        public static string LAB_ChangePassword
        {
            get => ResourceManager.GetString(df.aof(1695595733), resourceCulture);
        }
        public static string LAB_ChangePhotosAccess
        {
            get => ResourceManager.GetString(df.aof(1695595756), resourceCulture);
        }
        public static string LAB_ChangeTargetDir
        {
            get => ResourceManager.GetString(df.aof(1695595523), resourceCulture);
        }
        public static string LAB_ChangeUserDetails
        {
            get => ResourceManager.GetString(df.aof(1695595557), resourceCulture);
        }
        public static string LAB_CheckForUpdates
        {
            // Concurrent reads share only ResourceManager and resourceCulture. Nothing here
            // synchronises resourceCulture, so if one thread reassigns it while another reads a
            // property, the reading thread may get text in either culture.
            get => ResourceManager.GetString(df.aof(1695595577), resourceCulture);
        }
        public static string LAB_Checkmark
        {
            get => ResourceManager.GetString(df.aof(1695595603), resourceCulture);
        }
        public static string LAB_CheckOutRentevia
        {
            get => ResourceManager.GetString(df.aof(1695595631), resourceCulture);
        }
        public static string LAB_ChooseDestination
        {
            get => ResourceManager.GetString(df.aof(1695595906), resourceCulture);
        }
        public static string LAB_ChooseProvider
        {
            get => ResourceManager.GetString(df.aof(1695595942), resourceCulture);
        }
        public static string LAB_ChunkedUploadFailed
        {
            get => ResourceManager.GetString(df.aof(1695595961), resourceCulture);
        }
        public static string LAB_ClassicFolder
        {
            get => ResourceManager.GetString(df.aof(1695595999), resourceCulture);
        }
        public static string LAB_CleanUp
        {
            get => ResourceManager.GetString(df.aof(1695596023), resourceCulture);
        }
        public static string LAB_ClearAll
        {
            get => ResourceManager.GetString(df.aof(1695595777), resourceCulture);
        }
        public static string LAB_ClearAllCompletedActivities
        {
            get => ResourceManager.GetString(df.aof(1695595794), resourceCulture);
        }
        public static string LAB_ClearStoredLogs
        {
            get => ResourceManager.GetString(df.aof(1695595832), resourceCulture);
        }
        public static string LAB_ClickHereToOpenAnExistingKeyfile
        {
            get => ResourceManager.GetString(df.aof(1695595858), resourceCulture);
        }
        public static string LAB_Close
        {
            get => ResourceManager.GetString(df.aof(1695596167), resourceCulture);
        }
        public static string LAB_CloseOpenFile
        {
            get => ResourceManager.GetString(df.aof(1695596183), resourceCulture);
        }
        public static string LAB_CloseOpenFiles
        {
            get => ResourceManager.GetString(df.aof(1695596207), resourceCulture);
        }
        public static string LAB_CloudProviderConnectionIssues
        {
            get => ResourceManager.GetString(df.aof(1695596230), resourceCulture);
        }
        public static string LAB_CloudStorageAtYourFingertips
        {
            get => ResourceManager.GetString(df.aof(1695596270), resourceCulture);
        }
        public static string LAB_CloudVersion
        {
            get => ResourceManager.GetString(df.aof(1695596055), resourceCulture);
        }
        public static string LAB_CodeColonX
        {
            get => ResourceManager.GetString(df.aof(1695596076), resourceCulture);
        }
        public static string LAB_CollectUsageData
        {
            get => ResourceManager.GetString(df.aof(1695596091), resourceCulture);
        }
        public static string LAB_ColumnView
        {
            get => ResourceManager.GetString(df.aof(1695596124), resourceCulture);
        }
        public static string LAB_CommercialUse
        {
            get => ResourceManager.GetString(df.aof(1695596139), resourceCulture);
        }
        public static string LAB_Community
        {
            get => ResourceManager.GetString(df.aof(1695596419), resourceCulture);
        }
        public static string LAB_Company_COLON
        {
            get => ResourceManager.GetString(df.aof(1695596447), resourceCulture);
        }
        public static string LAB_CompanyAdministrator
        {
            get => ResourceManager.GetString(df.aof(1695596471), resourceCulture);
        }
        public static string LAB_Completed
        {
            get => ResourceManager.GetString(df.aof(1695596500), resourceCulture);
        }
        public static string LAB_CompletedWithErrors
        {
            get => ResourceManager.GetString(df.aof(1695596512), resourceCulture);
        }
        public static string LAB_CompletePurchase
        {
            get => ResourceManager.GetString(df.aof(1695596294), resourceCulture);
        }
        public static string LAB_Confirm
        {
            get => ResourceManager.GetString(df.aof(1695596315), resourceCulture);
        }
        public static string LAB_Confirmation
        {
            get => ResourceManager.GetString(df.aof(1695596341), resourceCulture);
        }
        public static string LAB_ConfirmFingerprintToContinue
        {
            get => ResourceManager.GetString(df.aof(1695596354), resourceCulture);
        }
        public static string LAB_ConfirmPassword
        {
            // GetString's result is passed through without a check. If the lookup yields null, so
            // does the property, and callers that concatenate, measure or bind the text should
            // allow for that.
            get => ResourceManager.GetString(df.aof(1695596395), resourceCulture);
        }
        /// <summary>
        /// LAB_ConfirmPasswordToContinue, LAB_ConfirmPIN and LAB_ConfirmPINtoContinue read
        /// 1695594637, 1695594665 and 1695594692. They are three independent entries, so a shared
        /// phrase among them has to be kept in step by editing each one.
        /// </summary>
        public static string LAB_ConfirmPasswordToContinue
        {
            get => ResourceManager.GetString(df.aof(1695594637), resourceCulture);
        }
        public static string LAB_ConfirmPIN
        {
            get => ResourceManager.GetString(df.aof(1695594665), resourceCulture);
        }
        public static string LAB_ConfirmPINtoContinue
        {
            get => ResourceManager.GetString(df.aof(1695594692), resourceCulture);
        }
        public static string LAB_ConfirmYourPassword
        {
            get => ResourceManager.GetString(df.aof(1695594725), resourceCulture);
        }
        public static string LAB_ConflictedEncryption
        {
            get => ResourceManager.GetString(df.aof(1695594747), resourceCulture);
        }
        /// <summary>
        /// LAB_ConflictedEncryption, LAB_ConflictedFileVersion and LAB_ConflictingVersions read
        /// three different integers. The getter gives no sign of which situation any of them suits,
        /// so the call site alone decides which text describes a given conflict.
        /// </summary>
        public static string LAB_ConflictedFileVersion
        {
            get => ResourceManager.GetString(df.aof(1695594520), resourceCulture);
        }
        public static string LAB_ConflictingVersions
        {
            get => ResourceManager.GetString(df.aof(1695594552), resourceCulture);
        }
        public static string LAB_Congratulations
        {
            get => ResourceManager.GetString(df.aof(1695594590), resourceCulture);
        }
        public static string LAB_ConnectionFailed
        {
            get => ResourceManager.GetString(df.aof(1695594608), resourceCulture);
        }
        public static string LAB_ConnectionTimedOut
        {
            get => ResourceManager.GetString(df.aof(1695594901), resourceCulture);
        }
        public static string LAB_ConnectWithCredentials
        {
            get => ResourceManager.GetString(df.aof(1695594920), resourceCulture);
        }
        public static string LAB_Contact
        {
            get => ResourceManager.GetString(df.aof(1695594955), resourceCulture);
        }
        public static string LAB_ContactUs
        {
            get => ResourceManager.GetString(df.aof(1695594981), resourceCulture);
        }
        public static string LAB_Continue
        {
            get => ResourceManager.GetString(df.aof(1695594993), resourceCulture);
        }
        public static string LAB_ContinueAnyway
        {
            get => ResourceManager.GetString(df.aof(1695594754), resourceCulture);
        }
        public static string LAB_ConvertToLocalAccount
        {
            get => ResourceManager.GetString(df.aof(1695594789), resourceCulture);
        }
        public static string LAB_Copied_LOWCASE
        {
            get => ResourceManager.GetString(df.aof(1695594821), resourceCulture);
        }
        /// <summary>
        /// LAB_Copy and LAB_Copy_LOWCASE read 1695594844 and 1695594861 separately. Producing the
        /// lower-case form by calling ToLower on LAB_Copy would ignore whatever the stored
        /// lower-case entry holds.
        /// </summary>
        public static string LAB_Copy
        {
            get => ResourceManager.GetString(df.aof(1695594844), resourceCulture);
        }
        public static string LAB_Copy_LOWCASE
        {
            get => ResourceManager.GetString(df.aof(1695594861), resourceCulture);
        }
        public static string LAB_CopyBetweenStoragesNotSupported
        {
            get => ResourceManager.GetString(df.aof(1695594874), resourceCulture);
        }
        public static string LAB_CopyFromOtherProvider
        {
            get => ResourceManager.GetString(df.aof(1695595180), resourceCulture);
        }
        public static string LAB_Copying
        {
            get => ResourceManager.GetString(df.aof(1695595212), resourceCulture);
        }
        public static string LAB_CopyingFailed
        {
            get => ResourceManager.GetString(df.aof(1695595230), resourceCulture);
        }
        public static string LAB_CopyItemXFromY
        {
            // The getter still returns a single unformatted string where the name suggests two
            // inserted values. If the caller formats the text, the order of the arguments is fixed
            // by the placeholders in the stored entry, not by anything in this class.
            get => ResourceManager.GetString(df.aof(1695595254), resourceCulture);
        }
        public static string LAB_CopyToAnotherProvider
        {
            get => ResourceManager.GetString(df.aof(1695595017), resourceCulture);
        }
        public static string LAB_CopyToClipboard
        {
            get => ResourceManager.GetString(df.aof(1695595049), resourceCulture);
        }
        public static string LAB_CopyToX
        {
            get => ResourceManager.GetString(df.aof(1695595075), resourceCulture);
        }
        public static string LAB_CopyWithinProvider
        {
            get => ResourceManager.GetString(df.aof(1695595101), resourceCulture);
        }
        public static string LAB_CopyXItems
        {
            get => ResourceManager.GetString(df.aof(1695595120), resourceCulture);
        }
        public static string LAB_CorruptedFile
        {
            get => ResourceManager.GetString(df.aof(1695595407), resourceCulture);
        }
        public static string LAB_CouldNotImportFile
        {
            get => ResourceManager.GetString(df.aof(1695595431), resourceCulture);
        }
        public static string LAB_CouldNotReadX
        {
            get => ResourceManager.GetString(df.aof(1695595450), resourceCulture);
        }
        public static string LAB_CouldNotSendLog
        {
            get => ResourceManager.GetString(df.aof(1695595474), resourceCulture);
        }
        public static string LAB_CouldNotUpdateTheChangesToTheFilesX
        {
            // This entry, 1695595508, and LAB_CouldNotUpdateX, 1695595290, are distinct. Both can
            // be in use at once, so rewording one message does not reword the other.
            get => ResourceManager.GetString(df.aof(1695595508), resourceCulture);
        }
        public static string LAB_CouldNotUpdateX
        {
            get => ResourceManager.GetString(df.aof(1695595290), resourceCulture);
        }
        public static string LAB_Country
        {
            get => ResourceManager.GetString(df.aof(1695595324), resourceCulture);
        }
        /// <summary>
        /// LAB_Country and LAB_Country_COLON read 1695595324 and 1695595342. The colon form is its
        /// own stored text and is not built by appending a character to LAB_Country.
        /// </summary>
        public static string LAB_Country_COLON
        {
            get => ResourceManager.GetString(df.aof(1695595342), resourceCulture);
        }
        public static string LAB_CountryNotAvailable
        {
            get => ResourceManager.GetString(df.aof(1695595366), resourceCulture);
        }
        public static string LAB_Cplusplus
        {
            get => ResourceManager.GetString(df.aof(1695593604), resourceCulture);
        }
        public static string LAB_Create
        {
            get => ResourceManager.GetString(df.aof(1695593616), resourceCulture);
        }
        public static string LAB_CreateAccount
        {
            get => ResourceManager.GetString(df.aof(1695593635), resourceCulture);
        }
        public static string LAB_CreateAndSendSecureLinksOfFiles
        {
            get => ResourceManager.GetString(df.aof(1695593659), resourceCulture);
        }
        public static string LAB_CreateANewGroup
        {
            get => ResourceManager.GetString(df.aof(1695593709), resourceCulture);
        }
        public static string LAB_Created
        {
            get => ResourceManager.GetString(df.aof(1695593479), resourceCulture);
        }
        public static string LAB_Created_PIPE_X
        {
            // LAB_Created and LAB_Created_PIPE_X read 1695593479 and 1695593489. The second is
            // returned as stored, with nothing joined to it in code, so any separator or
            // placeholder in it comes from the entry.
            get => ResourceManager.GetString(df.aof(1695593489), resourceCulture);
        }
        public static string LAB_CreateEncryptedFile
        {
            get => ResourceManager.GetString(df.aof(1695593512), resourceCulture);
        }
        public static string LAB_CreateEncryptedFolder
        {
            get => ResourceManager.GetString(df.aof(1695593550), resourceCulture);
        }
        public static string LAB_CreateEncryptedTextFile
        {
            get => ResourceManager.GetString(df.aof(1695593582), resourceCulture);
        }
        public static string LAB_CreateFileX
        {
            get => ResourceManager.GetString(df.aof(1695593864), resourceCulture);
        }
        public static string LAB_CreateFolderX
        {
            get => ResourceManager.GetString(df.aof(1695593894), resourceCulture);
        }
        public static string LAB_CreateGroup
        {
            get => ResourceManager.GetString(df.aof(1695593918), resourceCulture);
        }
        public static string LAB_CreateKeyFile
        {
            get => ResourceManager.GetString(df.aof(1695593940), resourceCulture);
        }
        public static string LAB_CreateNewAccount
        {
            // LAB_CreateAccount (1695593635) and LAB_CreateNewAccount (1695593964) are separate
            // entries. Switching a screen from one to the other changes which stored text appears,
            // even where the two currently read alike.
            get => ResourceManager.GetString(df.aof(1695593964), resourceCulture);
        }
        public static string LAB_CreateNewFolder
        {
            get => ResourceManager.GetString(df.aof(1695593729), resourceCulture);
        }
        public static string LAB_CreatePassword
        {
            get => ResourceManager.GetString(df.aof(1695593755), resourceCulture);
        }
        public static string LAB_CreateTag
        {
            get => ResourceManager.GetString(df.aof(1695593778), resourceCulture);
        }
        public static string LAB_CreateUnencryptedFolder
        {
            get => ResourceManager.GetString(df.aof(1695593806), resourceCulture);
        }
        /// <summary>
        /// A new entry is added as another getter of this same shape: a get-only static string
        /// whose body passes that entry's integer through df.aof to GetString with resourceCulture.
        /// Keeping that shape keeps the new property following the culture exactly like the others.
        /// </summary>
        public static string LAB_CreateWhisplyLink
        {
            get => ResourceManager.GetString(df.aof(1695593832), resourceCulture);
        }
    }
}
