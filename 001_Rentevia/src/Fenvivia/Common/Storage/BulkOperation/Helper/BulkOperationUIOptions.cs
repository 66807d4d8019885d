/*
 * Texts and flags the user interface shows for a bulk operation: the progress text, the
 * future-handling prompt, and the modify and sync warnings, both of which are on by default.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationUIOptions : ICopyable
    {
        public string ProgressDescription { get; set; }

        public string FutureHandlingTitle { get; set; }
        public string FutureHandlingMessage { get; set; }

        public bool DisplayModifyWarning { get; set; } = true;
        public string CustomModifyWarningTitle { get; set; }
        public string CustomModifyWarningText { get; set; }

        public bool DisplaySyncWarningOnSuccess { get; set; } = true;
        public string CustomSyncWarningOnSuccessTitle { get; set; }
        public string CustomSyncWarningOnSuccessText { get; set; }
        /// <summary>
        /// MemberwiseClone copies each property; all are strings or booleans, so the copy can be
        /// changed without affecting this instance.
        /// </summary>
        public T DeepCopy<T>() where T : class
        {
            return (T)this.MemberwiseClone();
        }
    }
}
