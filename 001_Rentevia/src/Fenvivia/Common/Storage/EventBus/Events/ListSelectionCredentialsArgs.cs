/*
 * Read-only request to show ListToDisplay for a storage type; the receiver reports its choice as
 * an int through OnListSelectionFinished.
 */
using System;
using System.Collections.Generic;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class ListSelectionCredentialsArgs : EventArgs
    {
        public ListSelectionCredentialsArgs(AuthenticatorType storageType, List<string> listToDisplay, Action<int> onListSelectionFinished)
        {
            StorageType = storageType;
            ListToDisplay = listToDisplay;
            OnListSelectionFinished = onListSelectionFinished;
        }

        public AuthenticatorType StorageType { get; }
        /// <summary>
        /// The list is kept by reference, so changes made to it after construction are visible to
        /// the receiver.
        /// </summary>
        public List<string> ListToDisplay { get; }
        public Action<int> OnListSelectionFinished { get; }
    }
}
