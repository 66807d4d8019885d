/*
 * Runs a list of bulk operations one after another while appearing to callers as a single
 * operation. An index selects the current inner operation, and Run, Cancel, PresentResult, the
 * atomic count, the Enumerable property and the text parts of UIOptions all go to that operation.
 * The caller runs a step with Run and then moves on with Next. Run records the skipped items, and
 * Next can hand them, with the enumerable, to the following operation. Error events from every
 * inner operation, and the Finished event of the last one, are raised again with the chain as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Fenvivia.Common.Storage.BulkOperation
{
    public class ChainedBulkOperation < TItemClass, TErrorArgsClass > : AbstractBulkOperation < TItemClass, TErrorArgsClass > where TErrorArgsClass : BulkOperationErrorArgs < TItemClass >, new ( )
    {
        #region fields

        /// <summary>
        /// Inner operations in run order. currentIndex points into this list and only changes by
        /// being increased in Next.
        /// </summary>
        private readonly IList < AbstractBulkOperation < TItemClass, TErrorArgsClass > > bulkOperations;

        private int currentIndex;

        private readonly bool reuseEnumerable;

        private readonly bool forceFutureHandling;

        private readonly BulkOperationUIOptions uiOptions;

        #endregion fields

        #region constructors

        /// <summary>
        /// The list must not be empty, because Last throws on an empty sequence.
        /// </summary>
        public ChainedBulkOperation ( IList < AbstractBulkOperation < TItemClass, TErrorArgsClass > > bulkOperations , BulkOperationUIOptions uiOptions , bool reuseEnumerable = false , bool forceFutureHandling = false ) : base ( null )
        {
            this.uiOptions           = uiOptions;
            this.bulkOperations      = bulkOperations;
            currentIndex             = 0;
            this.forceFutureHandling = forceFutureHandling;
            this.reuseEnumerable     = reuseEnumerable;
            
            // Each inner error is forwarded, so a subscriber to the chain sees errors from
            // whichever step is running.
            foreach ( AbstractBulkOperation < TItemClass, TErrorArgsClass > o in this.bulkOperations )
            {
                o.Error += OnOperationError;
            }

            // Only the last operation's Finished is forwarded, so finishing an earlier step does
            // not raise the chain's Finished.
            this.bulkOperations.Last ( ).Finished += OnLastOperationFinished;
        }

        #endregion constructors

        #region methods

        public override string PresentResult ( BulkOperationResult < TItemClass > result )
        {
            return CurrentOperation ( ).PresentResult ( result );
        }

        private AbstractBulkOperation < TItemClass, TErrorArgsClass > CurrentOperation ( )
        {
            AbstractBulkOperation < TItemClass, TErrorArgsClass > abstractBulkOperation = bulkOperations [ currentIndex ];

            return abstractBulkOperation;
        }

        /// <summary>
        /// Makes the following operation current but does not run it. With reuseEnumerable set, the
        /// new step gets the items skipped by the previous Run and the previous step's enumerable,
        /// so Next belongs after Run. Nothing checks currentIndex against the list length, so
        /// callers must not call Next once the last operation is current.
        /// </summary>
        public void Next ( )
        {
            // Captured before the increment, because after it CurrentOperation already returns the
            // next step.
            AbstractBulkOperation < TItemClass, TErrorArgsClass > previouslyRunOperation = CurrentOperation ( );
            currentIndex ++;

            if ( reuseEnumerable )
            {
                CurrentOperation ( ).ItemsToSkip = ItemsToSkip;
                CurrentOperation ( ).Enumerable = previouslyRunOperation.Enumerable;
            }
        }

        public override long TotalAtomicOperationsCountForItem ( TItemClass item )
        {
            long num = CurrentOperation ( ).TotalAtomicOperationsCountForItem ( item );

            return num;
        }
        
        protected override void Execute ( TItemClass item , IProgress < AtomicProgress > progress , System.Text.StringBuilder processLog , int retryAttempts , CancellationToken cancellationToken )
        {
            throw new NotImplementedException ( );
        }

        protected override AbstractBulkEnumerable < TItemClass > CreateEnumerable ( IProgress < BulkOperationProgress < TItemClass > > progress , CancellationToken cancellationToken )
        {
            throw new NotImplementedException ( );
        }

        #endregion methods

        #region eventhandling

        public override event EventHandler < TErrorArgsClass > Error;

        public override event EventHandler < BulkOperationFinishedArgs < TItemClass > > Finished;

        /// <summary>
        /// Handlers get the chain as sender but the same args object that the inner operation
        /// raised.
        /// </summary>
        private void OnOperationError ( object sender , TErrorArgsClass args )
        {
            Error?.Invoke ( this , args );
        }

        private void OnLastOperationFinished ( object sender , BulkOperationFinishedArgs < TItemClass > args )
        {
            Finished?.Invoke ( this , args );
        }

        #endregion eventhandling
        #region properties

        [ NotNull ]
        public override BulkOperationUIOptions UIOptions
        {
            get
            {
                // Starts from a copy of the chain's own options, so a caller changing the result
                // does not touch the stored ones. The warning settings come from the chain, while
                // the three texts below follow the current step.
                BulkOperationUIOptions options = uiOptions.DeepCopy < BulkOperationUIOptions > ( );
                options.FutureHandlingMessage = CurrentOperation ( ).UIOptions.FutureHandlingMessage;
                options.FutureHandlingTitle   = CurrentOperation ( ).UIOptions.FutureHandlingTitle;
                options.ProgressDescription   = CurrentOperation ( ).UIOptions.ProgressDescription;
                BulkOperationUIOptions bulkOperationUIOptions = options;

                return bulkOperationUIOptions;
            }
        }

        public AbstractBulkEnumerable < TItemClass > Enumerable
        {
            get
            {
                AbstractBulkEnumerable < TItemClass > abstractBulkEnumerable = CurrentOperation ( ).Enumerable;

                return abstractBulkEnumerable;
            }
            set { CurrentOperation ( ).Enumerable = value; }
        }

        #endregion properties
        #region public methods

        public override void Cancel ( )
        {
            CurrentOperation ( ).Cancel ( );
        }

        /// <summary>
        /// Runs only the current step. FutureHandlingPossible says whether another step follows:
        /// with three operations at index 1, 2 &lt; 3 gives true; at index 2, 3 &lt; 3 gives false.
        /// </summary>
        public override BulkOperationResult < TItemClass > Run ( IProgress < BulkOperationProgress < TItemClass > > progress = null )
        {
            BulkOperationResult < TItemClass >
                    result = CurrentOperation ( ).Run ( progress );
            result.FutureHandlingPossible = currentIndex + 1 < bulkOperations.Count;
            result.ForceFutureHandling    = forceFutureHandling;
            // Stored so that Next can pass these items to the following operation when
            // reuseEnumerable is set.
            ItemsToSkip                   = result.SkippedItems;

            BulkOperationResult < TItemClass > bulkOperationResult = result;

            return bulkOperationResult;
        }

        #endregion public methods
    }
}
