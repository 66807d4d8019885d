/*
 * Navigation arguments for the sign-up page, carrying an optional local key file path. Create
 * never sets IsInCustomKeyMode, so it stays false unless set afterwards, and Empty is one shared
 * instance without a path.
 */
namespace Rentevia.UI.ViewModels
{
    public class SignUpNavigationArgs : SecNavigationEventArgs
    {
        public static SignUpNavigationArgs Empty = Create(null);

        public static SignUpNavigationArgs Create(string localKeyFilePath)
        {
            return new SignUpNavigationArgs(SignUp, localKeyFilePath);
        }

        public string LocalKeyFilePath { get; set; }
        public bool IsInCustomKeyMode { get; set; }

        private SignUpNavigationArgs(string newPage, string localKeyFilePath) : base(newPage)
        {
            LocalKeyFilePath = localKeyFilePath;
        }
    }
}
