/*
 * Runs a list of bulk operations one after another behind a single operation interface, and every
 * delegating member forwards to the step at the current index. A caller runs the active step with
 * Run, which marks the result as open to future handling while later steps remain, and then calls
 * Next to move on. With enumerable reuse on, Next hands the finished step's skip set and
 * enumerable to the following step. Error events from every step are re-raised with the chain as
 * sender, and so is the Finished event of the last step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Fenvivia.Common.Storage.BulkOperation
{
    public class ChainedBulkOperation<TItemClass, TErrorArgsClass> : AbstractBulkOperation<TItemClass, TErrorArgsClass> where TErrorArgsClass : BulkOperationErrorArgs<TItemClass>, new()
    {
        /// <summary>
        /// Steps in run order; the index into this list picks the step that every delegating member
        /// uses.
        /// </summary>
        private readonly IList<AbstractBulkOperation<TItemClass, TErrorArgsClass>> FActiveBulkOperations;
        private int FActiveBulkOperationsIndex;
        private readonly bool FReuseEnumerable;
        private readonly bool FForceFutureHandling;
        private readonly BulkOperationUIOptions FUIOptions;
        public ChainedBulkOperation(IList<AbstractBulkOperation<TItemClass, TErrorArgsClass>> bulkOperations, BulkOperationUIOptions uiOptions,
            bool reuseEnumerable = false, bool forceFutureHandling = false) : base(null)
        {
            FUIOptions = uiOptions;
            FActiveBulkOperations = bulkOperations;
            FActiveBulkOperationsIndex = 0;
            FForceFutureHandling = forceFutureHandling;
            FReuseEnumerable = reuseEnumerable;
            // Errors from every step surface through the chain, but only the last step's Finished
            // is forwarded, so Finished fires once, after the final step; an empty list makes
            // Last() throw InvalidOperationException.
            foreach (var bulkOperation in FActiveBulkOperations)
            {
                bulkOperation.Error += OnError;
            }
            (FActiveBulkOperations.Last() as AbstractBulkOperation<TItemClass, TErrorArgsClass>).Finished += OnFinished;
        }

        public override string PresentResult(BulkOperationResult<TItemClass> result)
        {
            return ActiveOperation().PresentResult(result);
        }

        public override event EventHandler<TErrorArgsClass> Error;
        public override event EventHandler<BulkOperationFinishedArgs<TItemClass>> Finished;

        public override BulkOperationUIOptions UIOptions
        {
            get
            {
                // Starts from a copy of the chain's own options so the stored instance stays
                // unchanged, then takes the three step-specific texts from the active step.
                var options = FUIOptions.DeepCopy<BulkOperationUIOptions>();
                options.FutureHandlingMessage = ActiveOperation().UIOptions.FutureHandlingMessage;
                options.FutureHandlingTitle = ActiveOperation().UIOptions.FutureHandlingTitle;
                options.ProgressDescription = ActiveOperation().UIOptions.ProgressDescription;
                return options;
            }
        }

        private AbstractBulkOperation<TItemClass, TErrorArgsClass> ActiveOperation()
        {
            // No bounds check: once Next has moved past the last step, every member that delegates
            // here throws on the out-of-range index.
            return FActiveBulkOperations[FActiveBulkOperationsIndex];
        }

        public Fenvivia.Common.Storage.BulkOperation.BulkEnumerables.AbstractBulkEnumerable<TItemClass> Enumerable
        {
            get { return ActiveOperation().Enumerable; }
            set
            {
                ActiveOperation().Enumerable = value;
            }
        }
        public override void Cancel()
        {
            ActiveOperation().Cancel();
        }

        public override BulkOperationResult<TItemClass> Run(IProgress<BulkOperationProgress<TItemClass>> progress = null)
        {
            var result = ActiveOperation().Run(progress);
            // Example with three steps: at index 0, 1 < 3 gives true; at index 2, 3 < 3 gives
            // false, so the last step never offers future handling.
            result.FutureHandlingPossible = (FActiveBulkOperationsIndex + 1) < FActiveBulkOperations.Count;
            result.ForceFutureHandling = FForceFutureHandling;
            // Kept on the chain so that Next can pass the items this step skipped to the following
            // step.
            ItemsToSkip = result.SkippedItems;
            return result;
        }

        public void Next()
        {
            // Captured before the index moves so its enumerable can still be reached afterwards.
            var temp = ActiveOperation();
            FActiveBulkOperationsIndex++;
            // Without reuse, the next step keeps its own enumerable and skip set.
            if (FReuseEnumerable)
            {
                ActiveOperation().ItemsToSkip = ItemsToSkip;
                ActiveOperation().Enumerable = temp.Enumerable;
            }
        }

        public override long TotalAtomicOperationsCountForItem(TItemClass item)
        {
            return ActiveOperation().TotalAtomicOperationsCountForItem(item);
        }

        protected override void Execute(TItemClass item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts,
            CancellationToken cancellationToken)
        {
            // Per-item work belongs to the steps; the chain's Run delegates to them and does not
            // reach this method.
            throw new NotSupportedException();
        }

        protected override Fenvivia.Common.Storage.BulkOperation.BulkEnumerables.AbstractBulkEnumerable<TItemClass> CreateEnumerable(IProgress<BulkOperationProgress<TItemClass>> progress, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        private void OnError(object sender, TErrorArgsClass args)
        {
            // The args instance is passed on unchanged, so a subscriber that sets Handling writes
            // into the same object that the step raised.
            Error?.Invoke(this, args);
        }
        private void OnFinished(object sender, BulkOperationFinishedArgs<TItemClass> args)
        {
            Finished?.Invoke(this, args);
        }
    }
}
