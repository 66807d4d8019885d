namespace Rentevia.Assets.Strings
{
    public partial class SecStrings
    {
        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings.cs, 001_Rentevia/src/Rentevia/Assets/Strings/SecStrings+static.cs)
        public static string DESC_ValidTo_COLON
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("BDEPADMeCwAHJgkEAAwACTQPBgo="), resourceCulture);
                return result;
            }
        }

        public static string DESC_VerifyIdentityContinue
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("IiMAJhQoJANiBgQMGgQJLgcMJCo8Ax0yQCsDDBwCYgoXCQA0AQ=="), resourceCulture);
                return result;
            }
        }

        public static string DESC_WebFileNotSupported
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("IwoZFAEkERpODhwUJhcpLBwOAS4KQUYkFB0O"), resourceCulture);
                return result;
            }
        }

        public static string DESC_WrongHeaderMac
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("MkI="), resourceCulture);
                return result;
            }
        }

        public static string DESC_WrongPinTryAgain
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("MkNPIiQWFAAmGChGIigGAhgJE0AB"), resourceCulture);
                return result;
            }
        }

        public static string DESC_XCannotBePreviewed
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("MjgsAA0nKDxcGBwRESoWIw=="), resourceCulture);
                return result;
            }
        }

        public static string DESC_XContainsIllegalCharacters
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("KQwsAA0nDBljDB4CGAQ+UB8CDCcClJSU"), resourceCulture);
                return result;
            }
        }

        public static string DESC_XContainsUnsupportedCharacter
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("KQwsAA0nChtEHAUAAjIyPycHJhgCGFZC"), resourceCulture);
                return result;
            }
        }

        public static string DESC_XDoesNotSupportCurrentOperation
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("KQwoHBwJChtEHR4YEQg+NSAYAh4LC1ZC"), resourceCulture);
                return result;
            }
        }

        public static string DESC_XFileFormatCannotBePreviewed
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("JQ41EgUKChQwOBxcCRUGNykHDyskEB0OOAcLEho="), resourceCulture);
                return result;
            }
        }

        public static string DESC_XHasUnsupportedFormat
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("JQMKHhUACkUnLBwAAjIyPycHJhgC"), resourceCulture);
                return result;
            }
        }
        #endif

        public static string DESC_XIsNotRunning
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("KQwoHAANEEU="), resourceCulture);
                return result;
            }
        }

        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings+static.cs)
        public static string DESC_XWillBeModified
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("KQsMGkUkBBBOBAAM"), resourceCulture);
                return result;
            }
        }

        public static string DESC_YouAreResponsibleToManageYourKeyFile
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("FS4oHBgaAEUrAQwIFQQ5KCgZDyJEUxsLGBUnCVRPXkxH"), resourceCulture);
                return result;
            }
        }

        public static string DESC_YouCanExportYourKeysAnyTime
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("FTsYCxodETAeFQ0FFBg/NUASFy8LIx8dGhc5IgM="), resourceCulture);
                return result;
            }
        }

        public static string DESC_YouMustSignInFirst
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c("FTseFldNAUQ9ABEAHhc1OBwDUQ=="), resourceCulture);
                return result;
            }
        }

        public static string LAB_0Kb_CAPS
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_0Mb_CAPS
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_1Item
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_1passwordExtensionWasCancelledByTheUser
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_256Bit_LOWCASE
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_About
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AboutBelbetia_PORTABLE
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AbsoluteSecurityThroughZeroKnowledge
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Accept
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AccessDenied
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AccessKey
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AccessRequired
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AccessToXRequired
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Account
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ACCOUNT_Manage
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Acknowledgements
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ActionRequired
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Activities
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Add
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Add_Favorites
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddFile
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddGroup
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddLocation
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddMember
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddPhoto
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddProvider
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddToFavorites
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddToX
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddUser
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddX
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AddXToFavorites
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Administrator
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Advanced
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AdvancedOptions
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AdvancedSettings
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AESKey
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AfterFifteenSeconds
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AfterFiveMinutes
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AfterOneMinute
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Agree
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AllowFilesAppIntegration
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AllPersonalFeatures
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AllRightsReserved
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AlreadyHaveAccount
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AmazonCloudDriveSupportDiscontinues
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AndYoursMustBeThere
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_App
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AppExtensionApiNotAvailableInVersionOfIos
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Application
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Apply
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ApplyToAll
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ApplyToAllSubfoldersAndFilesInThisFolder
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AppProtection
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AppProtectionError
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_April
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Archive
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Archives
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AttemptsRemaining
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Audio
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_August
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AuthenticationFailed
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_AuthorizeInBrowser
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }
        #endif

        public static string LAB_AutoEncryptFile
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        #if false // left out: another copy is built (001_Rentevia/src/Rentevia/Assets/Strings/SecStrings+static.cs)
        public static string LAB_Back
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BackToBrowser
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcAccessDenied
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcClassicFolder
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcLocations
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcManual
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcManual_AND
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcManual_WIN
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcManual_WIN_PHONE
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcProxyAuthRequired
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcSettings
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcTour
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcTutorial
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BcVsBcClassic
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BecauseSkippedFilesDuringDecExistingFileNoDeleted
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BenefitsOfABcAccount
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BlockSize_COLON
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Blog
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Book
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Books
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Rentevia
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaAccount
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaCancelledThePreview
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaCannotAccessX
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaCannotBeStartedHere
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaError
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaErrorX
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaIsAlreadyRunning
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaKeyfiles
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaLogin
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaNeedsPhotosAccess
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaOffline
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaOfflineNoSecureConnection
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_RenteviaSupportCenter
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Browse
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Browse_THREEDOTS
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Business
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BusinessPlanTitle
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_BusinessPrice
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Bytes
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Cache
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Cache_Size
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CacheDisabled
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CacheSize
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CameraUpload
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CameraUploadError
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CameraUploadIssues
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CameraUploadSavedXPhotos
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Cancel
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Cancel_CAPS
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CancelAll
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Canceled
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CancelImport
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CannotBeHandled
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CannotGrantAnyoneAccessToEncryptedFiles
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CannotOpenFile
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CannotSendFile
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CannotSendFiles
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CantParseUrlFromPasteboard
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Caution
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Cellular
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Certificate
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Change
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeAdvSettings
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeDescription
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeFirstname
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeFolder
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeLanguage
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeLastname
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangePassword
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangePhotosAccess
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeTargetDir
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChangeUserDetails
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CheckForUpdates
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_Checkmark
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CheckOutRentevia
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChooseDestination
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChooseProvider
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ChunkedUploadFailed
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_ClassicFolder
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }

        public static string LAB_CleanUp
        {
            get
            {
                var result = ResourceManager.GetString(KeyDerivation.c(""), resourceCulture);
                return result;
            }
        }
        #endif
    }
}
