using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using Rentevia.Desktop.BulkOperation;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.BCApp;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using static Rentevia.UI.WPF.Messaging.Signals;

namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    /// <summary>
    /// A command on the files named by its remaining arguments (virtual drive paths, or with
    /// -p|--physical the paths in the locations; with --b64|--base64 Base64-encoded UTF-8).
    /// </summary>
    public abstract class FileCommand<T> : AbstractCommand<T> where T : IFileOptions, new()
    {
        protected IFileSystemService FileSystemService => ServicesHolder.FileSystemService;

        protected IUserManagementService UserManagementService => ServicesHolder.UserManagementService;

        protected FileCommand()
        {
            HasOption("b64|base64", "all paths are base64 encoded", s => CommandOptions.Base64Encoded = true);
            HasOption("p|physical", "all paths are physical paths", s => CommandOptions.Physical = true);
            AllowsAnyAdditionalArguments("<files>");
        }

        public override CommandResult Run(string[] remainingArguments, ref CommandSettings settings)
        {
            foreach (var file in remainingArguments)
            {
                CommandOptions.Files.Add(CommandOptions.Base64Encoded ? Encoding.UTF8.GetString(Convert.FromBase64String(file)) : file);
            }

            return base.Run(remainingArguments, ref settings);
        }

        /// <summary>
        /// The files as physical paths (in the locations).
        /// </summary>
        protected IList<PhysicalPath> GetPhysicalPaths()
        {
            return CommandOptions.Files.Select(file => CommandOptions.Physical
                ? ServicesHolder.PathConverterService.ToPhysicalPath(file)
                : ServicesHolder.PathConverterService.ToPathDescriptor(file).Physical).ToList();
        }

        /// <summary>
        /// Runs the user's policy check; a refusal is reported and ends the command with
        /// OPERATION_FORBIDDEN.
        /// </summary>
        protected bool CheckAndHandlePolicyRestrictions(bool withUI, Action<IUser> check)
        {
            try
            {
                check(ServicesHolder.UserManagementService.CurrentUser);
                return true;
            }
            catch (PolicyException e)
            {
                return Refuse(e);
            }
        }

        /// <summary>
        /// Runs the check for the provider of each path's location; a refusal is reported and ends
        /// the command with OPERATION_FORBIDDEN.
        /// </summary>
        protected bool CheckAndHandleProviderRestrictions(bool withUI, IList<PhysicalPath> paths, Action<AbstractProviderLoader, PhysicalPath> check)
        {
            try
            {
                foreach (var path in paths)
                {
                    var provider = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path.Absolute)?.Provider;
                    if (provider != null)
                        check(provider, path);
                }

                return true;
            }
            catch (SecDetailedException e)
            {
                return Refuse(e);
            }
        }

        /// <summary>
        /// Each path must lie in a valid location, that is, be reachable through Rentevia.
        /// </summary>
        protected bool CheckAndHandleFailedRenteviaAccess(bool withUI, IList<PhysicalPath> paths)
        {
            var outside = paths.FirstOrDefault(path => DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path.Absolute) == null);
            if (outside == null)
                return true;

            LogCLIError($"Not in a Rentevia location: {outside.Absolute}");
            ExitCode = ExitCode.OPERATION_FORBIDDEN;
            return false;
        }

        /// <summary>
        /// Removes the hidden link files (Rentevia_Secured_Link….dat) that identifying the provider's
        /// account (LocationService.FindOrCreateMobileLocation) left in the roots of the operation's
        /// locations for the sync client to upload.
        /// </summary>
        protected Task VerifyNoSyncArtifactsExist(SharePublicLinkBulkOperation operation)
        {
            return Task.Run(() =>
            {
                try
                {
                    var roots = operation.Enumerable
                        .Select(entry => DesktopLocationManager.Instance.GetDesktopLocationForPath(entry.Path, true)?.WritableRoot)
                        .Where(root => root != null)
                        .Distinct();
                    foreach (var root in roots)
                    {
                        foreach (var linkFile in FileSystem.LocationService.LinkFiles(root))
                        {
                            File.Delete(linkFile.FullPath, true);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.CLI.Warn("The link files could not be removed");
                    Log.CLI.Warn(e);
                }
            });
        }

        private bool Refuse(Exception e)
        {
            LogCLIError(e, "Not allowed");
            ExitCode = ExitCode.OPERATION_FORBIDDEN;
            return false;
        }
    }
}
