/*
 * Creates user accounts and opens user sessions against a keyserver, using injected keyserver,
 * file system, encryption, user and settings services. Registration collects form validation
 * errors before asking the user service to create the account. Opening a session resolves a
 * keyserver and may unlink the device from a previously configured keyserver and authenticate. It
 * then loads the user through GetOnlineUserRetry, which applies the user's policies to the
 * settings objects, and builds and unlocks a Session. The password-change path rebuilds or changes
 * the user's keys, saves the user, and logs in again through the credential GetSession; the
 * synchronous paths block on tasks inside Task.Factory.StartNew, so their failures surface as
 * faulted tasks.
 */
using System;
using System.Globalization;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Common;
using Rentevia.Common.Encrypting;
using Rentevia.Common.Tracing;
using Rentevia.Common.Types;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.ISessions;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Core.IUserManagment;
using Rentevia.Resources;
using Rentevia.Resources.Exceptions;
using Error = Rentevia.Resources.Error;

namespace Rentevia.Session
{
    /// <summary>
    /// The service instances sit in settable properties and are handed to every Session built by
    /// CreateSession, so replacing a property after construction changes what later sessions
    /// receive.
    /// </summary>
    public class SessionService : ISessionService
    {
        #region Properties

        private IKeyServerService _keyServerService;
        public IKeyServerService KeyServerService
        {
            get { return _keyServerService; }
            set { _keyServerService = value; }
        }

        private IFileSystemService _fileSystemService;
        public IFileSystemService FileSystemService
        {
            get { return _fileSystemService; }
            set { _fileSystemService = value; }
        }

        private IEncryptionService _encryptionService;
        public IEncryptionService EncryptionService
        {
            get { return _encryptionService; }
            set { _encryptionService = value; }
        }

        private IUserService _userService;
        public IUserService UserService
        {
            get { return _userService; }
            set { _userService = value; }
        }

        private ISettingsService _settingsService;
        public ISettingsService SettingsService
        {
            get { return _settingsService; }
            set { _settingsService = value; }
        }

        #endregion Properties

        public SessionService(IKeyServerService keyServerService, IFileSystemService fileSystemService, IEncryptionService encryptionService, IUserService userService, ISettingsService settingsService)
        {
            this.KeyServerService = keyServerService;
            this.FileSystemService = fileSystemService;
            this.EncryptionService = encryptionService;
            this.UserService = userService;
            this.SettingsService = settingsService;
        }

        /// <summary>
        /// Errors for all fields are collected before returning, each keyed by position: 0 first
        /// name, 1 last name, 2 email, 3 password, 4 confirmation, 5 country. Index 4 can get two
        /// errors; for example, an empty confirmation with a non-empty password yields both the
        /// empty and the not-equal error. Country is required only for a non-local keyserver. When
        /// the input is valid, ReturnValue carries the string returned by UserService.CreateUser.
        /// </summary>
        public async Task<ValidationResult<string>> CreateUser(string firstname, string lastname, string email, SecureString password, SecureString passwordConfirmation, RegionInfo country, IKeyServerSettings keyServerSettings, bool newsletterSignUp, CancellationToken cancellationToken, bool generateKeys = true, string privateKeyPem = null, string encodedAesKey = null)
        {
            using (new TraceLogicalOperationScope("SessionService", "CreateUser"))
            {
                var validationResult = new ValidationResult<string>();

                if (string.IsNullOrEmpty(firstname))
                {
                    validationResult.AddValidationError(0, Error.ValidationError_FirstNameEmpty);
                }
                if (string.IsNullOrEmpty(lastname))
                {
                    validationResult.AddValidationError(1, Error.ValidationError_LastNameEmpty);
                }
                if (string.IsNullOrEmpty(email) || !email.IsValidEmail())
                {
                    validationResult.AddValidationError(2, Error.ValidationError_EmailInvalid);
                }
                if (password == null || password.Length == 0)
                {
                    validationResult.AddValidationError(3, Error.ValidationError_PasswordEmpty);
                }
                if (passwordConfirmation == null || passwordConfirmation.Length == 0)
                {
                    validationResult.AddValidationError(4, Error.ValidationError_ConfirmationPasswordEmpty);
                }
                // The passwords are compared only when both are non-null, so a null on either side
                // reports just the emptiness error.
                if (passwordConfirmation != null && password != null && !password.SecureStringEqual(passwordConfirmation))
                {
                    validationResult.AddValidationError(4, Error.ValidationError_PasswordNotEqualConfirmation);
                }
                if (country == null && !keyServerSettings.IsLocal)
                {
                    validationResult.AddValidationError(5, Error.ValidationError_NoCountrySelected);
                }

                if (!validationResult.Valid)
                {
                    return validationResult;
                }

                TraceConfig.Default.TraceVerbose("Create KeyServer");
                // Cancellation is checked only after the keyserver lookup completes, so a cancel
                // during the lookup still waits for it.
                var keyServer = await this.KeyServerService.GetKeyServer(keyServerSettings, true);
                TraceConfig.Default.TraceVerbose("KeyServer = {0}", keyServer);

                cancellationToken.ThrowIfCancellationRequested();

                TraceConfig.Default.TraceVerbose("Create user => {0}", keyServer);
                // A null country is passed on as a null region code, which is the case the check
                // above allows for local keyservers; the optional key arguments are forwarded
                // unchanged.
                validationResult.ReturnValue = await this.UserService.CreateUser(firstname, lastname, email, country == null ? null : country.TwoLetterISORegionName, password, keyServer, newsletterSignUp, cancellationToken, generateKeys, privateKeyPem, encodedAesKey);
                TraceConfig.Default.TraceVerbose("User Created", keyServer);

                // The flag is set only after user creation has returned, so a failure or
                // cancellation above leaves it untouched.
                Flags.WAS_SIGN_UP = true;

                return validationResult;
            }
        }

