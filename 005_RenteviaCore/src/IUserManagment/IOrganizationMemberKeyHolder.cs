/*
 * Key holder that also refers to its parent organization.
 */
namespace Rentevia.Core.IUserManagment
{
    public interface IOrganizationMemberKeyHolder : IKeyHolder
    {
        IOrganization ParentOrganization { get; set; }
    }
}
