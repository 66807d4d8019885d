/*
 * Defines the two passphrase-entry navigation arguments. Both pass the page name, master-key
 * warning, error and string callback to the PassphraseNavigationArgs base. The new-passphrase
 * variant adds a minimum length, and the current-passphrase variant adds an old passphrase used to
 * prefill the field.
 */
using System;

namespace Rentevia.UI.ViewModels
{
    public class NewPasswordNavigationArgs : PassphraseNavigationArgs
    {
        /// <summary>
        /// Always targets the NewPasswordDialog page; the minimum length is passed on unchanged for
        /// the view to show.
        /// </summary>
        public static NewPasswordNavigationArgs Create(int minPassphraseLength, bool masterKeyWarning, Exception exception, Action<string> completionHandler)
        {
            return new NewPasswordNavigationArgs(NewPasswordDialog, minPassphraseLength, masterKeyWarning, exception, completionHandler);
        }

        public int MinPassphraseLength { get; set; }

        private NewPasswordNavigationArgs(string newPage, int minPassphraseLength, bool masterKeyWarning, Exception exception, Action<string> completionHandler) : base(newPage, masterKeyWarning, exception, completionHandler)
        {
            MinPassphraseLength = minPassphraseLength;
        }
    }

    public class CurrentPassphraseNavigationArgs : PassphraseNavigationArgs
    {
        public string OldPassphrase { get; set; }
        
        private CurrentPassphraseNavigationArgs(string newPage, string oldPassphrase, bool masterKeyWarning, Exception exception, Action<string> completionHandler) : base(newPage, masterKeyWarning, exception, completionHandler)
        {
            OldPassphrase = oldPassphrase;
        }

        /// <summary>
        /// Always targets the CurrentPassphrase page; the old passphrase is carried only to prefill
        /// the entry field.
        /// </summary>
        public static CurrentPassphraseNavigationArgs Create(string oldPassphrase, bool masterKeyWarning, Exception exception, Action<string> completionHandler)
        {
            return new CurrentPassphraseNavigationArgs(CurrentPassphrase, oldPassphrase, masterKeyWarning, exception, completionHandler);
        }
    }
}
