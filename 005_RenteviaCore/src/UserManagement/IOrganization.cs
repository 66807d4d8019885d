/*
 * An organization key holder with a name, its users and a master-key flag, which can merge with
 * another organization and unlock from a passphrase.
 */
using Rentevia.Core.UserManagement.Domain;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core.UserManagement
{
    public interface IOrganization : IKeyHolder
    {
        string Name { get; }

        List<IUser> Users { get; }

        bool HasMasterKey { get; }

        void Merge(IOrganization anotherOrganization, CancellationToken ctoken);

        void Unlock(string passphrase, CancellationToken ctoken);
    }
}
