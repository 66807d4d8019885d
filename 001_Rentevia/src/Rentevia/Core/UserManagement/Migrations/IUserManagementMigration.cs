/*
 * One user migration step: whether it is optional, whether a user needs it, and running it with
 * the key server and passphrase key.
 */
using Rentevia.Core.KeyServer;
using Fenvivia.Common.Cryptography;
using System.Threading;

namespace Rentevia.Core.UserManagement.Migrations
{
    public interface IUserManagementMigration
    {
        bool IsOptional();
        bool IsMigrationRequired(IUser user);
        void Execute(IUser user, KeyServer.IKeyServer keyServer, IAesKey passphraseKey, CancellationToken cancellationToken);
    }
}
