/*
 * Organization key holder with name, users, salt and KDF iteration count, unlocked with a password
 * and a cancellation token.
 */
using System;
using System.Collections.Generic;
using Rentevia.Core.IEncryption.IKeys;
using System.Security;
using System.Threading;

namespace Rentevia.Core.IUserManagment
{
    public interface IOrganization : IKeyHolder
    {
        String Name { get; set; }

        List<IUser> Users { get; set; }

        void Unlock(SecureString password, CancellationToken ctoken);

        byte[] Salt { get; set; }

        int KdfIterations { get; set; }
    }
}
