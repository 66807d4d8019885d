using Fenvivia.Common;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// The names the client gives the top folders of a mounted drive.
    /// </summary>
    public static class GoogleDriveHelper
    {
        public const string MyDriveName = "My Drive";

        public const string SharedDrivesName = "Shared drives";

        public static bool IsMyDriveName(string name) => name != null && name.CaseInsensitiveEquals(MyDriveName);

        public static bool IsSharedDriveName(string name) => name != null && name.CaseInsensitiveEquals(SharedDrivesName);
    }
}
