namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// One account of the streaming client as its registry data names it: the account, the folder
    /// the client keeps for it and the path the account's drive is mounted at.
    /// </summary>
    public class GoogleDriveRoot
    {
        public GoogleDriveRoot(string accountId, string driveFilesPath, string mountPoint)
        {
            AccountId = accountId;
            DriveFilesPath = driveFilesPath;
            MountPoint = mountPoint;
        }

        public string AccountId { get; }

        public string DriveFilesPath { get; }

        public string MountPoint { get; }

        public override string ToString() => MountPoint;
    }
}
