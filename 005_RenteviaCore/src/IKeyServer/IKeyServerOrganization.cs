/*
 * Key server organization with name, users, key fields, and the salt and KDF iteration count used
 * for key derivation.
 */
using System;
using System.Collections.Generic;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerOrganization : IKeyServerIdHolder, IKeyServerKeyHolder
    {
        String Name { get; set; }
        List<IKeyServerUser> Users { get; set; }
        String Salt { get; set; }
        int KdfIterations { get; set; }
    }
}
