/*
 * Builds navigation arguments for the page named by Main, optionally carrying a storage
 * authenticator that the receiving side reads through Authenticator.
 */
using Rentevia.UI.WPF.Views;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.UI.ViewModels
{
    public class MainMenuNavigationArgs : SecNavigationEventArgs
    {
        public IStorageAuthenticator Authenticator { get; private set; }
        
        public static MainMenuNavigationArgs Create(IStorageAuthenticator authenticator)
        {
            return new MainMenuNavigationArgs(Main, authenticator);
        }

        /// <summary>
        /// Uses the private constructor, so Authenticator stays at its default of null.
        /// </summary>
        public static MainMenuNavigationArgs Create()
        {
            return new MainMenuNavigationArgs(Main);
        }

        /// <summary>
        /// Protected so that subclasses can pass their own page name together with an
        /// authenticator.
        /// </summary>
        protected MainMenuNavigationArgs(string newPage, IStorageAuthenticator authenticator)
            : base(newPage)
        {
            Authenticator = authenticator;
        }

        private MainMenuNavigationArgs(string newPage)
            : base(newPage)
        {
        }
    }
}
