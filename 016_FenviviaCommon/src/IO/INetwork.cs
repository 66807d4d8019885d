/*
 * Declares the list of mapped drive paths and a lookup for one path; the lookup is annotated to
 * accept null.
 */
namespace Fenvivia.Common.IO
{
    public interface INetwork
    {
        string[] MappedDrivePaths { get; }

        RegistryUtils.Network.MappedDriveInfo GetMappedDriveInfo([Rentevia.Core.Annotations.CanBeNull] string mappedDrivePath);
    }
}
