namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// Creates every service of the desktop program once, at start, in the order their
    /// constructors need, and hands them out. Each area creates its services in its own part.
    /// </summary>
    public static partial class ServicesHolder
    {
        public static bool Initialized { get; private set; }

        public static void Initialize()
        {
            InitializeCore();
            InitializeAnalytics();
            InitializeFileSystem();
            InitializeDesktop();
            InitializeUserInterface();
            InitializeCommandLine();
            Initialized = true;
        }

        static partial void InitializeCore();

        static partial void InitializeAnalytics();

        static partial void InitializeFileSystem();

        static partial void InitializeDesktop();

        static partial void InitializeUserInterface();

        static partial void InitializeCommandLine();
    }
}
