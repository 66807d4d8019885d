namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Defines the supported drive types for mounted volumes
    /// </summary>
    public enum CombinedDriveType
    {
        /// <summary>
        /// Values are explicit so the numbers stay stable.
        /// </summary>
        Fixed = 0,
        Removable = 1,
        Network = 2
    }
}
