using System;
using System.Reactive.Disposables;
using System.Threading;
using Rentevia.Core.Authentication;
using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer;
using Rentevia.Core.KeyServer.Api;
using Rentevia.Core.States.Core;
using Rentevia.Core.UserManagement;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;

namespace Rentevia.Core
{
    /// <summary>
    /// The session half of the core: credentials from an authentication result, the session load
    /// (key server, user, unlock) and the creation of accounts.
    /// </summary>
    public partial class RenteviaCore
    {
        public IRenteviaSettings RenteviaSettings => _settings;

        public IKeyServerService KeyServerService => _keyServerService;

        /// <summary>
        /// Turns an authentication result into credentials. Like CheckLocalCredentials it never
        /// fails: a failure becomes credentials that carry the exception.
        /// </summary>
        IDisposable Provide(AuthenticationResult authenticationResult, IObserver<UserCredentials> observer)
        {
            UserCredentials credentials;
            try
            {
                switch (authenticationResult)
                {
                    case RenteviaCreateLocalAuthenticationResult createLocal:
                        credentials = CreateLocalAccount(createLocal.LocalKeyFilePassphrase, createLocal.LocalKeyFilePath);
                        break;
                    case RenteviaLocalAuthenticationResult local:
                        credentials = new UserCredentials(local.LocalKeyFilePassphrase, local.LocalKeyFilePath);
                        break;
                    case RenteviaAuthenticationResult online:
                        var passphraseKey = EncryptionService.GetAesKey(Convert.FromBase64String(online.PassphraseKey));
                        credentials = new UserCredentials(passphraseKey, online.AccessToken, online.RefreshToken, null, online.TryOffline);
                        break;
                    case RenteviaRetryOfflineAuthenticationResult _:
                        credentials = CheckLocalCredentials(true);
                        break;
                    default:
                        credentials = CheckLocalCredentials(false);
                        break;
                }
            }
            catch (Exception exception)
            {
                var localKeyFilePath = (authenticationResult as RenteviaCreateLocalAuthenticationResult)?.LocalKeyFilePath ?? (authenticationResult as RenteviaLocalAuthenticationResult)?.LocalKeyFilePath;
                credentials = new UserCredentials(localKeyFilePath, exception);
            }

            observer.OnNext(credentials);
            observer.OnCompleted();
            return Disposable.Empty;
        }

        /// <summary>
        /// Loads the session for the credentials and ends in Session, or in RequireCredentials with
        /// the reason.
        /// </summary>
        IDisposable CreateUserAndLoadSession(UserCredentials credentials, IObserver<RenteviaCoreState> observer)
        {
            var exception = credentials.Exception ?? LoadSession(credentials);
            if (exception == null)
            {
                observer.OnNext(new RenteviaCoreState(RenteviaCoreState.CoreState.Session));
            }
            else
            {
                observer.OnNext(new RequireCredentialsState(credentials.LocalKeyFilePath, HandleUserCreationOrSessionLoadingError(exception)));
            }

            observer.OnCompleted();
            return Disposable.Empty;
        }

        /// <summary>
        /// Gets the key server for the credentials, loads the user into the program's user
        /// management service and unlocks it, then keeps what a later start needs to load the
        /// session again. Returns the exception that stopped it, or null.
        /// </summary>
        Exception LoadSession(UserCredentials credentials)
        {
            var cancellationToken = CancellationToken.None;
            var previousUserId = _settings.UserSettings.UserId;
            try
            {
                var keyServer = _keyServerService.GetKeyServer(credentials, _settings.KeyServerSettings, credentials.TryOffline);
                var userManagementService = BCApp.ServicesHolder.UserManagementService;
                userManagementService.Initialize(keyServer, cancellationToken);
                UserManagementService = userManagementService;

                var passphraseKey = credentials.PassphraseKey ?? CurrentUser.GetPassphraseKey(credentials.LocalKeyFilePassphrase);
                if (!CurrentUser.IsValidPassphraseKey(passphraseKey, cancellationToken))
                {
                    throw new WrongPassphraseException();
                }

                var context = new UserChangedContext(false, false, false, previousUserId != null && previousUserId != CurrentUser.Id);
                _renteviaCoreDelegate.OnUserWillChange(context);
                UnlockCurrentUser(passphraseKey, cancellationToken);
                UserManagementService.Migrate(passphraseKey, cancellationToken);

                _settings.UserSettings.UserId = CurrentUser.Id;
                _settings.UserSettings.UserEmail = CurrentUser.Email;
                _settings.UserSettings.PassphraseKeyString = Convert.ToBase64String(passphraseKey.Bytes);
                if (credentials.LocalKeyFilePassphrase != null)
                {
                    var protectionSalt = EncryptionService.CreateProtectionSalt();
                    var protectionIterations = ProtectionService.DEFAULT_PASSPHRASE_KDF_ITERATIONS;
                    _settings.ProtectionSettings.SetPassphrase(EncryptionService.GetProtectionHash(credentials.LocalKeyFilePassphrase, protectionSalt, protectionIterations), Convert.ToBase64String(protectionSalt), protectionIterations);
                }
                UpdateSettings();

                LogCurrentUser(CurrentUser);
                _lifecycleService.Report(LifecycleService.Event.NewUserUnlocked);
                _renteviaCoreDelegate.OnUserDidChange(context);
                return null;
            }
            catch (Exception exception)
            {
                BCApp.ServicesHolder.UserManagementService.Reset();
                UserManagementService = null;
                return exception;
            }
        }

        /// <summary>
        /// Creates an account in a new key file (no key server, see CreateLocalAccount), or without
        /// one on the key server: the user, with keys made as for a key file, signs up and then in
        /// with the password (RemoteKeyServer.CreateUser).
        /// </summary>
        public NewAccountDetails CreateAccount(string firstname, string lastname, string email, string password, string country, bool newsletter, string localKeyFilePath, CancellationToken cancellationToken, string customPrivateKey)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (string.IsNullOrEmpty(localKeyFilePath))
            {
                Log.Core.Info($"{nameof(RenteviaCore)}.{nameof(CreateAccount)} on the key server.");
                // The new user has no tokens yet.
                var remoteKeyServer = new RemoteKeyServer(new RenteviaAuthenticator(new UserCredentials((IAesKey)null, null, null), ApplicationServer.Current, false));
                var user = remoteKeyServer.CreateUser(CreateKeyServerUser(email, password, firstname, lastname, country, newsletter, Fenvivia.Common.Cryptography.Random.GetBytes(24), cancellationToken), cancellationToken);
                return new NewAccountDetails(user.Id, user.Email, user.Firstname, user.Lastname, null);
            }

            Log.Core.Info($"{nameof(RenteviaCore)}.{nameof(CreateAccount)} in a local key file.");
            CreateLocalAccount(password, localKeyFilePath);

            var keyServer = new LocalKeyServer(localKeyFilePath);
            keyServer.Load();
            var keyServerUser = keyServer.GetUser(false, cancellationToken);
            return new NewAccountDetails(keyServerUser.Id, keyServerUser.Email, keyServerUser.Firstname, keyServerUser.Lastname, localKeyFilePath);
        }
    }
}
