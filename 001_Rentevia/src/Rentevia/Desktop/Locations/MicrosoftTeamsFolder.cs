using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// One Teams channel of a tenant: its team, its name and the SharePoint folder the sync client
    /// keeps it in (null when only its folder under the tenant's virtual folder is known).
    /// </summary>
    public class MicrosoftTeamsFolder
    {
        public MicrosoftTeamsFolder(string team, string channel, string physicalPath)
        {
            Team = team;
            Channel = channel;
            PhysicalPath = physicalPath;
        }

        public string Team { get; }

        public string Channel { get; }

        public string PhysicalPath { get; }

        /// <summary>
        /// The tenant's synced folders that hold the Teams app's data folder are its channels. A
        /// synced folder is named "Team - Channel".
        /// </summary>
        public static List<MicrosoftTeamsFolder> FromPaths(MicrosoftTeamsAppWrapper app, IEnumerable<SharePointPath> sharePointPaths)
        {
            return (sharePointPaths ?? Enumerable.Empty<SharePointPath>())
                .Where(p => p.Cid == app.SharePointPath.Cid && p.TenantName == app.SharePointPath.TenantName)
                .Where(p => MicrosoftTeamsProviderLoader.IsAppDataWrapper(Path.Combine(p.Value, "_TeamsChannelAppData")))
                .Select(p => FromFolderName(Path.GetFileName(p.Value), p.Value))
                .ToList();
        }

        public static List<MicrosoftTeamsFolder> FromGraphItems(IEnumerable<AbstractGraphItem> items)
        {
            return items.Where(i => i.Channel != null).Select(i => new MicrosoftTeamsFolder(i.Team, i.Channel, null)).ToList();
        }

        private static MicrosoftTeamsFolder FromFolderName(string name, string physicalPath)
        {
            var index = name.LastIndexOf(LocationUtils.NameSeperator, StringComparison.Ordinal);
            return index <= 0
                ? new MicrosoftTeamsFolder(name, name, physicalPath)
                : new MicrosoftTeamsFolder(name.Substring(0, index), name.Substring(index + LocationUtils.NameSeperator.Length), physicalPath);
        }
    }
}
