/*
 * Finds this provider's local sync folders with the inherited config parser. It reads the config
 * file under the user configuration folder first, and the one under the Live special folder only
 * when the first yields nothing.
 */
using System;
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class NextCloudProviderLoader : OwnCloudProviderLoader
    {
        private readonly AbstractProviderLoader.Identifier ids = AbstractProviderLoader.ProviderIds.NextCloud;

        public NextCloudProviderLoader()
        {
        }

        public override AbstractProviderLoader.Identifier Ids => this.ids;

        private string GetLiveConfigPath()
        {
            // For a Name of "Abc", this resolves to <Live folder>\Abc\abc.cfg, because the file
            // name is the lower-cased Name.
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.Live), this.Name, $"{this.Name.ToLower()}.cfg");
        }

        private string GetUserConfigPath()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.UserCfg), this.Name, $"{this.Name.ToLower()}.cfg");
        }

        public override List<string> GetPaths()
        {
            // GetPathFromConfig returns null both for a missing file and for a file that names no
            // existing folder, so either case falls through to the Live config.
            return OwnCloudProviderLoader.GetPathFromConfig(this.GetUserConfigPath()) ?? OwnCloudProviderLoader.GetPathFromConfig(this.GetLiveConfigPath());
        }
    }
}
