/*
 * Holds a snapshot of a bulk operation's progress: item and atomic-operation counters with their
 * totals, the current phase and the item being worked on. The fields are public and can be
 * changed, so Clone hands out a copy that later updates to the original do not reach.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationProgress < T >
    {
        #region fields

        public long                 CurrentItemCount;

        public long                 TotalItemCount;

        public long                 CurrentAtomicOperationsCount;

        public long                 TotalAtomicOperationsCount;

        public BulkOperationPhase Phase;

        public T                    Item;

        #endregion fields
        #region constructors

        public BulkOperationProgress ( )
        {
            // A new report starts in the Preparing phase, with every counter at zero and no item.
            CurrentItemCount             = 0;
            TotalItemCount               = 0;
            CurrentAtomicOperationsCount = 0;
            TotalAtomicOperationsCount   = 0;
            Phase                        = BulkOperationPhase.Preparing;
            Item                         = default ( T );
        }

        public BulkOperationProgress < T > Clone ( )
        {
            // Copies each field into a new object. Counters and phase are values, while Item is
            // shared with the original when T is a reference type.
            BulkOperationProgress < T > Step =
                    new BulkOperationProgress < T > {
                                                            CurrentItemCount             = CurrentItemCount ,
                                                            TotalItemCount               = TotalItemCount ,
                                                            CurrentAtomicOperationsCount = CurrentAtomicOperationsCount ,
                                                            TotalAtomicOperationsCount   = TotalAtomicOperationsCount ,
                                                            Phase                        = Phase ,
                                                            Item                         = Item
                                                    };

            return Step;
        }

        #endregion constructors
    }
}
