/*
 * Snapshot of bulk progress, counted both in items and in atomic operations, plus the current
 * phase and item.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationProgress<T>
    {
        public long CurrentItemCount;
        public long TotalItemCount;

        public long CurrentAtomicOperationsCount;
        public long TotalAtomicOperationsCount;

        public BulkOperationPhase Phase;
        public T Item;

        public BulkOperationProgress( )
        {
            CurrentItemCount = 0;
            TotalItemCount = 0;
            CurrentAtomicOperationsCount = 0;
            TotalAtomicOperationsCount = 0;
            // A new snapshot starts in the Preparing phase with all counts at zero.
            Phase = BulkOperationPhase.Preparing;
            Item = default(T);
        }

        /// <summary>
        /// Copies all six fields into a new instance, so a reported snapshot keeps its values when
        /// this one is updated later; Item is copied by reference when T is a reference type.
        /// </summary>
        public BulkOperationProgress<T> Clone()
        {
            return new BulkOperationProgress<T>
            {
                CurrentItemCount = CurrentItemCount,
                TotalItemCount = TotalItemCount,
                CurrentAtomicOperationsCount = CurrentAtomicOperationsCount,
                TotalAtomicOperationsCount = TotalAtomicOperationsCount,
                Phase = Phase,
                Item = Item
            };
        }
    }
}
