/*
 * Converts between virtual and physical paths, extending the path creator service.
 */
using Rentevia.Core;

namespace Rentevia.Desktop
{
    public interface IPathConverterService : IPathCreatorService
    {
        PhysicalPath ToPhysicalPath(VirtualPath path);
        VirtualPath ToVirtualPath(PhysicalPath path);
    }
}
