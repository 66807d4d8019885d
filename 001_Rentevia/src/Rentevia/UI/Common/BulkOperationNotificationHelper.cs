using System.Windows.Forms;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.Common
{
    /// <summary>
    /// Offers a bulk operation (repair a file format, resolve a name conflict) as a tray
    /// notification; clicking it runs the operation in a progress window.
    /// </summary>
    public class BulkOperationNotificationHelper
    {
        private readonly SecNotifyIcon _secNotifyIcon;

        public BulkOperationNotificationHelper(SecNotifyIcon secNotifyIcon)
        {
            _secNotifyIcon = secNotifyIcon;
        }

        public void ShowNotification<T>(string virtualPath, string title, string message, AbstractBulkOperation<T, FilesystemBulkOperationErrorArgs<T>> operation)
            where T : StorageEntryInfoWithRootItem
        {
            _secNotifyIcon.ShowNotification(title, string.Format(message, Fenvivia.Common.IO.Path.GetFileName(virtualPath)), ToolTipIcon.Warning, virtualPath,
                () => DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<T>(new BulkOperationViewModel<T>(operation, virtualPath)).Show()));
        }
    }
}
