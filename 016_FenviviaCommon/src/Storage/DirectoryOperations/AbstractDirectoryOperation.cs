using System;
using System.Threading;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.DirectoryOperations
{
    /// <summary>
    /// Runs Execute on a directory and every entry below it, in the order the Context asks for.
    /// Children are listed under the id Execute returns for their folder.
    /// </summary>
    public abstract class AbstractDirectoryOperation
    {
        protected readonly IStorageOperator Storage;
        protected readonly DirectoryOperationContext Context = new DirectoryOperationContext();
        private readonly CancellationTokenSource _cancellationTokenSource;
        private DirectoryOperationProgress _progress;

        public event EventHandler<DirectoryOperationErrorArgs> Error;
        public event EventHandler Finished;

        protected AbstractDirectoryOperation(string rootDirectoryId, IStorageOperator storage = null, CancellationTokenSource source = null)
        {
            Storage = storage ?? StorageService.GetLocalStorage();
            _cancellationTokenSource = source ?? new CancellationTokenSource();
            RootStorageEntryInfo = Storage.GetMetadata(rootDirectoryId, _cancellationTokenSource.Token);
        }

        public StorageEntryInfo RootStorageEntryInfo { get; }

        public abstract string Execute(DirectoryOperationExecuteArgs args, CancellationToken cancellationToken);

        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Counts the entries the run will visit.
        /// </summary>
        protected virtual void Prepare(IProgress<DirectoryOperationProgress> progress)
        {
            progress?.Report(new DirectoryOperationProgress { Phase = DirectoryOperationPhase.Prepare });
            _progress = new DirectoryOperationProgress { Phase = DirectoryOperationPhase.Executing, TotalFileCount = Count(RootStorageEntryInfo, true) };
        }

        /// <summary>
        /// Cancelling, or an error handler that aborts, ends the run as canceled; Finished is raised
        /// in every case.
        /// </summary>
        public DirectoryOperationResult Run(IProgress<DirectoryOperationProgress> progress = null)
        {
            var result = new DirectoryOperationResult();
            try
            {
                Prepare(progress);
                Walk(RootStorageEntryInfo, true, result, progress);
            }
            catch (OperationCanceledException)
            {
                result.Canceled = true;
            }
            finally
            {
                Finished?.Invoke(this, EventArgs.Empty);
            }

            return result;
        }

        private bool IsVisited(StorageEntryInfo entry, bool isRoot)
        {
            return (!isRoot || Context.IncludeRoot) && (!entry.IsDirectory || !Context.ExcludeDirectories);
        }

        private long Count(StorageEntryInfo entry, bool isRoot)
        {
            _cancellationTokenSource.Token.ThrowIfCancellationRequested();
            long count = IsVisited(entry, isRoot) ? 1 : 0;
            if (entry.IsDirectory)
            {
                foreach (var child in Storage.GetChildrenInfo(entry.Id, _cancellationTokenSource.Token))
                {
                    count += Count(child, false);
                }
            }

            return count;
        }

        private void Walk(StorageEntryInfo entry, bool isRoot, DirectoryOperationResult result, IProgress<DirectoryOperationProgress> progress)
        {
            var id = entry.Id;
            if (Context.Order == RecursionOrder.PreOrder)
            {
                id = Visit(entry, isRoot, result, progress);
            }

            // A skipped folder is not descended into.
            if (entry.IsDirectory && id != null)
            {
                foreach (var child in Storage.GetChildrenInfo(id, _cancellationTokenSource.Token))
                {
                    Walk(child, false, result, progress);
                }
            }

            if (Context.Order == RecursionOrder.BottomUp)
            {
                Visit(entry, isRoot, result, progress);
            }
        }

        /// <summary>
        /// Returns the entry's id after Execute, or null when the entry was skipped. An error goes
        /// to the Error handlers, which choose Skip (the default), Retry or Abort.
        /// </summary>
        private string Visit(StorageEntryInfo entry, bool isRoot, DirectoryOperationResult result, IProgress<DirectoryOperationProgress> progress)
        {
            var token = _cancellationTokenSource.Token;
            token.ThrowIfCancellationRequested();
            if (!IsVisited(entry, isRoot))
            {
                return entry.Id;
            }

            _progress.CurrentFileCount++;
            _progress.StorageEntry = entry;
            progress?.Report(new DirectoryOperationProgress { Phase = _progress.Phase, CurrentFileCount = _progress.CurrentFileCount, TotalFileCount = _progress.TotalFileCount, StorageEntry = entry });

            while (true)
            {
                try
                {
                    return Execute(new DirectoryOperationExecuteArgs(RootStorageEntryInfo, entry), token);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    var args = new DirectoryOperationErrorArgs(entry, e) { Handling = DirectoryOperationErrorHandling.Skip };
                    Error?.Invoke(this, args);
                    if (args.Handling == DirectoryOperationErrorHandling.Abort)
                    {
                        throw new OperationCanceledException();
                    }

                    if (args.Handling == DirectoryOperationErrorHandling.Skip)
                    {
                        result.SkippedFiles.Add(entry);
                        return null;
                    }
                }
            }
        }
    }
}
