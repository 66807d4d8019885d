/*
 * Opens the manage-permissions screen for one file given on the command line. RunCommand first
 * checks the file paths gathered by FileCommand against provider restrictions and requires exactly
 * one path. It then decodes and converts the raw argument and asks the running app to navigate to
 * the permissions screen. Any exception is logged as a command error and not propagated.
 */
using System;
using System.Linq;
using System.Text;
using Rentevia.Core;
using Rentevia.Desktop;
using Rentevia.Desktop.Locations;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class PermissionsCommand : FileCommand<PermissionsOptions>
    {
        public PermissionsCommand()
        {
            this.IsCommand("permissions", "open shared file", true);
            this.RequiresSubLevelArguments();
        }

        public override void RunCommand(string[] remainingArguments, PermissionsOptions options)
        {
            try
            {
                var physicalPaths = GetPhysicalPaths().ToList();

                // Provider restrictions are checked before the single-file rule, so a provider
                // that cannot manage permissions stops the command even when several files were
                // given.
                if (!CheckAndHandleProviderRestrictions(true, physicalPaths, (provider, path) => provider.ThrowIfManagePermissionsIsNotPossible(path.Virtual.Absolute)))
                {
                    return;
                }

                if (physicalPaths.Count != 1)
                {
                    LogCLIError(LocalizedStrings.ERROR_SINGLE_FILE_SUPPORTED, null);
                    return;
                }

                // The argument is taken again from options.Files rather than from physicalPaths.
                // It is decoded and then, with Physical, turned into a volume path by prefixing
                // the drive letter to GetVirtualPath's result.
                string filePath = options.Files.First();
                if (options.Base64Encoded)
                {
                    filePath = Encoding.UTF8.GetString(Convert.FromBase64String(filePath));
                }

                if (options.Physical)
                {
                    filePath = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter + this.FileSystemService.GetVirtualPath(filePath);
                }

                Log.FileSystem.Info(() => $"Selecting shared file command to run: path = {filePath}");
                LegacyApp.Navigate(this, ManagePermissionNavigationArgs.Create(filePath));
            }
            catch (Exception e)
            {
                LogCLIError(e, LocalizedStrings.COMMAND_LINE_ERROR_RUNNING_COMMAND, null);
            }
        }
    }
}