        /// <summary>
        /// The body runs on a StartNew task and blocks on each inner task, so exceptions, wrapped
        /// in AggregateException by .Result and .Wait, fault the returned task instead of becoming
        /// validation errors. Only a null or empty password is reported as a validation error,
        /// under index 1.
        /// </summary>
        public Task<ValidationResult<ISession>> GetSession(string email, SecureString password, bool storePassword, IApplicationSettings applicationSettings, IRootFolderSettings rootFolderSettings, IVolumeSettings volumeSettings, IKeyServerSettings selectedKeyserverSettings, IKeyServerSettings configuredKeyServerSettings, CancellationToken token)
        {
            return Task.Factory.StartNew(() =>
            {
                var validationResult = new ValidationResult<ISession>();

                if (password == null || password.Length == 0)
                {
                    validationResult.AddValidationError(1, Error.ValidationError_PasswordEmpty);
                    return validationResult;
                }

                using (new TraceLogicalOperationScope("SessionService", "GetSession"))
                {
                    var settings = applicationSettings;
                    // sameUser is true when the stored UserId differs from the fixed id string,
                    // sameEmail is true when the entered email differs from the stored one, and
                    // sameKeyserver is true when the selected and configured keyserver URIs
                    // differ; they only steer the branches below and are logged.
                    var sameUser = settings.UserId != "00000000-0000-0000-0000-000000000000";
                    var sameEmail = email != settings.UserEmail;
                    var sameKeyserver = selectedKeyserverSettings.Uri != configuredKeyServerSettings.Uri;
                    TraceConfig.Default.TraceVerbose("SessionService.GetSession -> same user = " + sameUser);
                    TraceConfig.Default.TraceVerbose("SessionService.GetSession -> same email= " + sameEmail);
                    TraceConfig.Default.TraceVerbose("SessionService.GetSession -> same keyserver = " + sameKeyserver);

                    AbstractKeyServer initialKeyServer = null;
                    // A failure to resolve the configured keyserver is swallowed, leaving
                    // initialKeyServer null while the method continues.
                    try
                    {
                        initialKeyServer = this.KeyServerService.GetKeyServer(configuredKeyServerSettings, false).Result;
                        TraceConfig.Default.TraceVerbose("KeyServer = {0}", initialKeyServer);
                    }
                    catch (Exception)
                    {
                        //Catch error when no keyserver configured
                    }

                    // The lambda authenticates with a password hash derived from the password and
                    // email. It captures the variable initialKeyServer rather than its current
                    // value, so after the reassignment at the end of the keyserver switch it
                    // authenticates against the newly selected keyserver.
                    var deviceUnlink = new Func<Task>(() => { return initialKeyServer.Auth(email, this.EncryptionService.GetPasswordHash(password, email), rememberService: storePassword, cancellationToken: token); });

                    var keyServer = initialKeyServer;

                    token.ThrowIfCancellationRequested();

                    IUser user = null;
                    // This branch runs when the selected and configured URIs differ. The device is
                    // unlinked from the old keyserver under the stored UserId, then the selected
                    // keyserver is loaded, marked loaded and saved before later calls use it.
                    if (sameKeyserver)
                    {
                        TraceConfig.Default.TraceVerbose("UnlinkDevice with old keyserver");

                        try
                        {
                            RetryUtils.RetryTask(() =>
                            {
                                return this.UserService.UnlinkDevice(applicationSettings.UserId, initialKeyServer,
                                    cancellationToken: token);
                            }, deviceUnlink, typeof (InvalidGrantException)).Wait();
                        }
                        catch (Exception ex)
                        {
                            // Unlink failures are only logged, so the keyserver switch goes on
                            // even when the old keyserver cannot be reached.
                            TraceConfig.Default.TraceWarning(ex);
                        }

                        keyServer = this.KeyServerService.GetKeyServer(selectedKeyserverSettings, false).Result;
                        token.ThrowIfCancellationRequested();

                        TraceConfig.Default.TraceVerbose("updated keyserver to reset lazy to get new authorization: {0}", keyServer);
                        selectedKeyserverSettings.SetLoaded(true);
                        TraceConfig.Default.TraceVerbose("save selected keyserver to reset lazy to get new authorization");
                        selectedKeyserverSettings.Save();
                        TraceConfig.Default.TraceVerbose("reset lazy to get new authorization");
                        // From here on, keyServer and initialKeyServer both refer to the selected
                        // keyserver, so deviceUnlink and GetOnlineUserRetry use it.
                        initialKeyServer = keyServer;
                    }

                    // try a silent login afterwards so that the keyserver will have the devices
                    if (!selectedKeyserverSettings.HasAuthData)
                    {
                        TraceConfig.Default.TraceVerbose("keyserver has no authdata but is set");
                        // This check runs after the switch above, so newly selected settings
                        // without auth data force a blocking authentication before the user
                        // lookup; an authentication failure ends the session attempt with an
                        // exception.
                        deviceUnlink().Wait();
                    }

                    // The code authenticates again when a UserId is stored and the entered email
                    // differs from the stored email.
                    if (sameUser)
                    {
                        if (sameEmail)
                        {
                            deviceUnlink().Wait();
                            token.ThrowIfCancellationRequested();
                        }
                    }

                    // This is true only when an email was stored before and differs from the
                    // entered one. It is passed as authenticateFirst, so GetOnlineUserRetry
                    // authenticates before fetching the user; a first login with no stored email
                    // skips that step.
                    var tryStorePassword = (applicationSettings.UserEmail != null && applicationSettings.UserEmail != email);
                    user = this.GetOnlineUserRetry(email, password, storePassword, applicationSettings, volumeSettings, token, initialKeyServer, deviceUnlink, tryStorePassword).Result;

                    // The session is assembled only after the user was fetched and the passphrase
                    // checked. RefreshAndRootFolders receives the user's MaxRootFolders limit
                    // before the root folder settings are attached.
                    var session = this.CreateSession();

                    session.User = user;
                    session.KeyServer = keyServer;
                    session.ApplicationSettings = applicationSettings;
                    rootFolderSettings.RefreshAndRootFolders(user.MaxRootFolders);

                    session.RootFolderSettings = rootFolderSettings;
                    session.VolumeSettings = volumeSettings;
                    // Unlocking with the entered password comes last. Cancellation is checked once
                    // more afterwards, so a cancel after a successful unlock still faults the task
                    // instead of returning the session.
                    session.Unlock(password, token).Wait();

                    token.ThrowIfCancellationRequested();

                    return new ValidationResult<ISession> { ReturnValue = session };
                }
            });

        }

