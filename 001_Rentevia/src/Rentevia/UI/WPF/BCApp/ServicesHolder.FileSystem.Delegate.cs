namespace Rentevia.UI.WPF.BCApp
{
    public static partial class ServicesHolder
    {
        /// <summary>
        /// The drive's services answer to the desktop program's app object, which App creates
        /// before the services.
        /// </summary>
        static partial void InitializeFileSystem()
        {
            InitializeFileSystem(App.LegacyRenteviaApp);
        }
    }
}
