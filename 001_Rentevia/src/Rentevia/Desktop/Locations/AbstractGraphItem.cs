using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// A folder of the tree a Teams tenant is shown as: a team's folder, or a channel's folder
    /// inside it, under the tenant's virtual folder.
    /// </summary>
    public abstract class AbstractGraphItem : IEquatable<AbstractGraphItem>
    {
        protected AbstractGraphItem(string virtualPath, string team, string channel)
        {
            VirtualPath = virtualPath;
            Team = team;
            Channel = channel;
        }

        public string VirtualPath { get; }

        public string Team { get; }

        /// <summary>Null for a team's folder.</summary>
        public string Channel { get; }

        /// <summary>The folders now under the tenant's virtual folder.</summary>
        public static List<AbstractGraphItem> FromDrive(MicrosoftTeamsAppWrapper app)
        {
            var items = new List<AbstractGraphItem>();
            if (!Directory.Exists(app.VirtualMainPath))
            {
                return items;
            }

            foreach (var team in System.IO.Directory.GetDirectories(app.VirtualMainPath))
            {
                var teamName = Path.GetFileName(team);
                items.Add(new TeamItem(team, teamName));
                items.AddRange(System.IO.Directory.GetDirectories(team).Select(channel => (AbstractGraphItem)new ChannelItem(channel, teamName, Path.GetFileName(channel))));
            }

            return items;
        }

        /// <summary>The folders the given channels need.</summary>
        public static List<AbstractGraphItem> FromGraphItem(MicrosoftTeamsAppWrapper app, IEnumerable<MicrosoftTeamsFolder> folders)
        {
            var items = new List<AbstractGraphItem>();
            foreach (var folder in folders)
            {
                var team = Path.Combine(app.VirtualMainPath, Path.ReplaceInvalidFilenameChars(folder.Team, '-'));
                if (!items.Any(i => i.Channel == null && Path.IsEqual(i.VirtualPath, team)))
                {
                    items.Add(new TeamItem(team, folder.Team));
                }

                items.Add(new ChannelItem(Path.Combine(team, Path.ReplaceInvalidFilenameChars(folder.Channel, '-')), folder.Team, folder.Channel));
            }

            return items;
        }

        public bool Equals(AbstractGraphItem other) => other != null && (Channel == null) == (other.Channel == null) && Path.IsEqual(VirtualPath, other.VirtualPath);

        public override bool Equals(object obj) => Equals(obj as AbstractGraphItem);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(VirtualPath);

        public override string ToString() => VirtualPath;

        private sealed class TeamItem : AbstractGraphItem
        {
            public TeamItem(string virtualPath, string team) : base(virtualPath, team, null) { }
        }

        private sealed class ChannelItem : AbstractGraphItem
        {
            public ChannelItem(string virtualPath, string team, string channel) : base(virtualPath, team, channel) { }
        }
    }
}
