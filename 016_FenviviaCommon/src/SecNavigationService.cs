/*
 * Static entry point that forwards navigation calls to whichever AbstractNavigationService
 * instance is stored in Implementation.
 */
namespace Fenvivia.Common
{
    public static class SecNavigationService
    {
        #region Public Fields

        /// <summary>
        /// Must be assigned before any method here is called, or the forwarding calls throw
        /// NullReferenceException; reassigning it redirects all later calls.
        /// </summary>
        public static AbstractNavigationService Implementation;

        #endregion

        #region Public Methods

        public static string GetLastPage()
        {
            var lastPage = Implementation.GetLastPage();

            return lastPage;
        }

        public static void NavigateTo(string page)
        {
            Implementation.NavigateTo(page);
        }

        /// <summary>
        /// The args array is passed through unchanged to the implementation's params overload.
        /// </summary>
        public static void NavigateTo(string page, params string[] args)
        {
            Implementation.NavigateTo(page, args);
        }

        #endregion
    }
}
