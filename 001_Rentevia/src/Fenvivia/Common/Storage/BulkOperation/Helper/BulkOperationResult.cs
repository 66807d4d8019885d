/*
 * Collects the outcome of a bulk run: processed, ignored, skipped and deferred items, the process
 * log, cancellation state and an optional action to run when finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationResult<T>
    {
        public BulkOperationResult()
        {
            // Maps each skipped item to the exception behind it, so an item appears at most once.
            SkippedItems = new Dictionary<T, Exception>();
            ItemsRequiringFutureHandling = new List<T>();
            ProcessedItems = new List<T>();
            IgnoredItems = new List<T>();
            FutureHandlingPossible = false;
            SourceFolderDeleteFailed = false;
            ProcessLog = new StringBuilder();
            ForceFutureHandling = false;
            CancellationMessage = string.Empty;
        }

        public Dictionary<T, Exception> SkippedItems { get; set; }
        public List<T> ItemsRequiringFutureHandling { get; set; }
        public List<T> ProcessedItems { get; }
        public List<T> IgnoredItems { get; }
        public StringBuilder ProcessLog { get; }

        public bool Canceled { get; set; }
        public string CancellationMessage { get; set; }
        public bool SourceFolderDeleteFailed { get; set; }

        public bool FutureHandlingPossible { get; set; }

        public bool ForceFutureHandling { get; set; }

        /// <summary>
        /// True only when the run was not canceled, nothing was skipped, and no item awaits future
        /// handling unless future handling is possible. Example: three deferred items with
        /// FutureHandlingPossible true and no skips give true; the same items with it false give
        /// false.
        /// </summary>
        public bool Success => ((!FutureHandlingPossible && ItemsRequiringFutureHandling.Any()) || Canceled) == false
            && !SkippedItems.Any();

        public bool SuccessWithoutSourceDeletion => Success && SourceFolderDeleteFailed;

        public Action FinishAction { get; set; }
        public string FinishActionDescription { get; set; }
    }
}
