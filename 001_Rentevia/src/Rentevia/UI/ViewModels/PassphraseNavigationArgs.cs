/*
 * Abstract base for navigation arguments that open a passphrase page, carrying an optional earlier
 * exception, a master-key warning flag, and a callback that takes a string.
 */
using System;
using Rentevia.UI.WPF.Views;
using Fenvivia.Common;

namespace Rentevia.UI.ViewModels
{
    public abstract class PassphraseNavigationArgs : SecNavigationEventArgs
    {
        /// <summary>
        /// All three properties have public setters, so they can be changed after construction.
        /// </summary>
        public Action<string> CompletionHandler { get; set; }
        public Exception Exception { get; set; }
        public bool MasterKeyWarning { get; set; }

        protected PassphraseNavigationArgs(string newPage, bool masterKeyWarning, Exception exception,
            Action<string> completionHandler)
            : base(newPage)
        {
            this.Exception = exception;
            this.CompletionHandler = completionHandler;
            this.MasterKeyWarning = masterKeyWarning;
        }
    }
}
