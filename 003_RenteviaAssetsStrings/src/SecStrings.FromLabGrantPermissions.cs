/*
 * Exposes read-only static text properties on SecStrings. Each one fetches its text at the moment
 * it is read: it calls ResourceManager.GetString with a key computed by KeyDerivation.c and the
 * value j, then hands the result straight back. No property stores its result, so every read
 * repeats the lookup and reflects whatever ResourceManager and j hold at that moment. The
 * properties share no state except those members and never call one another, so callers may read
 * them in any order and as often as they like.
 */
namespace Rentevia.Assets.Strings
{
    public partial class SecStrings
    {
        /// <summary>
        /// Static and get-only, with no setter. The text can change only through what the lookup
        /// returns, never by assigning to the property. Every property in this block has the same
        /// three-step getter: compute the key, look it up, return it.
        /// </summary>
        public static string LAB_GrantPermissions
        {
            get
            {
                // The arguments are evaluated on every read, before GetString runs. C# evaluates
                // arguments left to right, so KeyDerivation.c is called first and j is read
                // second. GetString then receives both values.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                // The result is returned as is, with no null check, trimming, case change or
                // fallback text. If GetString yields null, the caller receives null and must
                // handle it.
                return l;
            }
        }
        /// <summary>
        /// The key passed to GetString comes from KeyDerivation.c, not from the property name,
        /// since nameof is not used. Renaming this property therefore changes only what callers
        /// write, not which resource is fetched.
        /// </summary>
        public static string LAB_Grid
        {
            get
            {
                // The lookup is not cached. Reading this property inside a loop makes one
                // GetString call per iteration, so a caller that needs the text many times can
                // keep it in a local.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// LAB_GroupMembers and LAB_Groups below are separate properties with their own getters. No
        /// code here links one to the other, so editing one getter leaves the other untouched.
        /// </summary>
        public static string LAB_GroupMembers
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Groups
        {
            get
            {
                // Each evaluation of this expression is independent of earlier reads of this or
                // any other property. Nothing from a previous call is carried over.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// No getter in this block assigns to any field, including this one. Reading a property
        /// does not write to j or ResourceManager through this code.
        /// </summary>
        public static string LAB_HeavyweightSecurityStandard
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Help
        {
            get
            {
                // The value comes only from the lookup. The getter adds no links, paths or extra
                // text to it.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HelpPages
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// LAB_Hide and LAB_HideAdvancedSettings below are independent lookups. Neither getter
        /// reads or changes a visibility setting; it only returns text.
        /// </summary>
        public static string LAB_Hide
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HideAdvancedSettings
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HideFilesFoldersWithNonDecryptableNames
        {
            get
            {
                // The getter does not inspect file or folder names or decide what is shown. It
                // returns the looked-up text and nothing more.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HideSystemFiles
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HighDPI
        {
            get
            {
                // No display or scaling state is read here. The property returns the same kind of
                // text value as every other member of this block.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HighPerformanceMode
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Host
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// Nothing in this class chooses between LAB_hour_LOWCASE and LAB_hours_LOWCASE by a count.
        /// A caller that needs one of them reads that property directly.
        /// </summary>
        public static string LAB_hour_LOWCASE
        {
            get
            {
                // The getter applies no ToLower or other case conversion. Any casing the name
                // suggests must already be present in the text GetString returns.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_hours_LOWCASE
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HowRenteviaWorks
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HowToDownload
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HowToUpload
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// LAB_HTTP and LAB_HTTPS are independent lookups. The getter does not pick a scheme or
        /// check any connection; it returns plain text.
        /// </summary>
        public static string LAB_HTTP
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HttpConnectionsNotAvailable
        {
            get
            {
                // Returning this text has no side effect on connections. Deciding when to show it
                // happens outside this getter.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_HTTPS
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// The returned value is not parsed or checked as a URI. LAB_Httpsexamplecomremotephpwebdav
        /// and LAB_Httpsexamplesharepointcomsitesexample both hand back whatever string the lookup
        /// yields.
        /// </summary>
        public static string LAB_Httpsexamplecomremotephpwebdav
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Httpsexamplesharepointcomsitesexample
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Icloud
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_IcloudDriveMacAndPcOnly
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// The getter does not track whether anything has been added. It holds no state of its own,
        /// so each read just repeats the lookup.
        /// </summary>
        public static string LAB_IcloudHasAlreadyBeenAdded
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_IdentityVerification
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Ignore
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// No name validation happens in this getter. Callers run their own checks and then read
        /// this property for the text.
        /// </summary>
        public static string LAB_IllegalName
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Illustrator
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Image
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Images
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Immediately
        {
            get
            {
                // Each property in this block is evaluated lazily, when read, not at type
                // initialization. No static field stores these strings, so a property that is
                // never read never calls GetString.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Import
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImportBccFolders
        {
            get
            {
                // The getter performs no import. It only supplies text, so reading it any number
                // of times cannot start or repeat an import.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImportFailed
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImportKeyFile
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImportKeyFileAnyTime
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImportLicense
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// This _CAPS property is a separate lookup, not LAB_ImportLicense with its case changed.
        /// No string conversion happens in the getter, so both texts come entirely from GetString.
        /// </summary>
        public static string LAB_ImportLicense_CAPS
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImportSucessful
        {
            get
            {
                // Use the name LAB_ImportSucessful exactly as written. C# resolves members by
                // exact spelling, so callers must match it.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Imprint
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImproveIcloudSecurity
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ImproveYourWorkflow
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_IncompatibilityWithVirusbarrier
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_IncompatibleProvider
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_IncompatibleProviderMessage
        {
            get
            {
                // LAB_IncompatibleProvider and LAB_IncompatibleProviderMessage are fetched
                // separately. Neither getter combines or formats the two, so a caller that shows
                // both reads both.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Indesign
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_IndeterminateProgress
        {
            get
            {
                // The getter has no progress state and reports nothing about any operation. Each
                // read only returns text.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InProgress
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InsertWithinParentFolder
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InstallingCBFS
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InstantHighBattery
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InsufficientPermissions
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InternetConnectionRequired
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InternetLinksAreNotAllowed
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// The getter validates no block size. The check that leads a caller to display this text
        /// happens outside this property.
        /// </summary>
        public static string LAB_InvalidBlockSize
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InvalidEmailAddress
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InvalidLicense
        {
            get
            {
                // Like every getter here, this one does not examine any license data. It returns
                // the looked-up text unchanged.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InvalidLocation
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InvalidPermissions
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_InvalidProxyConfiguration
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Item
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ItemCouldNotBeCreated
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ItemNotFound
        {
            get
            {
                // The name suggests a lookup failure, but the getter's own result comes from
                // GetString like the rest. No special path runs when an item is missing.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Items
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ItemXMustBeDownloadedBeforeYouCanContinue
        {
            get
            {
                // No formatting arguments are applied here. If the text is used as a format
                // string, the caller must supply the values with string.Format or similar.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// This name begins with Lab_ rather than LAB_. C# member names are case-sensitive, so
        /// callers must use this exact casing, and renaming it to match the others would break
        /// every reference to it.
        /// </summary>
        public static string Lab_IWantToUseLocalAccount
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_January
        {
            get
            {
                // LAB_January, LAB_July, LAB_June, LAB_March and LAB_May each do their own lookup.
                // Nothing here derives month names from a date or from a culture's calendar.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Java
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Javascript
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_JuggleYourFiles
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_July
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_June
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeyFile
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeyFile_COLON
        {
            get
            {
                // No colon is appended in this getter. LAB_KeyFile_COLON and LAB_KeyFile differ
                // only in the text GetString returns, since both bodies are the same three steps.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeyFileExists
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeyFileName
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeyFileName_LOWCASE
        {
            get
            {
                // No lowercasing happens here either. The _LOWCASE suffix has no effect on the
                // code path, which matches LAB_KeyFileName exactly.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeyFileX
        {
            get
            {
                // The text is returned without substitution. Anything the caller inserts is added
                // after this getter returns.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Keynote
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Keys_secured_with_password
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KeysStoredEncryptedWithPassword
        {
            get
            {
                // The getter reads no key or password material. It only returns the looked-up
                // string.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KnowledgeBase
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_KnowWhatIsSecure
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LabelOfBcDrive
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Language
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LanguageChanged
        {
            get
            {
                // The getter does not react to a language change. The result may still differ
                // between reads, because the lookup is repeated each time with whatever j holds at
                // that moment.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Last2Weeks
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastCheckedX
        {
            get
            {
                // LAB_LastCheckedX, LAB_LastCheckWasOn and LAB_LastCheckWasOnX are three
                // independent properties. None of them reads a timestamp; any date shown with the
                // text is supplied by the caller.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastCheckWasOn
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastCheckWasOnX
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastModified
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastMonth
        {
            get
            {
                // LAB_LastMonth, LAB_LastWeek and LAB_LastYear do no date arithmetic. Each returns
                // only its looked-up text.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastName
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastNameNotAvailable
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastSyncedX
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastWeek
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LastYear
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Later
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LaterRateUs
        {
            get
            {
                // Evaluating this getter never throws by itself. Any exception comes from
                // KeyDerivation.c or GetString and reaches the caller, because there is no try or
                // catch here.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LearnMore
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LeaveGroup
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Legal
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LetterOfBcDrive
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_License
        {
            get
            {
                // LAB_License, LAB_License_COLON and LAB_Licensee are separate lookups. No text is
                // shared or reused between them.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_License_COLON
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Licensee
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LicenseKey
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LimitExceeded
        {
            get
            {
                // The getter enforces no limit. It counts nothing and only returns text.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Link
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LinkingFailed
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LinkYourProvider
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_List
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ListOfTrustedApps
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LoadingDirectoryFailed
        {
            get
            {
                // The getter does not load any directory. It supplies text that a caller may show
                // after its own load attempt.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LocalAccount
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LocalVersion
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Location
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LocationMissing
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Locations
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Lock
        {
            get
            {
                // LAB_Lock and LAB_Locked are independent. Reading either one leaves any lock
                // state untouched, because the getter only performs the lookup.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Locked
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LockMasterKey
        {
            get
            {
                // The getter performs no locking and handles no key. It returns text only.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LockOptions
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LockWhenAppIsIdle
        {
            get
            {
                // No idle timer or setting is read here. The property's only input is the lookup
                // result.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Logging
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LoggingDisabled
        {
            get
            {
                // LAB_LoggingDisabled and LAB_LoggingEnabled do not read or change a logging
                // setting. Which one to show is decided by the caller.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LoggingEnabled
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LoginAsGuest
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_LogSent
        {
            get
            {
                // Reading this property sends nothing. It returns the looked-up text and nothing
                // else.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MakeAvailableOffline
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ManageAccount
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ManageRenteviaPermissions
        {
            get
            {
                // These getters carry no permission checks. The text is returned to any caller
                // regardless of rights, since the properties are public and unguarded.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ManageLocations
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ManagePermissions
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ManageYourGroups
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Managing_Groups_Desktops
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Manual
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_March
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MasterKey
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MasterKeyPassword
        {
            get
            {
                // The getter neither reads nor stores a password. It only fetches a string from
                // ResourceManager.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_May
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Media
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Megabytes
        {
            get
            {
                // No size conversion or number formatting happens here. Any arithmetic with the
                // value shown alongside this text is done by the caller.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MemoryError
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Merge
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Message
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MessageTooShort
        {
            get
            {
                // The getter checks no message length. Callers apply their own rule and then read
                // this property for the text.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Minute_LOWCASE
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Minutes_LOWCASE
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_Miscellaneous
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MissingMessage
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MissingServer
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MissingUsername
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ModifiedForeverAgo_LOWCASE
        {
            get
            {
                // No time arithmetic takes place in LAB_ModifiedForeverAgo_LOWCASE or
                // LAB_ModifiedSecsAgo_LOWCASE. Each returns its lookup result unchanged, with no
                // case conversion.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ModifiedSecsAgo_LOWCASE
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ModifiedXXAgo
        {
            get
            {
                // The getter passes no arguments into the text. If it holds slots for values, the
                // caller fills them after reading.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_ModifyingPermissionsNotAllowed
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_month_LOWCASE
        {
            get
            {
                // LAB_month_LOWCASE and LAB_months_LOWCASE are two independent properties. Nothing
                // here selects one of them from a count.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_months_LOWCASE
        {
            get
            {
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        public static string LAB_MountAsFixedDrive
        {
            get
            {
                // The getter mounts nothing and reads no drive settings. It only returns text.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
        /// <summary>
        /// A property added to this block needs only a static get-only declaration with the same
        /// lookup. Where it sits among the others makes no difference, because no member here has
        /// an initializer or depends on declaration order.
        /// </summary>
        public static string LAB_MountForAllUsers
        {
            get
            {
                // The last getter behaves like all the others: one KeyDerivation.c call, one read
                // of j, one GetString call, and the result returned as is on every access.
                string l = ResourceManager.GetString(KeyDerivation.c(""), j);
                return l;
            }
        }
    }
}
