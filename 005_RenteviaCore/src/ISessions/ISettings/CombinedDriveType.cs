/*
 * Three drive categories, fixed, removable and network, used by
 * IRootFolderSettings.CombinedDriveType.
 */
namespace Rentevia.Core.ISessions.ISettings
{
    public enum CombinedDriveType
    {
        Fixed, Removable, Network
    };
}
