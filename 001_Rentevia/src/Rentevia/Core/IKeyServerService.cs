using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer;
using System.Threading;

namespace Rentevia.Core
{
    /// <summary>
    /// Gets a key server client and invalidates it.
    /// </summary>
    public interface IKeyServerService
    {
        /// <summary>
        /// When tryOffline is set, cached data may be used if the server cannot be reached.
        /// </summary>
        IKeyServer GetKeyServer(UserCredentials userCredentials, IKeyServerSettings settings, bool tryOffline);
        /// <summary>
        /// Account creation without a network connection, backed by the given key file.
        /// </summary>
        LocalKeyServer GetKeyServerForLocalAccountCreation(string localKeyFilePath);
        /// <summary>
        /// Reads a key file and tells whose it is.
        /// </summary>
        KeyFileVerification VerifyLocalKeyFile(string localKeyFilePath);
        void InvalidateKeyServer(IKeyServer keyServer, CancellationToken cancellationToken);
    }
}
