/*
 * Carries a key and an encrypted fragment to the view registered under "SecureShareLinkView". Both
 * values are set once through Create, and their private setters make them read-only outside the
 * class.
 */
using Rentevia.Desktop.Locations;

namespace Rentevia.UI.ViewModels
{
    public class ShareSecurePublicLinkNavigationArgs : SecNavigationEventArgs
    {
        public string Key { get; private set; }

        public string EncryptedFragment { get; private set; }

        private ShareSecurePublicLinkNavigationArgs(string key, string encryptedFragment) : base("SecureShareLinkView")
        {
            Key = key;
            EncryptedFragment = encryptedFragment;
        }

        public static ShareSecurePublicLinkNavigationArgs Create(string key, string encryptedFragment)
        {
            return new ShareSecurePublicLinkNavigationArgs(key, encryptedFragment);
        }
    }
}
