/*
 * Navigation arguments for the login page, carrying the email, whether the passphrase is stored,
 * an optional local key file path and an error to show. The completion callback is held privately
 * and read through TryGetCompletionHandler.
 */
using System;
using System.Threading;
using Rentevia.Core.Domain;

namespace Rentevia.UI.ViewModels
{
    public class LoginNavigationArgs : SecNavigationEventArgs
    {
        /// <summary>
        /// A single shared instance with no email, key path, error or callback.
        /// </summary>
        public static LoginNavigationArgs Empty = Create(null, false, null, null, null);
        private readonly Action<UserCredentials, CancellationToken> _completionHandler;

        public static LoginNavigationArgs Create(string email, bool isPassphraseStored, string localKeyFilePath, Exception exception = null, Action<UserCredentials, CancellationToken> completionHandler = null)
        {
            return new LoginNavigationArgs(Login, email, isPassphraseStored, localKeyFilePath, exception, completionHandler);
        }
        
        public string Email { get; set; }
        public bool IsPassphraseStored { get; set; }
        public string LocalKeyFilePath { get; set; }
        public Exception Exception { get; set; }
        
        /// <summary>
        /// Returns false with a null handler when the arguments were created without a callback;
        /// otherwise it returns true and the stored callback.
        /// </summary>
        public bool TryGetCompletionHandler(out Action<UserCredentials, CancellationToken> completionHandler)
        {
            if (_completionHandler == null)
            {
                completionHandler = null;
                return false;
            }

            completionHandler = _completionHandler;
            return true;
        }
        
        /// <summary>
        /// The page name comes from Create, which always passes Login.
        /// </summary>
        private LoginNavigationArgs(string newPage, string email, bool isPassphraseStored, string localKeyFilePath, Exception exception, Action<UserCredentials, CancellationToken> completionHandler = null) : base(newPage)
        {
            Email = email;
            IsPassphraseStored = isPassphraseStored;
            LocalKeyFilePath = localKeyFilePath;
            Exception = exception;
            _completionHandler = completionHandler;
        }
    }
}
