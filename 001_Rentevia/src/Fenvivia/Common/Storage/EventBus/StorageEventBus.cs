/*
 * Process-wide hub that relays credential prompts and authentication results between storage code
 * and whatever handlers subscribe. Each On method raises its matching event with the bus as
 * sender, and does nothing when no handler is attached. Credential payloads carry callbacks, so a
 * subscriber answers by invoking those callbacks rather than through a return value.
 */
using System;
using Fenvivia.Common.Storage.EventBus.Events;

namespace Fenvivia.Common.Storage.EventBus
{
    public class StorageEventBus
    {
        private static StorageEventBus _instance;

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        public static StorageEventBus Instance => _instance ?? (_instance = new StorageEventBus());

        public event EventHandler<WebViewCredentialsArgs> WebViewCredentials;
        public event EventHandler<BrowserCredentialArgs> BrowserCredentials;
        public event EventHandler<UserPasswordInputCredentialsArgs> UserPasswordInputCredentials;
        public event EventHandler<ServerUserPasswordInputCredentialsArgs> ServerUserPasswordInputCredentials;
        public event EventHandler<ListSelectionCredentialsArgs> ListSelectionCredentials;
        public event EventHandler<InputFieldCredentialsArgs> InputFieldCredentials;
        public event EventHandler<StorageAuthCompletionEventArgs> StorageAuthCompletionEvent;

        /// <summary>
        /// The raise methods are virtual so that a subclass can intercept or redirect an event.
        /// </summary>
        public virtual void OnWebViewCredentials(WebViewCredentialsArgs webViewCredentialsArgs)
        {
            // Handlers run synchronously in subscription order; an exception from one handler
            // stops the later ones and propagates to the caller.
            WebViewCredentials?.Invoke(this, webViewCredentialsArgs);
        }

        public virtual void OnBrowserCredentials(BrowserCredentialArgs browserCredentialArgs)
        {
            BrowserCredentials?.Invoke(this, browserCredentialArgs);
        }

        public virtual void OnUserPasswordInputCredentials(UserPasswordInputCredentialsArgs userPasswordInputCredentialsArgs)
        {
            UserPasswordInputCredentials?.Invoke(this, userPasswordInputCredentialsArgs);
        }

        public virtual void OnServerUserPasswordInputCredentials(ServerUserPasswordInputCredentialsArgs serverUserPasswordInputCredentialsArgs)
        {
            ServerUserPasswordInputCredentials?.Invoke(this, serverUserPasswordInputCredentialsArgs);
        }

        public virtual void OnListSelectionCredentials(ListSelectionCredentialsArgs listSelectionCredentialsArgs)
        {
            ListSelectionCredentials?.Invoke(this, listSelectionCredentialsArgs);
        }

        public virtual void OnInputFieldCredentials(InputFieldCredentialsArgs inputFieldCredentialsArgs)
        {
            InputFieldCredentials?.Invoke(this, inputFieldCredentialsArgs);
        }

        /// <summary>
        /// Unlike the other raise methods, this one is not virtual, so a subclass cannot override
        /// it.
        /// </summary>
        public void OnStorageAuthCompletion(StorageAuthCompletionEventArgs storageAuthCompletionEventArgs)
        {
            StorageAuthCompletionEvent?.Invoke(this, storageAuthCompletionEventArgs);
        }
    }
}