        /// <summary>
        /// Reopens a session without credentials: authentication is a no-op, the user is fetched by
        /// the stored UserId, and unlocking uses the passphrase key saved in applicationSettings.
        /// storePassword is passed as true, so GetOnlineUserRetry throws
        /// RememberPassNotAllowedException if the user disallows remembered passwords. Because no
        /// password is given, the stored key is neither rewritten nor cleared.
        /// </summary>
        public Task<ISession> GetSession(IApplicationSettings applicationSettings, IRootFolderSettings rootFolderSettings, IVolumeSettings volumeSettings, IKeyServerSettings keyServerSettings, CancellationToken token)
        {
            return Task<ISession>.Factory.StartNew(() =>
            {
                using (new TraceLogicalOperationScope("SessionService", "GetSession"))
                {
                    var keyServer = this.KeyServerService.GetKeyServer(keyServerSettings, false).Result;

                    // The empty async lambda returns a completed task, so no authentication
                    // happens; the null email passed below selects lookup by id.
                    var noAuthentication = new Func<Task>(async () => { });
                    var user = this.GetOnlineUserRetry(null, null, true, applicationSettings, volumeSettings, token, keyServer, noAuthentication, false).Result;

                    var session = this.CreateSession();

                    session.User = user;
                    session.KeyServer = keyServer;
                    session.ApplicationSettings = applicationSettings;
                    rootFolderSettings.RefreshAndRootFolders(user.MaxRootFolders);
                    session.RootFolderSettings = rootFolderSettings;
                    session.VolumeSettings = volumeSettings;
                    session.Unlock(applicationSettings.GetPassphraseKey(this.EncryptionService)).Wait();

                    return session;
                }
            });
        }

