/*
 * Carries credential and auth-completion notifications through one shared bus. Code gets the bus
 * from Instance and subscribes to the events it needs. Another party raises an event by calling
 * the matching On method. Each On method invokes its event with the bus as sender and the given
 * args. When no handler is attached, the call does nothing.
 */
using System;
using Fenvivia.Common.Storage.EventBus.Events;

namespace Fenvivia.Common.Storage.EventBus
{
    public class StorageEventBus
    {
        private static StorageEventBus _instance;

        public static StorageEventBus Instance
        {
            // The bus is created on the first read of Instance, and later reads return that same
            // object.
            get { return _instance ?? (_instance = new StorageEventBus()); }
        }

        /// <summary>
        /// Handlers receive the bus as sender and the exact args object passed to the matching On
        /// method.
        /// </summary>
        public event EventHandler<WebViewCredentialsArgs> WebViewCredentials;

        public event EventHandler<BrowserCredentialArgs> BrowserCredentials;

        public event EventHandler<UserPasswordInputCredentialsArgs> UserPasswordInputCredentials;

        public event EventHandler<ServerUserPasswordInputCredentialsArgs> ServerUserPasswordInputCredentials;

        public event EventHandler<ListSelectionCredentialsArgs> ListSelectionCredentials;

        public event EventHandler<InputFieldCredentialsArgs> InputFieldCredentials;

        public event EventHandler<StorageAuthCompletionEventArgs> StorageAuthCompletionEvent;

        /// <summary>
        /// The credential raisers are virtual, so a subclass can change or intercept how each event
        /// is raised. The null-conditional invoke skips raising when nothing is subscribed.
        /// </summary>
        public virtual void OnWebViewCredentials(WebViewCredentialsArgs webViewCredentialsArgs)
        {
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
        /// Unlike the credential raisers, this method is not virtual, so a subclass cannot override
        /// how auth completion is announced.
        /// </summary>
        public void OnStorageAuthCompletion(StorageAuthCompletionEventArgs storageAuthCompletionEventArgs)
        {
            StorageAuthCompletionEvent?.Invoke(this, storageAuthCompletionEventArgs);
        }
    }
}
