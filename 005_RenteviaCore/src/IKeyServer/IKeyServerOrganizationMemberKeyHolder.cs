/*
 * Key holder that also refers to the organization it belongs to.
 */
namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerOrganizationMemberKeyHolder : IKeyServerIdHolder, IKeyServerKeyHolder
    {
        IKeyServerOrganization Organization { get; set; }
    }
}
