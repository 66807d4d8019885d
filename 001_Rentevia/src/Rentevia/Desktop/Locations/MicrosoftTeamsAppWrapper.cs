using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// The Teams channels of one SharePoint tenant, shown as a folder per team with a folder per
    /// channel under the tenant's virtual folder in the settings folder.
    /// </summary>
    public class MicrosoftTeamsAppWrapper
    {
        private readonly object _lock = new object();
        private List<MicrosoftTeamsFolder> _folders = new List<MicrosoftTeamsFolder>();

        public MicrosoftTeamsAppWrapper(SharePointPath sharePointPath)
        {
            SharePointPath = sharePointPath;
            VirtualMainPath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.RenteviaSettings), "MSTeams", Path.ReplaceInvalidFilenameChars(sharePointPath.TenantName, '-'));
        }

        public SharePointPath SharePointPath { get; }

        public string VirtualMainPath { get; }

        /// <summary>
        /// The channel whose synced folder holds the given path.
        /// </summary>
        public bool TryGetChannelName(string physicalPath, out string channelName)
        {
            var channelPath = MicrosoftTeamsProviderLoader.GetAppDataFolderPath(physicalPath) ?? physicalPath;
            lock (_lock)
            {
                channelName = _folders.FirstOrDefault(f => f.PhysicalPath != null && Path.IsParentOrEqual(f.PhysicalPath, channelPath))?.Channel;
            }

            return channelName != null;
        }

        /// <summary>
        /// Removes the folders no channel needs any more and creates the missing ones.
        /// </summary>
        public void UpdateFolders(List<AbstractGraphItem> actualGraphItems, List<AbstractGraphItem> expectedGraphItems, List<MicrosoftTeamsFolder> actualFolders, List<MicrosoftTeamsFolder> expectedFolders)
        {
            // Channels go before their teams, so a team's folder is empty when it is removed.
            foreach (var item in actualGraphItems.Except(expectedGraphItems).OrderByDescending(i => i.Channel != null))
            {
                Log.ProviderDetection.Info($"Removing Teams folder {item} ({actualFolders.Count} known)");
                Directory.DeleteIfExists(item.VirtualPath, true, false);
            }

            foreach (var item in expectedGraphItems.Except(actualGraphItems).OrderBy(i => i.Channel != null))
            {
                Directory.CreateIfNotExists(item.VirtualPath);
            }

            lock (_lock)
            {
                _folders = expectedFolders;
            }
        }

        public override string ToString() => VirtualMainPath;
    }
}
