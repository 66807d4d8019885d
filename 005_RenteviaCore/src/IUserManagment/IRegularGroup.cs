/*
 * A group that carries a Name, where IAdhocGroup carries a Hash.
 */
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Core.IUserManagment
{
    public interface IRegularGroup : IGroup
    {
        string Name { get; set; }
    }
}
