/*
 * Runs the account lifecycle as a Reactive Extensions state machine. A BehaviorSubject holds the
 * current RenteviaCoreState, and pipelines built in the constructor react to it: Idle leads either
 * to a credential request or to a session load, and authentication results become credentials and
 * then a session. While the state is Session, a 15-second timer refreshes the user, applies
 * policy-driven settings and, when credentials expire or are refused, resets settings and emits
 * Idle, which starts the cycle again. Public methods change the passphrase, toggle admin mode, add
 * licenses and reset everything, telling the delegate before and after the user changes. The
 * subject and every subscription made in the constructor live in one CompositeDisposable that
 * Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Rentevia.Core.Analytics;
using Rentevia.Core.Annotations;
using Rentevia.Core.Authentication;
using Rentevia.Core.Domain;
using Rentevia.Core.Encryption;
using Rentevia.Core.Rx;
using Rentevia.Core.States.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Reactive.Bindings.Extensions;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
    public partial class RenteviaCore : IDisposable
    {
        /// <summary>
        /// Fixed identity given to every account made by CreateLocalAccount, so a local account
        /// always has the same email and name.
        /// </summary>
        public const string LOCAL_ACCOUNT_FIRSTNAME = "Rentevia";
        public const string LOCAL_ACCOUNT_LASTNAME = "Local";
        public const string LOCAL_ACCOUNT_EMAIL = "local@localaccount.example";

        /// <summary>
        /// Receives the notifications this class raises: settings changed, user will or did change,
        /// and connection state.
        /// </summary>
        private readonly IRenteviaCoreDelegate _renteviaCoreDelegate;

        /// <summary>
        /// Set while AppRefreshUserAction runs and cleared in its finally block. The timer pipeline
        /// reads it on another thread to skip a tick while a refresh is still in progress, hence
        /// volatile.
        /// </summary>
        private volatile bool _isRefreshingUser;
        private readonly AuthenticationService _authenticationService;
        private readonly LifecycleService _lifecycleService;
        private readonly IKeyServerService _keyServerService;

        private readonly IRenteviaSettings _settings;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IUserManagementService _userManagementService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AnalyticsService _analyticsService;

        /// <summary>
        /// Replay(1) over the state subject. The pipelines built on State get values only after
        /// Connect has been called on it; after that, a late subscriber receives the latest state
        /// straight away.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IConnectableObservable<RenteviaCoreState> _state;

        /// <summary>
        /// Write side of the same subject that _state reads, so every OnNext here reaches all State
        /// pipelines synchronously, on the calling thread.
        /// </summary>
        private readonly IObserver <RenteviaCoreState> _stateObserver;

        /// <summary>
        /// Owns the state subject and all constructor subscriptions; disposing it stops the timer
        /// and every pipeline at once.
        /// </summary>
        private readonly CompositeDisposable _disposable = new CompositeDisposable();

        /// <summary>
        /// The order of the State subscriptions below matters only in that each one sees every
        /// emitted state. Idle is handled by two pipelines with complementary conditions, so
        /// exactly one of them acts on any given Idle.
        /// </summary>
        public RenteviaCore(AuthenticationService authenticationService, LifecycleService lifecycleService, IKeyServerService keyServerService, IRenteviaSettings settings, IRenteviaCoreDelegate renteviaCoreDelegate)
        {
            _authenticationService = authenticationService;
            _lifecycleService = lifecycleService;

            // The subject starts at Idle, so the Idle pipelines run as soon as State is connected
            // and decide from the stored settings what to do first.
            BehaviorSubject<RenteviaCoreState> stateSubject = new BehaviorSubject<RenteviaCoreState>(new RenteviaCoreState(RenteviaCoreState.CoreState.Idle));
            _stateObserver = stateSubject;
            _state = stateSubject.Replay(1);
            _disposable.Add(stateSubject);

            _settings = settings;
            _renteviaCoreDelegate = renteviaCoreDelegate;

            // Settings change events are moved to the task pool before the delegate is told, so a
            // handler never runs on the thread that changed the setting.
            Observable.FromEventPattern<SettingsChangedEventArgs>
            (
                x => _settings.Changed += x,
                x => _settings.Changed -= x
            )
            .ObserveOn(TaskPoolScheduler.Default)
            .Subscribe(_ => OnSettingsChanged())
            .AddTo(_disposable);

            _keyServerService = keyServerService;

            // Every 15 seconds the latest state is sampled. Only Session ticks that also pass
            // AppRefreshUserActionPredicate start a refresh. WithLatestFrom drops ticks until
            // State has emitted at least once.
            Observable.Interval(TimeSpan.FromSeconds(15))
                .WithLatestFrom(State, (_, state) => state.AsEnum)
                .Where(x => x == RenteviaCoreState.CoreState.Session)
                .Where(AppRefreshUserActionPredicate)
                .SubscribeOn(TaskPoolScheduler.Default)
                .ObserveOn(TaskPoolScheduler.Default)
                .Subscribe(_ => AppRefreshUserAction())
                .AddTo(_disposable);

            // Subscribing is what activates the logging operator, so each new state is written to
            // the log.
            State.Log($"{nameof(RenteviaCore)}({nameof(State)}) - new state:", null, $"{nameof(RenteviaCore)}({nameof(State)})", nameof(RenteviaCoreState), false)
                .Subscribe()
                .AddTo(_disposable);

            // Nothing usable is stored (AttemptToLoadSession returned true), so Idle becomes a
            // RequireCredentialsState and the app has to ask the user.
            State.Where(x => x.AsEnum == RenteviaCoreState.CoreState.Idle)
                .Where(_ => CheckLocalCredentialsActionPredicate())
                .Select(x => new RequireCredentialsState())
                .Subscribe(_stateObserver)
                .AddTo(_disposable);

            // Stored credentials look usable. Busy is emitted synchronously first, then the
            // credentials are read and the session is created on the task pool, and the resulting
            // states are fed back into the subject.
            State.Where(x => x.AsEnum == RenteviaCoreState.CoreState.Idle)
                .Where(_ => CheckLocalCredentialsActionPFunc())
                .Do(UserWillChange)
                .ObserveOn(TaskPoolScheduler.Default)
                .Select(CheckLocalCredentialsActionSelector)
                .SelectMany(CreateUserAndLoadSessionAction)
                .Subscribe(_stateObserver)
                .AddTo(_disposable);

            // An error carried by a credential request is passed to the authentication service so
            // it can be shown.
            State.OfType<RequireCredentialsState>()
                .Where(x => x.ErrorReason != null)
                .Select(x => x.ErrorReason)
                .Subscribe(authenticationService.Report)
                .AddTo(_disposable);

            // The request itself is passed to the authentication service the same way.
            State.OfType<RequireCredentialsState>()
                .Where(x => x.Request != null)
                .Select(x => x.Request)
                .Subscribe(authenticationService.Report)
                .AddTo(_disposable);

            // Only these six result types can answer a credential request; any other result type
            // from the service is ignored here.
            var authenticationResult = new IObservable<AuthenticationResult>[]
            {
                _authenticationService.Result.OfType<RenteviaRetryAuthenticationResult>(),
                _authenticationService.Result.OfType<RenteviaRetryOfflineAuthenticationResult>(),
                _authenticationService.Result.OfType<RenteviaLocalRetryAuthenticationResult>(),
                _authenticationService.Result.OfType<RenteviaAuthenticationResult>(),
                _authenticationService.Result.OfType<RenteviaCreateLocalAuthenticationResult>(),
                _authenticationService.Result.OfType<RenteviaLocalAuthenticationResult>()
            };

            // Publish shares one subscription to the service's result stream. Because the stream
            // is connected at once and kept hot, a result that arrives while no credential request
            // is pending is dropped.
            var authenticationResults = Observable
                .Merge(authenticationResult)
                .Publish();

            authenticationResults
                .Connect()
                .AddTo(_disposable);

            // For each RequireCredentialsState, only the next result is taken. Busy is emitted,
            // the result is turned into credentials, and the session is then created on the task
            // pool. A later request waits for a fresh result.
            State.OfType<RequireCredentialsState>()
                .SelectMany(_ => authenticationResults
                    .Take(1)
                    .Do(OnResultHandled)
                    .SelectMany(ProvideCredentials))
                .ObserveOn(TaskPoolScheduler.Default)
                .SelectMany(CreateUserAndLoadSessionAction)
                .Subscribe(_stateObserver)
                .AddTo(_disposable);
        }

        /// <summary>
        /// The setter is private. DoWithoutCallingUserDidChange sets it to null during resets,
        /// which also makes CurrentUser null.
        /// </summary>
        public IUserManagementService UserManagementService
        {
            get => _userManagementService;
            private set => _userManagementService = value;
        }

        /// <summary>
        /// Always the shared encryption singleton, not an injected instance.
        /// </summary>
        public IEncryptionService EncryptionService => Rentevia.Encryption.EncryptionService.Instance;
       
        public AnalyticsService AnalyticsService
        {
            get => _analyticsService;
            set => _analyticsService = value;
        }
     
        /// <summary>
        /// Null whenever there is no user management service, as after a reset.
        /// </summary>
        [CanBeNull]
        public IUser CurrentUser => UserManagementService?.CurrentUser;

        /// <summary>
        /// Callers subscribe here to follow the core's state. See _state for the Connect
        /// requirement.
        /// </summary>
        public IConnectableObservable<RenteviaCoreState> State => _state;

        /// <summary>
        /// Disposing ends the timer, all pipelines and the subject. States emitted after this point
        /// are not observed.
        /// </summary>
        public void Dispose()
        {
            Log.Core.Info($"Dispose {nameof(RenteviaCore)}.");
            _disposable.Dispose();
        }

        /// <summary>
        /// Builds credentials from settings without ever throwing. A stored local key file wins
        /// over online tokens, and online use needs both the access and the refresh token. If
        /// neither is available, or anything fails (for example, a passphrase key that is not valid
        /// base64), the exception is wrapped in error credentials together with the local key path.
        /// </summary>
        [NotNull]
        UserCredentials CheckLocalCredentials(bool autoLock)
        {
            UserCredentials credentials;
            try
            {
                // The stored passphrase key is the base64 string written by ChangeUserPassphrase.
                var passphraseKey = Convert.FromBase64String(_settings.UserSettings.PassphraseKeyString);
                var aesKey = EncryptionService.GetAesKey(passphraseKey);

                var isLocalAccountAvailable = _settings.KeyServerSettings.LocalKeyFilePath != null;

                if (isLocalAccountAvailable)
                {
                    credentials = new UserCredentials(aesKey, _settings.KeyServerSettings.LocalKeyFilePath);
                }
                else
                {
                    // A missing access or refresh token makes the online account unusable, and the
                    // throw below goes to the catch.
                    var isOnlineAccountAvailable = _settings.KeyServerSettings.AccessToken != null && _settings.KeyServerSettings.RefreshToken != null;

                    credentials = isOnlineAccountAvailable
                        ? new UserCredentials(aesKey, _settings.KeyServerSettings.AccessToken, _settings.KeyServerSettings.RefreshToken, _settings.KeyServerSettings.ClientState, autoLock) 
                        : throw new Exception("Can not check local credentials, because wither no local account nor online account data is available.");
                }
            }
            catch (Exception exception)
            {
                // Failures are returned as data rather than thrown, so the pipeline that called
                // this keeps running.
                credentials = new UserCredentials(_settings.KeyServerSettings.LocalKeyFilePath, exception, autoLock);
            }

            return credentials;
        }

        /// <summary>
        /// Observable.Create defers the work until SelectMany subscribes, so it runs on the thread
        /// that subscribes, which is a task pool thread after ObserveOn.
        /// </summary>
        IObservable<UserCredentials> ProvideCredentials(AuthenticationResult authenticationResult)
        {
            return Observable.Create<UserCredentials>(observer => Provide(authenticationResult, observer));
        }

        /// <summary>
        /// Creates the local account on a key server bound to the key file path, then returns
        /// credentials that use that path. The AES key is derived from the same passphrase, salt
        /// and 10000 iterations that CreateKeyServerUser uses, so it is the key that locked the new
        /// account's keys.
        /// </summary>
        UserCredentials CreateLocalAccount(string passphrase, string keyFilePath)
        {
            var cancellationToken = new CancellationToken();
            var keyServer = _keyServerService.GetKeyServerForLocalAccountCreation(keyFilePath);

            // A fresh 24-byte salt per account. It is also stored, base64-encoded, as the user's
            // client state.
            var salt = Fenvivia.Common.Cryptography.Random.GetBytes(24);
            var keyServerUser = CreateKeyServerUser(RenteviaCore.LOCAL_ACCOUNT_EMAIL, passphrase, RenteviaCore.LOCAL_ACCOUNT_FIRSTNAME, RenteviaCore.LOCAL_ACCOUNT_LASTNAME, null, false, salt, cancellationToken);

            keyServer.CreateUser(keyServerUser, cancellationToken);
            
            // The same salt and iteration count as in CreateKeyServerUser; changing only one of
            // them would produce a key that cannot unlock the stored private key.
            var passphraseAesKey = EncryptionService.GetAesKey(passphrase, salt, 10000);
            var userCredentials = new UserCredentials(passphraseAesKey, keyFilePath);

            return userCredentials;
        }

        /// <summary>
        /// A new user whose keys are locked with the key of the passphrase (the salt, 10000
        /// iterations) and whose password is the passphrase's hash; without a country, the
        /// language code stands for it.
        /// </summary>
        KeyServerUser CreateKeyServerUser(string email, string passphrase, string firstname, string lastname, string country, bool newsletter, byte[] salt, CancellationToken cancellationToken)
        {
            // The salt travels as base64 in the client state, so the same key can be derived again
            // later from the passphrase.
            var clientstate = Convert.ToBase64String(salt);
            var passwordHash = EncryptionService.GetPasswordHash(
                passphrase,
                email
                );

            var keyTuple = EncryptionService.CreateKeys(EncryptionService.GetAesKey(passphrase, salt, 10000), cancellationToken);

            var publicKey = keyTuple.PublicKey.AsString();
            var privateKey = keyTuple.EncryptedPrivateKey.Value;
            var aesKey = keyTuple.EncryptedAesKey.Value;
            // No wrapping key means no group private key, and null is passed on.
            var groupPrivateKey = keyTuple.EncryptedWrappingKey?.Value;
            var encryptedKeys = keyTuple.EncryptedKeys;

            // An empty two-letter language name becomes null. For example, a de-DE culture gives
            // "de", which with a null country also fills the country field.
            var languageCode = string.IsNullOrEmpty(EnvironmentUtils.GetCurrentCulture().TwoLetterISOLanguageName)
                ? null
                : EnvironmentUtils.GetCurrentCulture().TwoLetterISOLanguageName;
            var customData = _settings.ApplicationSettings.CustomData;
            var keyServerUser = new KeyServerUser(
                email,
                passwordHash,
                firstname,
                lastname,
                10000,
                clientstate,
                languageCode,
                country ?? languageCode,
                newsletter,
                privateKey,
                publicKey,
                aesKey,
                groupPrivateKey,
                encryptedKeys?.ConvertForKeyServer(),
                customData
                );
            Log.Core.Info("User created {0}", keyServerUser);

            return keyServerUser;
        }

        /// <summary>
        /// Deferred like ProvideCredentials. The created session work reports its states through
        /// the observer handed to CreateUserAndLoadSession.
        /// </summary>
        IObservable<RenteviaCoreState> CreateUserAndLoadSessionAction(UserCredentials credentials)
        {
            return Observable.Create<RenteviaCoreState>(observer => CreateUserAndLoadSession(credentials, observer));
        }

        /// <summary>
        /// Called only after a refresh has succeeded and before settings are re-applied, so the
        /// delegate hears of the change first.
        /// </summary>
        void RefreshUserActionPreWork()
        {
            _renteviaCoreDelegate.OnUserWillChange(new UserChangedContext(false, false, false, false));
        }

        void RefreshUserActionPostWork()
        {
            LogCurrentUser(CurrentUser);
            _renteviaCoreDelegate.OnUserDidChange(new UserChangedContext(false, false, false, false));
        }

        /// <summary>
        /// A cold observable: nothing happens until it is subscribed, and each subscription
        /// performs one full reset. IgnoreElements leaves only completion or error.
        /// </summary>
        public IObservable<Unit> Reset()
        {
            return Observable
                .Create<Unit>(DoReset)
                .IgnoreElements();
        }

        /// <summary>
        /// Checks the old passphrase first, then the length of the trimmed new one. For example,
        /// with a minimum of 8, "  abc1234  " trims to 7 characters and raises
        /// MinPassphraseLengthException. Cancellation ends the method without rethrowing; any other
        /// exception is logged and rethrown.
        /// </summary>
        public void ChangeUserPassphrase(string oldPassphrase, string newPassphrase, CancellationToken cancellationToken)
        {
            try
            {
                Log.Core.Info($"{nameof(RenteviaCore)}.{nameof(ChangeUserPassphrase)}.");
                var minPassphraseLength = UserManagementService.CurrentUser.PasswordLengthMin;
                // Only the new passphrase is trimmed; the old one is checked exactly as given.
                newPassphrase = newPassphrase.Trim();

                var isPassphraseValid = UserManagementService.CurrentUser.IsValidPassphrase(oldPassphrase, cancellationToken);

                if (isPassphraseValid == false)
                {
                    throw new WrongPassphraseException();
                }

                if (newPassphrase.Length < minPassphraseLength)
                {
                    throw new MinPassphraseLengthException(minPassphraseLength);
                }

                UserManagementService.ChangeUserPassphrase(newPassphrase, cancellationToken);

                // The new passphrase key replaces the stored one, which CheckLocalCredentials
                // decodes on the next start.
                var passphraseKey = UserManagementService.CurrentUser.GetPassphraseKey(newPassphrase);
                var passphraseKeyString = Convert.ToBase64String(passphraseKey.Bytes);
                _settings.UserSettings.PassphraseKeyString = passphraseKeyString;

                // The protection hash gets its own fresh salt and 5000 iterations, independent of
                // the account key derivation.
                var protectionSalt = EncryptionService.CreateProtectionSalt();
                var protectionIterations = 5000;
                var protectionPassphraseHash = EncryptionService.GetProtectionHash(newPassphrase, protectionSalt, protectionIterations);
                _settings.ProtectionSettings.SetPassphrase(protectionPassphraseHash, Convert.ToBase64String(protectionSalt), protectionIterations);

                Log.Core.Info("__{0}__", $"{nameof(RenteviaCore)}.{nameof(ChangeUserPassphrase)}");
            }
            catch (OperationCanceledException)
            {
                Log.Core.Info("__{0}__", $"{nameof(RenteviaCore)}.{nameof(ChangeUserPassphrase)}");
            }
            catch (Exception exception)
            {
                Log.Core.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Errors are logged and then passed on to the caller unchanged.
        /// </summary>
        public void EnableAdminMode(string passphrase, CancellationToken cancellationToken)
        {
            try
            {
                Log.Core.Info($"{nameof(RenteviaCore)}.{nameof(EnableAdminMode)}.");
                UserManagementService.EnableAdminMode(passphrase, cancellationToken);
            }
            catch (Exception exception)
            {
                Log.Core.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Unlike EnableAdminMode, this method has no exception handling of its own.
        /// </summary>
        public void DisableAdminMode()
        {
            Log.Core.Info($"{nameof(RenteviaCore)}.{nameof(EnableAdminMode)}.");
            UserManagementService.DisableAdminMode();
        }

        /// <summary>
        /// Allows a refresh only when there is a current user, no refresh is already running and
        /// the state is Session. The Session check repeats the filter in the timer pipeline.
        /// </summary>
        bool AppRefreshUserActionPredicate(RenteviaCoreState.CoreState state)
        {
            var isCoreStateSession = state == RenteviaCoreState.CoreState.Session;

            if (CurrentUser == null || _isRefreshingUser || !isCoreStateSession)
            {
                Log.Core.Info("__{0}__", $"{nameof(RenteviaCore)}.{nameof(AppRefreshUserActionPredicate)}");
                return false;
            }

            Log.Core.Info($"{nameof(RenteviaCore)}.{nameof(AppRefreshUserActionPredicate)}.");
            
            return true;
        }

        /// <summary>
        /// Refreshes the user on the calling thread and never lets an exception escape. On success
        /// it re-applies policies and either ends the session for an expired password or key, or
        /// notifies the delegate that the user changed. Online is reported whenever RefreshUser
        /// returns without throwing, even after the expired-credentials path.
        /// </summary>
        void AppRefreshUserAction()
        {
            _isRefreshingUser = true;

            Log.RefreshUser.Info("__RenteviaCore.RefreshUser__");

            Log.RefreshUser.Info("__Start RenteviaCore.RefreshUser__");
            try
            {
                // When the result is false nothing changed, so the delegate calls and settings
                // updates are skipped.
                var result = UserManagementService.RefreshUser(CancellationToken.None);

                if (result)
                {
                    RefreshUserActionPreWork();
                    UpdateSettings();

                    var user = CurrentUser;
                    // Expiry is handled after OnUserWillChange but without OnUserDidChange;
                    // HandleUserCredentialsExpired moves the state back to Idle instead.
                    if (user.PasswordExpired)
                    {
                        Log.RefreshUser.Info("Password for user expired");
                        HandleUserCredentialsExpired();
                    }
                    else if (user.KeyExpired)
                    {
                        Log.RefreshUser.Info("Prvate/Public key for user expired");
                        HandleUserCredentialsExpired();
                    }
                    else
                    {
                        RefreshUserActionPostWork();
                    }
                }

                _renteviaCoreDelegate.OnRenteviaConnectionStateChanged(ConnectionState.Online);
            }
            catch (InvalidRefreshTokenException exception)
            {
                // A refused refresh token is treated like expired credentials: the user settings
                // are reset and the state returns to Idle.
                Log.RefreshUser.Error(exception);
                HandleUserCredentialsExpired();
            }
            catch (RememberPassphraseNotAllowedException exception)
            {
                Log.RefreshUser.Error(exception);
                HandlePassphraseRefreshNotAllowed();
            }
            catch (Exception exception)
            {
                // Only an unavailable server changes the reported connection state; any other
                // failure is just logged.
                var isServerNotAvailable = exception is ServerNotAvailableException;

                if (isServerNotAvailable)
                {
                    _renteviaCoreDelegate.OnRenteviaConnectionStateChanged(ConnectionState.NoConnection);
                }

                Log.RefreshUser.Error("__Error RenteviaCore.RefreshUser__");
                Log.RefreshUser.Error(exception);
            }
            finally
            {
                // Cleared in finally, so a failed refresh does not block the next timer tick.
                _isRefreshingUser = false;
            }

            Log.RefreshUser.Info("__End RenteviaCore.RefreshUser__");
            Log.RefreshUser.Info("__RenteviaCore.RefreshUser__");
        }

        /// <summary>
        /// Detaches the current user's change callbacks before the service is reset, so the reset
        /// does not fire them. The service is then dropped and the settings action runs afterwards.
        /// </summary>
        void DoWithoutCallingUserDidChange(Action action)
        {
            UserManagementService.CurrentUser.UserWillChange = null;
            UserManagementService.CurrentUser.UserDidChange = null;

            UserManagementService.Reset();
            UserManagementService = null;

            action();
        }

        /// <summary>
        /// Emits Busy, clears the user from settings and the header caches, then emits Idle. That
        /// Idle re-runs the constructor's Idle pipelines, which decide from the reset settings
        /// whether to ask for credentials or load a session.
        /// </summary>
        void HandleUserCredentialsExpired()
        {
            Log.RefreshUser.Error("__{0}__", $"{nameof(RenteviaCore)}.{nameof(HandleUserCredentialsExpired)}");

            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Busy));

            DoWithoutCallingUserDidChange(_settings.ResetUser);
            EncryptionService.InvalidateHeaderCaches();

            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Idle));
        }

        /// <summary>
        /// Like HandleUserCredentialsExpired, but only the session is reset and the header caches
        /// are kept.
        /// </summary>
        void HandlePassphraseRefreshNotAllowed()
        {
            Log.RefreshUser.Error("__{0}__", $"{nameof(RenteviaCore)}.{nameof(HandlePassphraseRefreshNotAllowed)}");

            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Busy));

            DoWithoutCallingUserDidChange(_settings.ResetSession);

            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Idle));
        }

        /// <summary>
        /// Sorts a failure into three outcomes and always returns the same exception. An invalid
        /// grant or a wrong passphrase resets only the session. Transient failures (cancellation,
        /// server unavailable, maintenance, passphrase remembering not allowed) reset nothing.
        /// Anything else resets the user. Only that last case is logged as an error; the others are
        /// logged as warnings.
        /// </summary>
        Exception HandleUserCreationOrSessionLoadingError(Exception exception)
        {
            // Starts as true so the invalid-grant and wrong-passphrase branch, which returns
            // before reassignment, is logged as a warning.
            var logExceptionAsWarning = true;
            try
            {
                var isInvalidGrantOrBadPassphrase = exception is InvalidGrantException || exception is WrongPassphraseException;
                if (isInvalidGrantOrBadPassphrase)
                {
                    _settings.ResetSession();
                    return exception;
                }
                
                logExceptionAsWarning = exception is OperationCanceledException
                    || exception is ServerNotAvailableException
                    || exception is MaintenanceException
                    || exception is RememberPassphraseNotAllowedException;

                if (logExceptionAsWarning)
                {
                    return exception;
                }

                // Any failure not classified above resets the whole user, so the next Idle asks
                // for credentials again.
                _settings.ResetUser();
                return exception;
            }
            finally
            {
                if (logExceptionAsWarning)
                {
                    Log.Core.Warn("__{0}__", $"{nameof(RenteviaCore)}.{nameof(HandleUserCreationOrSessionLoadingError)}");
                    Log.Core.Warn(exception);
                }
                else
                {
                    Log.Core.Error("__{0}__", $"{nameof(RenteviaCore)}.{nameof(HandleUserCreationOrSessionLoadingError)}");
                    Log.Core.Error(exception);
                }
            }
        }

        /// <summary>
        /// Brings the settings in line with the user's policies. The checks run in order, so if a
        /// user has both FilenameEncryptionRequired and FilenameEncryptionForbidden, encryption is
        /// first turned off and then back on, and Required wins.
        /// </summary>
        void UpdateSettings()
        {
            Log.Core.Info("__Start {0}__", $"{nameof(RenteviaCore)}.{nameof(UpdateSettings)}");

            var user = UserManagementService.CurrentUser;
            var userSettings = _settings.UserSettings;
            var volumeSettings = _settings.VolumeSettings;
            var protectionSettings = _settings.ProtectionSettings;

            // Filename encryption that is required rules out high performance mode.
            if (user.HasPolicy(PolicyKey.FilenameEncryptionRequired) && volumeSettings.IsHighPerformanceModeEnabled)
            {
                volumeSettings.IsHighPerformanceModeEnabled = false;
                Log.Core.Info("Disable High Performance Mode cause some policies need it");
            }

            if (user.HasPolicy(PolicyKey.FilenameEncryptionForbidden) && userSettings.FilenameEncryptionEnabled)
            {
                userSettings.FilenameEncryptionEnabled = false;
                Log.Core.Info("Disable Filename Encryption cause some policies forbid it");
            }

            if (user.HasPolicy(PolicyKey.FilenameEncryptionRequired) && !userSettings.FilenameEncryptionEnabled)
            {
                userSettings.FilenameEncryptionEnabled = true;
                Log.Core.Info("Enable Filename Encryption cause some policies need it");
            }

            // Protection is only ever switched on here; nothing in this method turns it off.
            if (user.HasPolicy(PolicyKey.PasswordRememberForbidden) && !protectionSettings.IsPassphraseProtectionEnabled)
            {
                protectionSettings.IsPassphraseProtectionEnabled = true;
                Log.Core.Warn("Enable Passphrase Protection cause some policies forbid to store the passphrase without protection");
            }
        }

        void UnlockCurrentUser(IAesKey aesKey, CancellationToken cancellationToken)
        {
            UserManagementService.CurrentUser.Unlock(aesKey, cancellationToken);
        }

        /// <summary>
        /// Returns true when no session can be attempted, that is, when there is no email, no
        /// passphrase key, or neither a local key file nor a complete pair of access and refresh
        /// tokens. Returns false when a session load is possible. The return value is read the
        /// other way round from the method name.
        /// </summary>
        bool AttemptToLoadSession()
        {
            Log.Core.Info("Attempt To Load Session");

            var userEmailIsEmpty = string.IsNullOrEmpty(_settings.UserSettings.UserEmail);
            if (userEmailIsEmpty)
            {
                Log.Core.Info("Attempt To Load Session No Anwser cause no email provided");
                return true;
            }

            var passphraseKeyIsEmpty = string.IsNullOrEmpty(_settings.UserSettings.PassphraseKeyString);
            if (passphraseKeyIsEmpty)
            {
                Log.Core.Info("Attempt To Load Session No Anwser cause no passphraseKey provided");
                return true;
            }

            // A local key file alone is enough; otherwise both tokens are needed, matching the
            // choice made in CheckLocalCredentials.
            var localAndOnlineAccountsAreNotUsable =
                _settings.KeyServerSettings.LocalKeyFilePath == null &&
                (_settings.KeyServerSettings.AccessToken == null || _settings.KeyServerSettings.RefreshToken == null);
            if (localAndOnlineAccountsAreNotUsable)
            {
                Log.Core.Info("Attempt To Load Session No Anwser cause no keyFilePath or accessToken or refreshToken provided");
                return true;
            }

            Log.Core.Info("Attempt To Load Session Anwserable");
            return false;
        }

        /// <summary>
        /// Adds the license, then refreshes at once on the caller's thread, bypassing the timer and
        /// its predicate. Refresh errors are handled inside AppRefreshUserAction, so only errors
        /// from adding the license reach the caller.
        /// </summary>
        public void AddRawLicense(string rawLicenseString, CancellationToken cancellationToken)
        {
            try
            {
                Log.Core.Info($"{nameof(AddRawLicense)}");
                UserManagementService.KeyServer.AddRawLicense(rawLicenseString, cancellationToken);
                // The refresh picks up the new license and re-applies policies right away.
                AppRefreshUserAction();
            }
            catch (Exception exception)
            {
                Log.Core.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Writes nothing when logging is disabled. Key holders are read from CurrentUser, and an
        /// empty list stands in when there is none.
        /// </summary>
        void LogCurrentUser(IUser user)
        {
            if (Log.Enabled == false)
            {
                return;
            }

            if (user == null)
            {
                Log.AppInfo.Info("No user");
                return;
            }

            Log.AppInfo.Info("Id {0}", user.Id);
            Log.AppInfo.Info("Email {0}", user.Email);
            Log.AppInfo.Info("Policies:\n{0}", string.Join("\n", user.Policies));
            Log.AppInfo.Info("KeyHolders:\n{0}", GetDescriptionOf(CurrentUser?.KeyHolders ?? new List<IKeyHolder>()));
        }

        string GetDescriptionOf(IEnumerable<IKeyHolder> keyHolders)
        {
            var descriptions = string.Join("\n", keyHolders.Select(keyHolder => keyHolder.Description));
            return descriptions;
        }

        /// <summary>
        /// Runs on the task pool because of the subscription in the constructor.
        /// </summary>
        void OnSettingsChanged()
        {
            _renteviaCoreDelegate.OnSettingsChanged();
        }

        /// <summary>
        /// OnNext runs every State pipeline synchronously, so a state pushed from inside a pipeline
        /// is handled before this call returns.
        /// </summary>
        void OnRenteviaCoreStateChanged(RenteviaCoreState renteviaCoreState)
        {
            _stateObserver.OnNext(renteviaCoreState);
        }

        /// <summary>
        /// Feeds the Idle pipeline that asks for credentials; true means nothing usable is stored.
        /// </summary>
        bool CheckLocalCredentialsActionPredicate()
        {
            return AttemptToLoadSession();
        }

        /// <summary>
        /// The negation of the predicate above, so only one of the two Idle pipelines acts on a
        /// given Idle.
        /// </summary>
        bool CheckLocalCredentialsActionPFunc()
        {
            return AttemptToLoadSession() == false;
        }

        /// <summary>
        /// Busy is emitted before the work moves to the task pool; Busy matches neither Idle
        /// filter, so it starts nothing new.
        /// </summary>
        void UserWillChange(RenteviaCoreState state)
        {
            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Busy));
        }

        /// <summary>
        /// Stored credentials read on start-up are built with autoLock set to false.
        /// </summary>
        UserCredentials CheckLocalCredentialsActionSelector(RenteviaCoreState state)
        {
            return CheckLocalCredentials(false);
        }

        /// <summary>
        /// Busy marks that a result has been taken and the session creation is starting.
        /// </summary>
        void OnResultHandled(AuthenticationResult result)
        {
            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Busy));
        }

        /// <summary>
        /// Runs synchronously when Reset is subscribed. Invalidating the key server is best-effort:
        /// its failure is logged and the reset goes on. Next, the delegate is told before and
        /// after, with the settings fully reset, the caches cleared and Idle emitted in between,
        /// and finally the observer completes.
        /// </summary>
        IDisposable DoReset(IObserver<Unit> observer)
        {
            try
            {
                Log.Core.Info("__Start Reset__");
                _keyServerService.InvalidateKeyServer(UserManagementService.KeyServer, CancellationToken.None);
            }
            catch (Exception exception)
            {
                Log.Core.Error("__{0}__", $"{nameof(RenteviaCore)}.{nameof(Reset)}");
                Log.Core.Error(exception);
            }

            // These context flags are true, where the refresh path passes all false.
            _renteviaCoreDelegate.OnUserWillChange(new UserChangedContext(true, true, false, false));

            // A full settings reset, wider than the ResetUser and ResetSession calls used
            // elsewhere.
            DoWithoutCallingUserDidChange(_settings.Reset);
            EncryptionService.InvalidateHeaderCaches();
            OnRenteviaCoreStateChanged(new RenteviaCoreState(RenteviaCoreState.CoreState.Idle));

            _renteviaCoreDelegate.OnUserDidChange(new UserChangedContext(true, true, false, false));

            // Completion is the only signal Reset emits.
            observer.OnCompleted();

            // Observable.Create disposes this after OnCompleted, so "End Reset" is logged once the
            // reset has finished.
            return Disposable.Create(() => Log.Core.Info("__End Reset__"));
        }
    }
}
