/*
 * Analytics event that records how a bulk operation ended: whether it succeeded, whether it was
 * canceled, how many items it processed, and which operation it was. Subclasses pass in the result
 * and a name.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.Analytics
{
    public abstract class BulkOperationOutcomeActivity<T> : ActivityData
    {
        protected BulkOperationOutcomeActivity(BulkOperationResult<T> result, string bulkOperationName)
        {
            Canceled = result.Canceled;
            Success = result.Success;
            // This records only the count of processed items. The item list itself is not kept in
            // the event.
            ProcessedItemsCount = result.ProcessedItems.Count;
            BulkOperationName = bulkOperationName;
        }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("canceled")]
        public bool Canceled { get; set; }

        [JsonProperty("processedItemCount")]
        public int ProcessedItemsCount { get; set; }

        [JsonProperty("bulkOperationName")]
        public string BulkOperationName { get; set; }

        public override string Name
        {
            // Every subclass reports under this single event name, and BulkOperationName tells the
            // operations apart.
            get { return "bulk_operation_outcome"; }
        }
    }
}
