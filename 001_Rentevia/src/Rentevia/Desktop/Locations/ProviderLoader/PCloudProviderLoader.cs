/*
 * Detects a pCloud Drive installation for the desktop's list of locations. It picks an icon
 * constant based on where the pCloud executable is installed and reports whether the pCloud
 * process is running. While that process runs, it offers one drive root as its location. Only one
 * location is supported, and it is kept when it is no longer detected.
 */
using System.IO;
using System.Linq;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    public class PCloudProviderLoader : AbstractProviderLoader
    {
        public override Identifier Ids => ProviderIds.PCloud;

        public override bool SupportsMultipleLocations => false;

        public override bool SyncStatusEnabled => true;

        public override bool RemoveWhenNotExistingOrNoLongerDetected => false;

        public PCloudProviderLoader() { }

        protected override string GetVirtualDesktopIniContentString()
        {
            // Program Files is checked before Program Files (x86). The first folder that holds the
            // executable decides which constant is returned, and null comes back when neither
            // folder holds it.
            if (Fenvivia.Common.IO.File.Exists(Fenvivia.Common.IO.Path.Combine(Fenvivia.Common.IO.Directory.GetSpecialDirectory(Fenvivia.Common.IO.SpecialFolder.ProgramFiles), @"pCloud Drive", Constants.PCLOUD_EXE))) return Constants.PCLOUD_CLSID_ICON;
            if (Fenvivia.Common.IO.File.Exists(Fenvivia.Common.IO.Path.Combine(Fenvivia.Common.IO.Directory.GetSpecialDirectory(Fenvivia.Common.IO.SpecialFolder.ProgramFilesX86), @"pCloud Drive", Constants.PCLOUD_EXE))) return Constants.PCLOUD_CLSID_ICON_X64;
            return null;
        }

        public override bool IsSyncAppRunning()
        {
            return System.Diagnostics.Process.GetProcessesByName(Constants.PCLOUD_PROCESS).Length > 0;
        }

        public override System.Collections.Generic.List<string> GetPaths()
        {
            if (!this.IsSyncAppRunning())
                return null;

            var result = new System.Collections.Generic.List<string>();
            // SingleOrDefault gives null when no fixed drive matches and throws if more than one
            // matches; a null name is passed on unchanged to the Exists check.
            var path = System.IO.DriveInfo.GetDrives().Where(x => x.DriveType == System.IO.DriveType.Fixed).SingleOrDefault(x => x.RootDirectory.FullName.Contains(@":\Users"))?.Name;
            if (Fenvivia.Common.IO.Directory.Exists(path))
                result.Add(path);

            // An empty result is reported as null rather than an empty list, the same as when
            // pCloud is not running.
            if (!result.Any())
                return null;

            return result;
        }
    }
}
