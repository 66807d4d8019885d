/*
 * A group that carries a Hash, where IRegularGroup carries a Name.
 */
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Core.IUserManagment
{
    public interface IAdhocGroup : IGroup
    {
        string Hash { get; set; }
    }
}
