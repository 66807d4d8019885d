/*
 * Handles the share_public_link pipe command, which only acts when the secure_share option is set.
 * Once the policy check passes, it resolves the selected files and checks that the first one lies
 * in a desktop location whose provider supports secure public links. It then runs a chained bulk
 * share operation on the UI dispatcher, reporting failures per file and in total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Exceptions;
using Rentevia.Desktop;
using Rentevia.Desktop.BulkOperation;
using Rentevia.Desktop.Locations;
using Rentevia.UI.Analytics;
using Fenvivia.Common.Analytics;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.CommandLine.Commands.PipeCommands
{
    public class ShareCommand : FileCommand<ShareOptions>
    {
        public ShareCommand()
        {
            this.IsCommand("share_public_link", string.Empty, true);
            this.HasOption("secure_share", string.Empty, Legacy_Link_Secure, false);
            this.HasOption("suppress_dialog", string.Empty, Legacy_Link_SuppressDialog, false);
        }

        public override void RunCommand(string[] remainingArguments, ShareOptions options)
        {
            if (options.ShareSecurePublicLink)
            {
                // The policy dialog is shown unless suppress_dialog was given; Legacy_Link_Secure
                // runs only when the check returns true.
                if (CheckAndHandlePolicyRestrictions(!options.SuppressDialog, PolicyException.ThrowIfShareSecurePublicLinkIsProhibited))
                {
                    Legacy_Link_Secure();
                }
            }
        }

        private void Legacy_Link_Secure()
        {
            IList<VirtualPath> virtualPaths;

            var physicalPaths = GetPhysicalPaths();
            // Only the first path decides support for the whole selection; with no paths the check
            // is skipped and the operation is built from an empty list.
            if (physicalPaths.Count > 0)
            {
                var physicalPath = physicalPaths.First();

                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalPath.Absolute);
                if (desktopLocation == null)
                {
                    return;
                }

                // Non-provider locations and providers without secure links are reported to the
                // app, and nothing is shared.
                if (!desktopLocation.IsProvider || !desktopLocation.Provider.ShareSecurePublicLinkSupported)
                {
                    LegacyApp.OnShareAccountNotSupported(desktopLocation.DisplayName, desktopLocation.IsProvider);
                    return;
                }
            }

            virtualPaths = physicalPaths.ToVirtualPaths();
            Activity.TrackAlways(new SimpleNamedActivity("ShareSecurePublicLink"));
            var operation = SharePublicLinkBulkOperation.CreateChainedOperation(virtualPaths.AbsolutePaths(), LegacyApp);

            // The work is queued to or run on the UI thread and is not awaited by RunCommand.
            // Errors from the start phase are reported one per file by name before the operation
            // proceeds or cancels. The failed-entry count is reported afterwards, and leftover
            // sync artifacts are checked last.
            DispatcherHelper.CheckBeginInvokeOnUI(async () =>
            {
                await operation.StartAsync();
                foreach (var error in operation.Errors)
                {
                    LegacyApp.OnFailedToShareLink(error.Item.Path.Virtual.FileName);
                }

                await operation.ProceedOrCancelAsync();
                LegacyApp.OnFailedToGenerateLink(operation.FailedEntriesCount);

                await VerifyNoSyncArtifactsExist(operation);
            });
        }

        /// <summary>
        /// Option handler for secure_share; its argument is ignored.
        /// </summary>
        private void Legacy_Link_Secure(string obj)
        {
            CommandOptions.ShareSecurePublicLink = true;
        }

        private void Legacy_Link_SuppressDialog(string obj)
        {
            CommandOptions.SuppressDialog = true;
        }
    }

    public class ShareOptions : IFileOptions
    {
        public bool ShareSecurePublicLink
        {
            get;
            set;
        }

        public bool SuppressDialog
        {
            get;
            set;
        }

        public IList<string> Files { get; } = new List<string>();

        public bool Base64Encoded
        {
            get;
            set;
        }

        public bool Physical
        {
            get;
            set;
        }
    }
}