        /// <summary>
        /// Two tokens are taken: token is captured by the authentication lambda, while
        /// cancellationToken goes to UpdateUser and to the follow-up login. Validation indexes are
        /// 0 new password, 1 confirmation and 2 old password, and a mismatch is also filed under 1.
        /// All three SecureStrings must be non-null because their Length is read directly, and
        /// userObject must be an IUser or the cast throws InvalidCastException.
        /// </summary>
        public Task<ValidationResult> ChangePasswordAndGetSession(string email, SecureString oldPassword, bool storePassword, IApplicationSettings applicationSettings, IRootFolderSettings rootFolderSettings, IVolumeSettings volumeSettings, IKeyServerSettings selectedKeyServer, IKeyServerSettings configuredKeyServer, CancellationToken token, SecureString newPassword, SecureString confirmation, bool passwordExpired, object userObject, CancellationToken cancellationToken)
        {
            return Task.Factory.StartNew(() =>
            {
                using (new TraceLogicalOperationScope("SessionService", "ChangePasswordAndGetSession"))
                {
                    var validationResult = new ValidationResult();

                    if (newPassword.Length == 0)
                    {
                        validationResult.AddValidationError(0, Error.ValidationError_NewPasswordEmpty);
                    }
                    if (confirmation.Length == 0)
                    {
                        validationResult.AddValidationError(1,
                            Error.ValidationError_ConfirmationPasswordEmpty);
                    }
                    if (oldPassword.Length == 0)
                    {
                        validationResult.AddValidationError(2, Error.ValidationError_PasswordEmpty);
                    }
                    if (!newPassword.SecureStringEqual(confirmation))
                    {
                        validationResult.AddValidationError(1,
                            Error.ValidationError_PasswordNotEqualConfirmation);
                    }
                    if (!validationResult.Valid)
                    {
                        return validationResult;
                    }

                    var initialKeyServer = this.KeyServerService.GetKeyServer(selectedKeyServer, false).Result;
                    var deviceUnlink = new Func<Task>(() => initialKeyServer.Auth(email, this.EncryptionService.GetPasswordHash(oldPassword, email), rememberService: storePassword, cancellationToken: token));

                    var user = (IUser) userObject;

                    // When passwordExpired is false, a new key triple is created from the new
                    // password with a fresh 24-byte random salt and the default KDF iteration
                    // count. It replaces the stored salt, iterations, public key and both
                    // encrypted keys. Otherwise the user's ChangePassphrase receives the old and
                    // new passwords and the key fields are left to it.
                    if (!passwordExpired)
                    {
                        var salt = CipherUtils.GetRandomBytes(24);
                        // int.Parse uses the current culture and throws FormatException or
                        // OverflowException if the configured value is not a valid int.
                        var kdfIterations = int.Parse(Internals.DefaultKdfIterations);

                        // Key creation runs on a separate task, but .Result waits for it at once,
                        // so this thread still blocks.
                        var keyTripple = Task<IKeyTripple>.Factory.StartNew(() =>
                        {
                            return this.EncryptionService.CreateKeys(newPassword, salt, kdfIterations);
                        }).Result;

                        user.Salt = salt;
                        user.KdfIterations = kdfIterations;
                        user.PublicKey = keyTripple.PublicKey;
                        user.EncryptedPrivateKey = keyTripple.EncryptedPrivateKey;
                        user.EncryptedAesKey = keyTripple.EncryptedAesKey;
                        Flags.WAS_KEY_EXPIRED = false;

                    }
                    else
                    {
                        user.ChangePassphrase(oldPassword, newPassword);
                    }

                    // For users with ForceMasterKey set, the organization key is also set from the
                    // new password before the user is saved.
                    if (user.ForceMasterKey)
                    {
                        user.SetOrganizationKey(newPassword);
                    }

                    // The user is saved with the new password on the selected keyserver before
                    // logging in, so the login below checks the passphrase against the updated
                    // user.
                    this.UserService.UpdateUser(user, newPassword, initialKeyServer, cancellationToken).Wait();

                    // login
                    var session = this.GetSession(email, newPassword, storePassword, applicationSettings, rootFolderSettings, volumeSettings, selectedKeyServer, configuredKeyServer, cancellationToken).Result;

                    // Only ReturnValue is copied, so validation errors from the inner login are
                    // not merged into this result; exceptions from it fault this task through
                    // .Result.
                    validationResult.ReturnValue = session.ReturnValue;

                    return validationResult;
                }

            });
        }

