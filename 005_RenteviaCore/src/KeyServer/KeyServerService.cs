using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer.Api;
using Fenvivia.Common.Logging;
using System.Threading;

namespace Rentevia.Core.KeyServer
{
    /// <summary>
    /// <see cref="IKeyServerService"/> represents a service to work with keyservers.
    /// </summary>
    public class KeyServerService : IKeyServerService
    {
        /// <summary>
        /// Initializes a new <see cref="KeyServerService"/> instance.
        /// </summary>
        public KeyServerService()
        {
        }

        /// <summary>
        /// <see cref="GetKeyServer"/> gets an keyserver related to given settings and userCredentials.
        /// </summary>
        /// <param name="userCredentials">userCredentials to establish keyserver with.</param>
        /// <param name="settings">settings to establish keyserver with.</param>
        /// <param name="tryOffline">tryOffline indicates if requests should be tried without internet connection.</param>
        /// <returns>An keyserver to work with.</returns>
        public IKeyServer GetKeyServer(UserCredentials userCredentials, IKeyServerSettings settings, bool tryOffline)
        {
            Log.Core.Info(@"Get keyserver for given credentials and settings ...");

            var applicationServer = ApplicationServer.Current;

            // A non-null key file path always wins, even if the credentials also carry tokens; the
            // account-based path below is taken only when it is null.
            if (userCredentials.LocalKeyFilePath != null)
            {
                // sync file based keyserver

                Log.Core.Info(@"Found lokal IkEyFilePath ""{0}"".", userCredentials.LocalKeyFilePath);

                var keyServer = new LocalKeyServer(userCredentials.LocalKeyFilePath);
                keyServer.Load();

                // Settings end up describing exactly one key source: the file path is kept and
                // every token and client state is cleared, so a later start cannot fall back to a
                // stale account login.
                settings.LocalKeyFilePath = userCredentials.LocalKeyFilePath;
                settings.AccessToken = null;
                settings.RefreshToken = null;
                settings.ClientState = null;

                return keyServer;
            }

            // sync account based keyserver

            Log.Core.Info(@"Found credentials based on accessToken and refreshToken.");

            // Token refreshes done by the authenticator are written straight back into settings,
            // so the persisted tokens follow the live ones without the caller polling.
            var authenticator = new RenteviaAuthenticator(userCredentials, applicationServer, tryOffline)
            {
                OnTokensChanged = (accessToken, refreshToken) =>
                {
                    settings.AccessToken = accessToken;
                    settings.RefreshToken = refreshToken;
                }
            };

            var renteviaOperator = authenticator.Operator;
            // The client state is stored only when the operator reports a change; it is not reset
            // here, unlike the file-based branch.
            renteviaOperator.OnClientStateChanged = clientState => settings.ClientState = clientState;

            // Mirror of the file-based branch: clearing the path makes the account the only key
            // source recorded in settings.
            settings.LocalKeyFilePath = null;
            settings.AccessToken = userCredentials.AccessToken;
            settings.RefreshToken = userCredentials.RefreshToken;

            return new RemoteKeyServer(authenticator);
        }

        /// <summary>
        /// <see cref="GetKeyServerForLocalAccountCreation"/> gets a simple local keyserver.
        /// </summary>
        /// <param name="localKeyFilePath">localKeyFilePath to load keyserver from.</param>
        /// <returns>A simple keyserver.</returns>
        public LocalKeyServer GetKeyServerForLocalAccountCreation(string localKeyFilePath)
        {
            var keyServer = new LocalKeyServer(localKeyFilePath);
            // Create rather than Load, so the key file is set up fresh for a new account instead
            // of being read.
            keyServer.Create();

            return keyServer;
        }

        /// <summary>
        /// <see cref="VerifyLocalKeyFile"/> reads a key file and tells whose it is.
        /// </summary>
        /// <param name="localKeyFilePath">localKeyFilePath of the key file.</param>
        /// <returns>The email of the account in the key file and its path.</returns>
        /// <exception cref="InvalidKeyFileException">The file is no key file.</exception>
        public KeyFileVerification VerifyLocalKeyFile(string localKeyFilePath)
        {
            var keyServer = new LocalKeyServer(localKeyFilePath);
            keyServer.Load();

            return new KeyFileVerification(keyServer.Email, localKeyFilePath);
        }

        #region Cleanup

        /// <see cref="IKeyServerService.InvalidateKeyServer" />
        public void InvalidateKeyServer(IKeyServer keyServer, CancellationToken cancellationToken)
        {
            // Only remote key servers hold a server-side link to undo; local ones are left
            // untouched.
            var remoteKeyServer = keyServer as RemoteKeyServer;
            if (remoteKeyServer != null)
            {
                remoteKeyServer.Unlink(cancellationToken);
            }
        }

        #endregion
    }
}
