/*
 * Opens the manage-permissions view for one file named in the permissions verb. The path taken
 * from Files is Base64-decoded if -b is given and then, with --physical, mapped to a virtual path
 * prefixed with the configured drive letter, so decoding has to come first. When logging is on,
 * the path and the current user's key holder ids are logged before app.Navigate is called.
 * Requests without ShowUI, and any file count other than one, give OpFailed, and exceptions go
 * through ErrorToResult.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Rentevia.Core.UserManagement;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Windows.LoginWindow;
using Rentevia.UI.WPF.Windows.MainWindow;
using Fenvivia.Common.Logging;
using Rentevia.Core;
using System.Windows;
using Rentevia.Common;

namespace Rentevia.UI.WPF.CommandLine.Handler
{
    class PermissionOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            var optionsOrNull = subOptions as PermissionSubOptions;
            // A different sub-options type gives NotParsed rather than a failure.
            if (optionsOrNull == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            try
            {
                if (!optionsOrNull.ShowUI)
                {
                    return new ParsingResult(OpStatus.OpFailed, "Currently non-ui permission change is not supported");
                }

                // If Files is null, Count throws, and the catch below turns that into
                // ErrorToResult's result.
                if (optionsOrNull.Files.Count != 1)
                {
                    return new ParsingResult(OpStatus.OpFailed, "Multiple files are currently not supported");
                }

                var path = optionsOrNull.Files.First();

                if (optionsOrNull.Base64Encoded)
                {
                    path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
                }

                if (optionsOrNull.Physical)
                {
                    path = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter
                        + app.Rentevia.FileSystemService.GetVirtualPath(path);
                }

                if (Log.Enabled)
                {
                    var names = string.Join(",", app.Rentevia.Core.CurrentUser.KeyHolders.Select(it => it.Id));
                    Log.FileSystem.Info("set permissions (path={0}, keyHolders={1})", path, names);
                }

                app.Navigate(this, ManagePermissionNavigationArgs.Create(path));

                return new ParsingResult(OpStatus.OpSucceeded);
            }
            catch (Exception e)
            {
                return ErrorToResult(e);
            }
        }
    }
}