        /// <summary>
        /// Each call builds a new Session wired to this service's current dependencies; callers
        /// fill in the user, keyserver and settings before unlocking.
        /// </summary>
        private ISession CreateSession()
        {
            var session = new Session(this.UserService, this.FileSystemService, this.KeyServerService, this.EncryptionService);
            return session;
        }

        /// <summary>
        /// A non-null email selects lookup by email through RetryUtils.RetryTask with authenticate
        /// and InvalidGrantException, with an optional authentication first. A null email selects
        /// lookup by applicationSettings.UserId without retry. The user's email and id are written
        /// to applicationSettings before the passphrase check, so a wrong password still updates
        /// them.
        /// </summary>
        private async Task<IUser> GetOnlineUserRetry(string email, SecureString password, bool storePassword, IApplicationSettings applicationSettings, IVolumeSettings volumeSettings, CancellationToken cancellationToken, AbstractKeyServer keyServer, Func<Task> authenticate, bool authenticateFirst)
        {
            using (new TraceLogicalOperationScope("SessionService", "GetOnlineUserRetry"))
            {
                IUser user;
                if (email != null)
                {
                    if (authenticateFirst)
                    {
                        await authenticate();
                    }

                    user = await RetryUtils.RetryTask<IUser>(() => this.UserService.GetUserByEmail(email, keyServer, cancellationToken), authenticate, typeof(InvalidGrantException));
                    cancellationToken.ThrowIfCancellationRequested();
                    TraceConfig.Default.TraceVerbose("Retrieved user by Email!");
                }
                else
                {
                    user = await this.UserService.GetUser(applicationSettings.UserId, keyServer, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                    TraceConfig.Default.TraceVerbose("Retrieved user by Id!");
                }

                if (!user.PasswordRememberAllowed && storePassword)
                {
                    throw new RememberPassNotAllowedException();
                }
                // The two filename-encryption rules run in this order, so a user who both forbids
                // and requires it ends with the setting enabled: the first block turns it off and
                // the second turns it back on.
                if (!user.FilenameEncryptionAllowed && volumeSettings.FileNameEncryptionEnabled)
                {
                    volumeSettings.FileNameEncryptionEnabled = false;
                    TraceConfig.Default.TraceVerbose("FileNameEncryptionAllowed == false");
                }
                if (user.FilenameEncryptionRequired && !volumeSettings.FileNameEncryptionEnabled)
                {
                    volumeSettings.FileNameEncryptionEnabled = true;
                }

                applicationSettings.UserEmail = user.Email;
                applicationSettings.UserId = user.Id;

                // A null password, as on the stored-session path, skips both the passphrase check
                // and storing the key.
                if (password != null && !user.CheckPassphrase(password))
                {
                    throw new InvalidGrantException();
                }
                if (password != null && storePassword)
                {
                    applicationSettings.SetPassphraseKey(user.GetPassphraseKey(password));
                    cancellationToken.ThrowIfCancellationRequested();
                }
                // The key is cleared whenever storePassword is false, even when a password was
                // given; with storePassword true and no password, the stored key stays as it is.
                if (!storePassword)
                {
                    applicationSettings.UnsetPassphraseKey();
                }

                return user;
            }
        }
    }
}
