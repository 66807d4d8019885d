/*
 * Immutable event data holding an authenticator type, a list of strings and a callback that takes
 * an int.
 */
using Fenvivia.Common.Storage.Declaration;
using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class ListSelectionCredentialsArgs : EventArgs
    {
        /// <summary>
        /// The list reference is kept as passed rather than copied, so changes made to it after
        /// construction are visible through ListToDisplay.
        /// </summary>
        public ListSelectionCredentialsArgs(AuthenticatorType storageType, List<String> listToDisplay, Action<int> onListSelectionFinished)
        {
            StorageType = storageType;
            ListToDisplay = listToDisplay;
            OnListSelectionFinished = onListSelectionFinished;
        }

        public AuthenticatorType StorageType { get; }
        public List<String> ListToDisplay { get; }
        public Action<int> OnListSelectionFinished { get; }
    }
}
