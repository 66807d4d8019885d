/*
 * Wraps a URL in navigation arguments for the in-app news target; the private constructor leaves
 * the static Create method as the only way to build one.
 */
namespace Rentevia.UI.ViewModels
{
    public class InAppNewsNavigationArgs : SecNavigationEventArgs
    {
        private string url;

        private InAppNewsNavigationArgs(string url)
            : base(InAppNews)
        {
            this.Url = url;
        }

        public string Url
        {
            get => this.url;
            set => this.url = value;
        }

        public static InAppNewsNavigationArgs Create(string url)
        {
            return new InAppNewsNavigationArgs(url);
        }
    }
}
