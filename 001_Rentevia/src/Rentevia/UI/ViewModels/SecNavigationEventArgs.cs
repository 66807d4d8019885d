/*
 * Carries the target page name for in-app navigation, plus an optional sender. Shared static
 * instances cover the common pages, FromString maps a few page strings to those instances, and Is
 * compares the stored page with a given name. The constructor is protected, so outside code gets
 * instances from these statics or from the factories of other types.
 */
using System;

namespace Rentevia.UI.ViewModels
{
    public class SecNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// These are page names for comparisons with Is and FromString; the static instances are
        /// built from ApplicationPage values instead.
        /// </summary>
        public const string About = "About";
        public const string Settings = "Settings";
        public const string Help = "Help";
        public const string Main = "Main";
        public const string ManagePermission = "ManagePermission";
        public const string Tour = "Tour";
        public const string Tutorial = "Tutorial";
        public const string AddMobileLocations = "AddMobileLocations";
        public const string MigrationInfo = "MigrationInfo";
        public const string InAppNews = "InAppNews";
        public const string Authenticate = "Authenticate";
        public const string AccessDenied = "AccessDenied";
        public const string ShareSecurePublicLink = "ShareSecurePublicLink";
        public const string SharePublicLinkNotSupported = "SharePublicLinkNotSupported";
        public const string AppProtection = "AppProtection";
        public const string CloseOtherWindows = "CloseOtherWindows";
        public const string Login = "Login";
        public const string SignUp = "SignUp";
        public const string NewPasswordDialog = "NewPasswordDialog";
        public const string CurrentPassphrase = "CurrentPassphrase";

        /// <summary>
        /// Fixed at construction and read through NewPage.
        /// </summary>
        private readonly string newPage;

        // This value will only be used, if work flow does not run normally. E.g. Authentication is running, when web login closes and back button is available
        private object sender;

        protected SecNavigationEventArgs(string newPage)
        {
            this.newPage = newPage;
        }

        /// <summary>
        /// These instances are shared. Sender is settable, so a value set on one is seen by every
        /// later user of that instance.
        /// </summary>
        public static readonly SecNavigationEventArgs AboutArgs = new SecNavigationEventArgs(ApplicationPage.About);

        /// <summary>
        /// Built by SettingsNavigationArgs.ShowDesktopLocations rather than by this constructor.
        /// </summary>
        public static readonly SecNavigationEventArgs SettingsArgs = SettingsNavigationArgs.ShowDesktopLocations();

        public static readonly SecNavigationEventArgs HelpArgs = new SecNavigationEventArgs(ApplicationPage.Help);

        #region Main

        public static readonly SecNavigationEventArgs MainArgs = new SecNavigationEventArgs(ApplicationPage.Main);

        #endregion

        public static readonly SecNavigationEventArgs TourArgs = new SecNavigationEventArgs(ApplicationPage.Tour);

        public static readonly SecNavigationEventArgs TutorialArgs = new SecNavigationEventArgs(ApplicationPage.Tutorial);

        #region Mobile

        public static readonly SecNavigationEventArgs AddMobileLocationsArgs = new SecNavigationEventArgs(ApplicationPage.AddMobileLocationsWindow);

        #endregion

        public static readonly SecNavigationEventArgs AppProtectionArgs = new SecNavigationEventArgs(ApplicationPage.AppProtection);

        public static readonly SecNavigationEventArgs CloseOtherWindowsArgs = new SecNavigationEventArgs(ApplicationPage.CloseOtherWindows);

        //This is the only page argument that should be string. Otherwise the EventArgs are out of control. Only needed, if locations are changed (e.g. at startup).
        public string NewPage
        {
            get { return this.newPage; }
        }

        /// <summary>
        /// Set by callers after construction, and included by ToString.
        /// </summary>
        public object Sender
        {
            get
            {
                return this.sender;
            }
            set
            {
                this.sender = value;
            }
        }

        /// <summary>
        /// Only Settings, Help, AddMobileLocationsWindow and Login are recognised; any other string
        /// throws, and a null page throws NullReferenceException.
        /// </summary>
        public static SecNavigationEventArgs FromString(string page)
        {
            // Login is compared with this class's own constant, the other pages with
            // ApplicationPage values. string.Equals is ordinal, so case must match exactly.
            if (page.Equals(Login)) return LoginNavigationArgs.Empty;

            // Returns the shared SettingsArgs instance, not a new one.
            if (page.Equals(ApplicationPage.Settings)) return SettingsArgs;

            if (page.Equals(ApplicationPage.Help)) return HelpArgs;

            if (page.Equals(ApplicationPage.AddMobileLocationsWindow)) return AddMobileLocationsArgs;

            throw new Exception("No navigation arguments matching the provided string.");
        }

        public bool Is(string targetName)
        {
            // object.Equals accepts null on either side, so a null target matches only a page that
            // was created with a null name.
            return object.Equals(targetName, this.NewPage);
        }

        public override string ToString()
        {
            // A null Sender is printed as an empty string.
            return $"Page: {this.NewPage}, Sender: {this.Sender}";
        }
    }
}
