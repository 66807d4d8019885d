using Rentevia.FileSystem;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// Creates every service of the desktop program once, at start, in the order their
    /// constructors need, and hands them out. Each area creates its services in its own part.
    /// </summary>
    public static partial class ServicesHolder
    {
        public static bool Initialized { get; private set; }

        /// <summary>The desktop program hands in its app object: it answers the drive's questions.</summary>
        public static void Initialize(IRenteviaDesktopDelegate desktopDelegate)
        {
            InitializeCore();
            InitializeAnalytics();
            InitializeFileSystem(desktopDelegate);
            InitializeDesktop();
            InitializeUserInterface();
            InitializeCommandLine();
            Initialized = true;
        }

        static partial void InitializeCore();

        static partial void InitializeAnalytics();

        static partial void InitializeDesktop();

        static partial void InitializeUserInterface();

        static partial void InitializeCommandLine();
    }
}
