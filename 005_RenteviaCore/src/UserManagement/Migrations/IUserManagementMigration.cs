using Rentevia.Core.KeyServer;
using Fenvivia.Common.Cryptography;
using System.Threading;

namespace Rentevia.Core.UserManagement.Migrations
{
    /// <summary>
    /// Enables migration of HexKey-based passphrase keys to efficient ASCII printable passphrase keys by changing the whole identity.
    /// This interface corresponds to the android rentevia enterprise app.
    /// </summary>
    public interface IUserManagementMigration
    {
        /// <summary>
        /// An optional migration may be skipped; a required one must run before the user can work.
        /// </summary>
        bool IsOptional();
        bool IsMigrationRequired(IUser user);
        /// <summary>
        /// May rewrite the whole identity on the key server, so a cancellation midway can leave
        /// parts changed.
        /// </summary>
        void Execute(IUser user, IKeyServer keyServer, IAesKey passphraseKey, CancellationToken cancellationToken);
    }
}
