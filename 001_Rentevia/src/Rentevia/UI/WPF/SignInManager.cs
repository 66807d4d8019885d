using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.Authentication;
using Rentevia.Core.Domain;
using Rentevia.Core.KeyServer;
using Rentevia.Core.KeyServer.Api;
using Rentevia.Core.States.Core;
using Rentevia.UI.WPF.BCApp;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// Hands the core's requests for credentials (RequireCredentials) to the sign-in providers: the
    /// last one added answers, its credentials go to the authentication service the core waits on,
    /// and it hears how the sign-in ended (the error when the core asks again, or completion when
    /// the session is loaded). A one-time provider is dropped after its attempt.
    /// </summary>
    public class SignInManager
    {
        public static SignInManager Instance { get; } = new SignInManager();

        private readonly List<ISignInProvider> _providers = new List<ISignInProvider>();
        private RenteviaCore _core;
        private IDisposable _subscription;
        private RenteviaCoreState _state;
        private RequireCredentialsState _request;
        private ISignInProvider _signingIn;

        public void AddCredentialsProvider(ISignInProvider provider)
        {
            lock (_providers)
            {
                _providers.Add(provider);
                if (_core != ServicesHolder.Core)
                {
                    _subscription?.Dispose();
                    _core = ServicesHolder.Core;
                    // The current state is read at once, so that a refusal reaches the caller.
                    _state = _core.State.FirstAsync().Wait();
                    _request = _state as RequireCredentialsState;
                    _subscription = _core.State.ObserveOn(TaskPoolScheduler.Default).Subscribe(OnStateChanged);
                }

                AskForCredentials();
            }
        }

        private void OnStateChanged(RenteviaCoreState state)
        {
            lock (_providers)
            {
                if (ReferenceEquals(state, _state))
                    return;

                _state = state;
                var provider = _signingIn;
                if (state is RequireCredentialsState request)
                {
                    _request = request;
                    _signingIn = null;
                    if (provider != null)
                    {
                        // The attempt failed: the provider hears why; a one-time provider is done.
                        if (provider.OneTimeProvider)
                            _providers.Remove(provider);
                        provider.OnRequireSignIn(UserEmail, PassphraseStored, request.LocalKeyfilePath, request.Exception, (credentials, token) => SignIn(provider, credentials, token));
                    }

                    try
                    {
                        AskForCredentials();
                    }
                    catch (Exception e)
                    {
                        _providers.LastOrDefault()?.OnRequireSignIn(UserEmail, PassphraseStored, request.LocalKeyfilePath, e, null);
                    }
                }
                else if (state.AsEnum == RenteviaCoreState.CoreState.Session)
                {
                    _request = null;
                    _signingIn = null;
                    if (provider != null)
                    {
                        if (provider.OneTimeProvider)
                            _providers.Remove(provider);
                        provider.OnSignInComplete(false);
                    }
                }
            }
        }

        private void AskForCredentials()
        {
            var provider = _providers.LastOrDefault();
            if (_request == null || _signingIn != null || provider == null)
                return;

            provider.OnRequireSignIn(UserEmail, PassphraseStored, _request.LocalKeyfilePath, null, (credentials, token) => SignIn(provider, credentials, token));
        }

        /// <summary>
        /// The completion handler the providers get: a local account's credentials go to the core as
        /// the sign-in page sends them; a key-server account's e-mail and password are first turned
        /// into the tokens and the passphrase key the core takes. A refusal of the key server ends
        /// the provider's attempt with its exception.
        /// </summary>
        private void SignIn(ISignInProvider provider, UserCredentials credentials, CancellationToken cancellationToken)
        {
            lock (_providers)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    _providers.Remove(provider);
                    provider.OnSignInComplete(true);
                    return;
                }

                Log.UI.Info($"Sign-in of {credentials.Email ?? credentials.LocalKeyFilePath}");
                AuthenticationResult result = new RenteviaLocalAuthenticationResult(credentials.LocalKeyFilePassphrase, credentials.LocalKeyFilePath);
                if (credentials.LocalKeyFilePath == null)
                {
                    try
                    {
                        result = KeyServerAuthentication(credentials, cancellationToken);
                    }
                    catch (Exception)
                    {
                        _providers.Remove(provider);
                        throw;
                    }
                }

                _signingIn = provider;
                _request = null;
                ServicesHolder.AuthenticationService.Report(result);
            }
        }

        /// <summary>
        /// The password grant gives the tokens; the password, with the salt and iterations of the
        /// user they sign in, gives the passphrase key.
        /// </summary>
        private static RenteviaAuthenticationResult KeyServerAuthentication(UserCredentials credentials, CancellationToken cancellationToken)
        {
            string accessToken = null, refreshToken = null;
            var keyServer = new RemoteKeyServer(new RenteviaAuthenticator(credentials, ApplicationServer.Current, false)
            {
                OnTokensChanged = (access, refresh) => { accessToken = access; refreshToken = refresh; }
            });
            var encryptionService = ServicesHolder.Core.EncryptionService;
            keyServer.SignIn(credentials.Email, encryptionService.GetPasswordHash(credentials.LocalKeyFilePassphrase, credentials.Email), cancellationToken);

            var user = keyServer.GetUser(false, cancellationToken);
            var passphraseKey = encryptionService.GetAesKey(credentials.LocalKeyFilePassphrase, Convert.FromBase64String(user.Salt), user.KdfIterations.GetValueOrDefault());
            return new RenteviaAuthenticationResult(accessToken, refreshToken, Convert.ToBase64String(passphraseKey.Bytes), false);
        }

        private static string UserEmail => DefaultRenteviaSettings.Instance.UserSettings.UserEmail;

        private static bool PassphraseStored => !string.IsNullOrEmpty(DefaultRenteviaSettings.Instance.UserSettings.PassphraseKeyString);
    }
}
