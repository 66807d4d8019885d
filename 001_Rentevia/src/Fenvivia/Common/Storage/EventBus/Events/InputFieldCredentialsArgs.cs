/*
 * Read-only request for a single text entry for a storage type; the receiver passes the entered
 * string back through OnInputFieldFinished.
 */
using System;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class InputFieldCredentialsArgs : EventArgs
    {
        public InputFieldCredentialsArgs(AuthenticatorType storageType, Action<string> onInputFieldFinished)
        {
            StorageType = storageType;
            OnInputFieldFinished = onInputFieldFinished;
        }

        public AuthenticatorType StorageType { get; }
        public Action<string> OnInputFieldFinished { get; }
    }
}
