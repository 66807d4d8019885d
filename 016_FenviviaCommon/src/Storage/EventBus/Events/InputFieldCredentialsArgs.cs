/*
 * Immutable event data carrying an authenticator type and one string callback, through which the
 * handler can pass a single value back.
 */
using Fenvivia.Common.Storage.Declaration;
using System;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class InputFieldCredentialsArgs : EventArgs
    {
        public InputFieldCredentialsArgs(AuthenticatorType storageType, Action<String> onInputFieldFinished)
        {
            StorageType = storageType;
            OnInputFieldFinished = onInputFieldFinished;
        }

        public AuthenticatorType StorageType { get; }
        public Action<String> OnInputFieldFinished { get; }
    }
}
