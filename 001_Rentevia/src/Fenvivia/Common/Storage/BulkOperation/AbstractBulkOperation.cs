/*
 * Runs a per-item action over an enumerable of items, reporting progress and collecting the
 * outcome of every item in a BulkOperationResult. Run calls Prepare, creates the enumerable if
 * none was assigned and snapshots it if it supports that. It then counts the atomic operations and
 * hands each item either to the skip list or to ExecuteForItem. ExecuteForItem retries on
 * AutoRetry and lets Error handlers choose Retry, Skip, SkipAll or Abort. Run stores progress
 * state in myProgress and myProgressInternal, which HandleProgressForItem later reads.
 * BeforeFinished and Finished run in every case, including cancellation and failure.
 */
using Common.Storage.BulkOperation.Directives;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Fenvivia.Common.Storage.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvivia.Common.Storage.BulkOperation
{
    /// <summary>
    /// Base class for all bulk operations.
    /// </summary>
    /// <typeparam name="TItemClass">Items to process.</typeparam>
    /// <typeparam name="TErrorArgsClass">WorkerError arguments of this bulk operation.</typeparam>
    public abstract class AbstractBulkOperation<TItemClass, TErrorArgsClass> where TErrorArgsClass : BulkOperationErrorArgs<TItemClass>, new()
    {
        /// <summary>
        /// Shared by Run, ExecuteForItem and Cancel; once canceled, the next token check or the
        /// retry delay throws OperationCanceledException.
        /// </summary>
        protected readonly CancellationTokenSource CancellationTokenSource;
        /// <summary>
        /// Set by Run so that HandleProgressForItem can forward atomic progress; when null, no
        /// reports are sent.
        /// </summary>
        private IProgress<BulkOperationProgress<TItemClass>> myProgress;
        /// <summary>
        /// Running counters of the current Run, created after the counting pass; clones are
        /// reported so that receivers never see later changes.
        /// </summary>
        private BulkOperationProgress<TItemClass> myProgressInternal;
        /// <summary>
        /// May be assigned before Run; Run creates it only while it is still null, and enumerates
        /// it twice per run.
        /// </summary>
        public AbstractBulkEnumerable<TItemClass> Enumerable;
        /// <summary>
        /// Items found here are never executed; their stored exception is copied into SkippedItems
        /// and they still count as processed.
        /// </summary>
        public IDictionary<TItemClass, Exception> ItemsToSkip;

        public abstract BulkOperationUIOptions UIOptions { get; }
        public virtual event EventHandler<TErrorArgsClass> Error;
        public virtual event EventHandler<BulkOperationFinishedArgs<TItemClass>> Finished;

        /// <summary>
        /// Present this bulk operation result to the user. May be overridden by a concrete bulk operation.
        /// </summary>
        /// <returns>Should return a multiline string.</returns>
        public virtual string PresentResult(BulkOperationResult<TItemClass> result)
        {
            // By default this is the log text that Execute implementations append to.
            return result.ProcessLog.ToString();
        }

        public virtual void Cancel()
        {
            CancellationTokenSource.Cancel();
        }
        /// <summary>
        /// retryAttempts is 0 on the first call for an item and grows by one for each repeat;
        /// throwing Ignore, RequiresFutureHandling or AutoRetry chooses how the item is recorded.
        /// </summary>
        protected abstract void Execute(TItemClass item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts,
            CancellationToken cancellationToken);
        /// <summary>
        /// Called only when Enumerable is still null at the start of Run.
        /// </summary>
        protected abstract AbstractBulkEnumerable<TItemClass> CreateEnumerable(IProgress<BulkOperationProgress<TItemClass>> progress,
            CancellationToken cancellationToken);
        protected AbstractBulkOperation(CancellationTokenSource cancellationTokenSource = null)
        {
            CancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();
            Enumerable = null;
            ItemsToSkip = new Dictionary<TItemClass, Exception>();
        }

        /// <summary>
        /// The main public entry point of the API: Calls all necessary subroutines and then finally notifies who ever is registered to:
        ///  
        /// Error, Finished...
        /// </summary>
        /// <param name="progress"></param>
        public virtual BulkOperationResult<TItemClass> Run(IProgress<BulkOperationProgress<TItemClass>> progress = null)
        {
            var result = new BulkOperationResult<TItemClass>();
            myProgress = progress;
            try
            {
                // Runs before Enumerable is read, so an override may assign Enumerable itself.
                Prepare(progress, CancellationTokenSource.Token);

                CancellationTokenSource.Token.ThrowIfCancellationRequested();

                if (Enumerable == null)
                {
                    Enumerable = CreateEnumerable(progress, CancellationTokenSource.Token);
                }

                var snapshotEnumerable = Enumerable as ISnapshotable<TItemClass>;
                if (snapshotEnumerable != null && !snapshotEnumerable.SnapshotCreated)
                {
                    // Only taken once; a later Run reuses an existing snapshot.
                    snapshotEnumerable.CreateSnapshot();
                }

                // First pass: sums item weights, for example three items with the default weight
                // of 1 give a total of 3.
                long totalAtomicOperationsCount = 0;
                foreach (var item in Enumerable)
                {
                    totalAtomicOperationsCount += TotalAtomicOperationsCountForItem(item);
                }

                myProgressInternal = new BulkOperationProgress<TItemClass>
                {
                    Phase = BulkOperationPhase.Executing,
                    TotalAtomicOperationsCount = totalAtomicOperationsCount,
                    TotalItemCount = Enumerable.Count,
                };

                // Exceptions for which a handler chose SkipAll; passed by ref so that they apply
                // to every later item in this run.
                var skipAllExceptions = new List<Exception>();
                foreach (var itemToProcess in Enumerable)
                {
                    myProgressInternal.Item = itemToProcess;
                    // One-based: the first item is reported with CurrentItemCount 1, before it
                    // executes.
                    myProgressInternal.CurrentItemCount++;

                    progress?.Report(myProgressInternal.Clone());

                    if (ItemsToSkip.ContainsKey(itemToProcess))
                    {
                        result.SkippedItems[itemToProcess] = ItemsToSkip[itemToProcess];    
                    }
                    else
                    {
                        ExecuteForItem(itemToProcess, result, ref skipAllExceptions);
                    }

                    // Reached by skipped, ignored and failed items too; an Abort or cancellation
                    // throws before this line.
                    result.ProcessedItems.Add(itemToProcess);
                }
            }
            catch (OperationCanceledException)
            {
                // Items handled before the cancellation stay in the result.
                result.Canceled = true;
            }
            catch (Exception e)
            {
                Fenvivia.Common.Logging.Log.Core.Warn("Unexpected error occured while a bulk operation - marking the operation as canceled.", e);
                // Any other failure, from Prepare, from enumeration or from ExecuteForItem, ends
                // the run in the same canceled state, with the message attached.
                result.Canceled = true;
                result.CancellationMessage = e.Message;
            }
            finally
            {
                try
                {
                    // Runs after success, cancellation and failure alike; if it throws, the result
                    // is marked canceled.
                    BeforeFinished(result);
                }
                catch (Exception e)
                {
                    result.Canceled = true;
                    result.CancellationMessage = e.Message;
                    Fenvivia.Common.Logging.Log.Core.Error("Error in BulkOperation " + GetType().Name + ": Failed to call BeforeFinished", e);
                }

                try
                {
                    // Exceptions from subscribers are only logged, so Run still returns the
                    // result.
                    Finished?.Invoke(this, new BulkOperationFinishedArgs<TItemClass>(result));
                }
                catch (Exception e)
                {
                    Fenvivia.Common.Logging.Log.Core.Error("Error in BulkOperation " + GetType().Name + ": Failed to call Finished callback", e);
                }
            }

            return result;
        }

        /// <summary>
        /// Loops while either an AutoRetry or a handler asks for another attempt at the same item.
        /// </summary>
        private void ExecuteForItem(TItemClass itemToProcess, BulkOperationResult<TItemClass> result, ref List<Exception> skipAllExceptions)
        {
            bool retry;
            int tries = 0;
            do
            {
                retry = false;
                try
                {
                    // tries++ passes the old value: the first call receives 0 and leaves tries at
                    // 1.
                    Execute(itemToProcess, new Progress<AtomicProgress>(HandleProgressForItem), result.ProcessLog, tries++,
                        CancellationTokenSource.Token);
                    // Checked after Execute returns, so a cancel during a successful Execute still
                    // ends the run.
                    CancellationTokenSource.Token.ThrowIfCancellationRequested();
                }
                catch (OperationCanceledException)
                {
                    // Rethrown so that the catch in Run marks the result canceled.
                    throw;
                }
                catch (Ignore) 
                {
                    // Recorded without raising Error and without a retry.
                    result.IgnoredItems.Add(itemToProcess);
                }
                catch (RequiresFutureHandling)
                {
                    result.ItemsRequiringFutureHandling.Add(itemToProcess);
                }
                catch (Exception e)
                {
                    var innerException = e;
                    if (innerException is AutoRetry autoRetry)
                    {
                        Fenvivia.Common.Logging.Log.Core.Warn("AutoRetry received in Execute: InnerException is: ", innerException);
                        // tries is already incremented, so calls 1 to 6 are retried; after the 7th
                        // call tries is 7, which is greater than 6, and the reason is reported
                        // instead.
                        if (tries <= AutoRetry.MaxRetries)
                        {
                            retry = true;
                            Fenvivia.Common.Logging.Log.Core.Warn($"{tries}. Retry in Execute ", null);
                            // Wait throws OperationCanceledException if the token is canceled
                            // during the delay, which ends the run.
                            Task.Delay(autoRetry.After).Wait(CancellationTokenSource.Token);
                            // continue jumps to the while condition, where retry is true.
                            continue;
                        }
                        else
                        {
                            Fenvivia.Common.Logging.Log.Core.Warn($"Max retries for {GetType().Name} reached: {AutoRetry.MaxRetries}", null);
                            // Handlers see the underlying error, not the AutoRetry wrapper.
                            innerException = autoRetry.Reason;
                        }
                    }

                    Fenvivia.Common.Logging.Log.Core.Error(this.GetType().Name + " Error occurred when processing item", innerException);
                    // Without subscribers the failing item is only logged and appears in
                    // ProcessedItems alone.
                    if (this.Error != null)
                    {
                        var args = new TErrorArgsClass { Exception = innerException, ResponsibleItem = itemToProcess };
                        // A matching earlier SkipAll skips the item without notifying handlers
                        // again.
                        if (skipAllExceptions.Any() && skipAllExceptions.Any(a => SkipExceptionComparer(a, innerException)))
                        {
                            args.Handling = BulkOperationErrorHandling.Skip;
                        }
                        else
                        {
                            // Handlers report their choice by setting args.Handling.
                            this.Error(this, args);
                        }

                        // "Retry" may be set by error handlers - the handlers may
                        // potentially handle the error in some way that repeats the previously failed action.
                        if (args.Handling == BulkOperationErrorHandling.Retry)
                        {
                            // The loop runs Execute again, with the next retryAttempts value.
                            retry = true;
                        }

                        // "SkipAll" may be set by error handlers - further errors of the same kind are skipped
                        // without notifying the handlers again.
                        if (args.Handling == BulkOperationErrorHandling.SkipAll)
                        {
                            // Later exceptions are matched against this one through
                            // SkipExceptionComparer.
                            skipAllExceptions.Add(innerException);
                            args.Handling = BulkOperationErrorHandling.Skip;
                        }
                        if (args.Handling == BulkOperationErrorHandling.Skip)
                        {
                            result.SkippedItems[itemToProcess] = innerException;
                        }

                        // "Abort" may be set by error handlers - this aborts the whole bulk operation.
                        if (args.Handling == BulkOperationErrorHandling.Abort)
                        {
                            // Propagates through Run, which sets Canceled; later items are not
                            // processed.
                            throw new OperationCanceledException();
                        }
                    }
                }

            } while (retry);
        }

        /// <summary>
        /// Progress&lt;T&gt; calls this through the SynchronizationContext captured when it was
        /// created, or through the thread pool when there is none.
        /// </summary>
        private void HandleProgressForItem(AtomicProgress atomicProgress)
        {
            // Adds up the deltas that Execute reports into the overall atomic counter.
            myProgressInternal.CurrentAtomicOperationsCount += atomicProgress.AtomicOperationsDeltaSinceLastCall;
            myProgress?.Report(myProgressInternal.Clone());
        }

        /// <summary>
        /// Performs preparational steps that should be executed once before the bulk operation starts.
        /// </summary>
        protected virtual void Prepare(IProgress<BulkOperationProgress<TItemClass>> progress, CancellationToken cancellationToken)
        {
        }
        /// <summary>
        /// Hook called from the finally block of Run with the result, even when the run was
        /// canceled.
        /// </summary>
        protected virtual void BeforeFinished(BulkOperationResult<TItemClass> result)
        {
        }
        /// <summary>
        /// Weight of one item in TotalAtomicOperationsCount; an override changes the scale of
        /// atomic progress.
        /// </summary>
        public virtual long TotalAtomicOperationsCountForItem(TItemClass item)
        {
            return 1;
        }
        protected virtual bool SkipExceptionComparer(Exception e1, Exception e2)
        {
            // Matches when both exception types are equal and both inner exception types are
            // equal; two IOExceptions without inner exceptions match.
            return e1.GetType() == e2.GetType() && e1.InnerException?.GetType() == e2.InnerException?.GetType();
        }
    }
}
