using System;

namespace Rentevia.UI.ViewModels
{
    public partial class ManagePermissionViewModel
    {
        /// <summary>
        /// Writes the unchanged list again, so every item below a folder gets the folder's permissions.
        /// </summary>
        private void CheckPermissions()
        {
            Apply();
        }

        /// <summary>
        /// Whether Apply or Check is possible follows every change of the page's state and list.
        /// </summary>
        private void OnPermissionStateChanged(object sender, EventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The folder's job has run: the list is read back from the items.
        /// </summary>
        private void ChangePermissionsBulkOperation_Finished(object sender, EventArgs e)
        {
            PropertyPermissionChanged(sender, e);
        }
    }
}
