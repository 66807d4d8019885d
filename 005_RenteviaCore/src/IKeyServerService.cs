/*
 * Hands out key servers, either from credentials and settings or as a LocalKeyServer from a key
 * file, and invalidates one.
 */
using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer;
using Fenvivia.Common.Server;
using System.Threading;

namespace Rentevia.Core
{
    public interface IKeyServerService
    {
        /// <summary>
        /// tryOffline lets the caller ask for a key server without going online.
        /// </summary>
        KeyServer.IKeyServer GetKeyServer(UserCredentials userCredentials, IKeyServerSettings settings, bool tryOffline);
        LocalKeyServer GetKeyServerForLocalAccountCreation(string localKeyFilePath);
        void InvalidateKeyServer(KeyServer.IKeyServer keyServer, CancellationToken cancellationToken);
    }
}
