/*
 * Brings an observable collection of view-model items in line with an immutable array of model
 * items, using a caller-supplied test that matches one view-model item against one model item.
 * Synchronize first removes view-model items that match no model item, then appends items built by
 * the factory for model items that nothing matches. Both steps run under a lock on the collection
 * itself. Items that stay keep their position, and new ones go at the end in model order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rentevia.UI.ViewModels
{
    public static class ObservableCollectionExtensions
    {
        public static void Synchronize<T1, T2>(this ObservableCollection<T1> instance, ImmutableArray<T2> modelList, Func<T1, T2, bool> isEqual, Func<T2, T1> factoryForNewItems)
        {
            lock (instance)
            {
                SynchronizeRemove(instance, modelList, isEqual);
                SynchronizeAddNew(instance, modelList, isEqual, factoryForNewItems);
            }
        }

        private static void SynchronizeAddNew<T1, T2>(this ObservableCollection<T1> instance, ImmutableArray<T2> modelList, Func<T1, T2, bool> isEqual, Func<T2, T1> factoryForNewItems)
        {
            var itemsToBeAdded = new List<T1>();

            foreach (var modelItem in modelList)
            {
                // SingleOrDefault throws if two view-model items match the same model item, so the
                // matching test must be one-to-one.
                var matchingItem = instance.SingleOrDefault(vmItem => isEqual(vmItem, modelItem));

                // If vmItem is found (i.e. not null) it is not new and should not be added to the result
                if (matchingItem == null && factoryForNewItems != null)
                {
                    itemsToBeAdded.Add(factoryForNewItems(modelItem));
                }
            }

            // New items are gathered first and added afterwards, so they take no part in matching
            // later model items.
            foreach (var addedItem in itemsToBeAdded)
            {
                instance.Add(addedItem);
            }
        }

        private static void SynchronizeRemove<T1, T2>(this ObservableCollection<T1> instance, ImmutableArray<T2> modelList, Func<T1, T2, bool> isEqual)
        {
            var itemsToRemove = new List<T1>();

            foreach (var vmItem in instance)
            {
                bool isExisting = modelList.Any(modelItem => isEqual(vmItem, modelItem));
                if (!isExisting)
                {
                    itemsToRemove.Add(vmItem);
                }
            }

            // Removal comes after the scan because changing an ObservableCollection while
            // enumerating it throws InvalidOperationException.
            foreach (var deletedItem in itemsToRemove)
            {
                instance.Remove(deletedItem);
            }
        }
    }
}
