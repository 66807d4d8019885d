/*
 * Lets a user decide how each failure in a bulk operation is handled. The constructor hooks the
 * operation's Error and Finished events; each error opens a question window showing the failing
 * item and the exception message, and the answer sets the error's handling. Once the operation
 * finishes, both handlers are detached.
 */
using System;
using Rentevia.Assets.Strings;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views.Common;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.CommandLine
{
    public class BulkOperationErrorOnlyHandler<T> where T : StorageEntryInfoWithRootItem
    {
        private readonly BulkOperationViewModel<T> viewModel;
        private readonly string title;
        /// <summary>
        /// Format string whose placeholder is filled with the failing item's DisplayName through
        /// string.Format.
        /// </summary>
        private readonly string itemDesctiptionForFill;

        public BulkOperationErrorOnlyHandler(BulkOperationViewModel<T> vm, string errorTitle, string errorDescriptionWithItem)
        {
            this.viewModel = vm;
            this.title = errorTitle;
            this.itemDesctiptionForFill = errorDescriptionWithItem;
            vm.BulkOperation.Error += this.OnBulkOperationError;
            vm.BulkOperation.Finished += this.OnBulkOperationFinished;
        }

        void OnBulkOperationFinished(object sender, EventArgs e)
        {
            this.Unsubscribe();
        }

        void OnBulkOperationError(object sender, FilesystemBulkOperationErrorArgs<T> e)
        {
            var retry = MessageWindow.ShowQuestion(
                string.Format(this.itemDesctiptionForFill, e.ResponsibleItem.DisplayName),
                this.title,
                e.Exception.Message,
                SecStrings.LAB_Retry,
                SecStrings.LAB_Cancel);

            // Choosing the retry button yields Retry; any other answer yields Abort.
            e.Handling = retry ? BulkOperationErrorHandling.Retry : BulkOperationErrorHandling.Abort;
        }

        /// <summary>
        /// Runs only from Finished, so handlers stay attached across repeated errors.
        /// </summary>
        private void Unsubscribe()
        {
            this.viewModel.BulkOperation.Error -= this.OnBulkOperationError;
            this.viewModel.BulkOperation.Finished -= this.OnBulkOperationFinished;
        }
    }
}
