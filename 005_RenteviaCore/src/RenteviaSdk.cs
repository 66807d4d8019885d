/*
 * Exposes a RenteviaCore to app code as a synchronous API for account creation and for passphrase,
 * license and filename-encryption settings, while implementing the core's callback interface by
 * passing every callback to an IRenteviaSdkDelegate. The core is built in the constructor with
 * this object as its delegate. StartAsync and UnlinkAsync run core work on a task started with
 * Task.Factory.StartNew and return at once; the other methods run on the caller's thread. Most
 * user-level methods check HasUser and throw NoUserException when there is no current user, and
 * any argument checks run before that check.
 */
namespace Rentevia.Core
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Rentevia.Core.KeyServer;
    using Fenvivia.Common.Http;

    public class RenteviaSdk : IRenteviaCoreDelegate
    {
        #region Constants

        public static readonly string DATABASE_KEY = global::c.co("SId3ee9aCn6fIdFUFQTgzojfM37W10k+tVg+EfVtVps=");

        /// <summary>
        /// Fixed first name, last name and email passed to CreateAccount for every local account,
        /// so local accounts never carry user-entered names.
        /// </summary>
        public static readonly string LOCAL_ACCOUNT_FIRSTNAME = global::c.co("");

        public static readonly string LOCAL_ACCOUNT_LASTNAME = global::c.co("");

        public static readonly string LOCAL_ACCOUNT_EMAIL = global::c.co("wBBLttaHCaLUHFquyrMEv4IcR7o=");

        #endregion

        #region Fields

        readonly IRenteviaSdkDelegate _delegate;

        /// <summary>
        /// Publicly settable; a new instance is used by every later call, and the constructor is
        /// the only place here that passes this object to a core as its delegate.
        /// </summary>
        RenteviaCore _renteviaCore;

        /// <summary>
        /// Created anew by each StartAsync and handed to Start; an earlier source is replaced
        /// without being cancelled.
        /// </summary>
        CancellationTokenSource _cts;

        #endregion



        #region Constructors

        public RenteviaSdk(IRenteviaSettings renteviaRenteviaSettings, IRenteviaSdkDelegate renteviaSdkDelegate)
            : this(DeviceInfo.Default, renteviaRenteviaSettings, renteviaSdkDelegate)
        {
        }

        public RenteviaSdk(DeviceInfo deviceInfo, IRenteviaSettings renteviaRenteviaSettings, IRenteviaSdkDelegate renteviaSdkDelegate)
        {
            this._delegate = renteviaSdkDelegate;
            // Passing this object as the core's delegate routes core callbacks to _delegate
            // through the forwarding methods below.
            this.RenteviaCore = new RenteviaCore(renteviaRenteviaSettings, deviceInfo, this);
        }

        #endregion



        #region Properties

        public RenteviaCore RenteviaCore
        {
            get
            {
                return this._renteviaCore;
            }
            set
            {
                this._renteviaCore = value;
            }
        }

        #endregion



        #region Methods

        public void StartAsync()
        {
            // Returns immediately; Run executes on a task from Task.Factory.StartNew, and the task
            // is not returned, so exceptions from Start do not reach the caller here.
            this._cts = new CancellationTokenSource();
            Task.Factory.StartNew(Run);
        }

        public bool HasUser()
        {
            // The null-conditional makes this false, instead of throwing, when either the user
            // management service or its current user is missing.
            bool flag = this.RenteviaCore.UserManagementService?.CurrentUser != null;
            return flag;
        }

        public string GetLocalAccountEmail(string localKeyFilePath)
        {
            // Only null is rejected here; an empty path reaches LocalKeyServer.
            bool localKeyFileFlag = localKeyFilePath == null;
            if (localKeyFileFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtBS7uWCkOTNCq4Vrq9H6M0+S0XFCeUmy/ifHVijXD86YnwmjWE256zIF5/K3BAvdpyG+B34VQ7Nw3q38Q=="));
            }

            // Loads the key file and reports its first user's email, without touching the core or
            // its current user.
            var localKeyServer = new LocalKeyServer(localKeyFilePath);
            localKeyServer.Load();
            string email = localKeyServer.FirstUserEmail;
            return email;
        }

        public void CreateLocalAccount(string localKeyFilePath, string password, CancellationToken cancellationToken)
        {
            // Null or empty paths are rejected, which is stricter than GetLocalAccountEmail.
            bool localKeyFlag = String.IsNullOrEmpty(localKeyFilePath);
            if (localKeyFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtCTbrQBReZ1SbykMYLKrTNLtg2w4TWSG5PeUOwTwgubPnJu8AyLnwtQ0boHGVob5WBUj6ajBqlDQ3SZSA=="));
            }

            // A whitespace-only password is rejected, and an accepted one is trimmed before use,
            // e.g. "  secret " becomes "secret".
            bool passwordFlag = password == null || password.Trim().Length == 0;
            if (passwordFlag)
            {
                throw new ArgumentException(global::c.co("4hAIp9u0GLrDDUz3ybcOrsUZQbLe"));
            }

            // No region, no newsletter signup, and a key file path in place of null set this call
            // apart from CreateRenteviaAccount.
            this.RenteviaCore.CreateAccount(LOCAL_ACCOUNT_FIRSTNAME, LOCAL_ACCOUNT_LASTNAME, LOCAL_ACCOUNT_EMAIL, password.Trim(), null, false, localKeyFilePath, cancellationToken, null);
        }

        public void CreateRenteviaAccount(string firstname, string lastname, string email, string password, string twoLetterISORegionName, bool newsLetterSignUp, CancellationToken cancellationToken)
        {
            // Each of the four text fields must contain a non-whitespace character and is trimmed
            // before being sent, while the region name is passed through unchecked.
            bool firstnameFlag = firstname == null || firstname.Trim().Length == 0;
            if (firstnameFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtCSI4uH3XryIBh0w8eTZEGAv536ot9kLsqk8Awr1tZ/S0FfZ4aED2RfF/CWlFKbQcVeg5wBbjwnhZM8KQ=="));
            }

            bool lastnameFlag = lastname == null || lastname.Trim().Length == 0;
            if (lastnameFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtCT6jOXIIPv/DuwrmVP/LH3GRS9l8loHl9IISIyzsXjXbHj1Q9FcUEKskKzcUru5ucHZiVsTbS1VJG/Bf9w=="));
            }

            bool emailFlag = email == null || email.Trim().Length == 0;
            if (emailFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtBQqnoU4Eh025+nhsCKsJ8vBqDZvCEX7dpomLLUfMw6wME0kei7mG5tL5Ggfo17JjhgseY0yoSqcSty5ygnwQQ9Fie1KOiF9mn5RysxtJUCsUEqQyUzXIH9bLs5x87Ofyn2PUcOYz0GJIgvLPruwwD6wzaVB+EKKy2UMzzUnE5I"));
            }

            bool passwordFlag = password == null || password.Trim().Length == 0;
            if (passwordFlag)
            {
                throw new ArgumentException(global::c.co("4hAIp9u0GLrDDUz3ybcOrsUZQbLe"));
            }

            // A server account needs the key server client id, client secret and base URL
            // configured; if any one is missing this raises InvalidOperationException, checked
            // only after the arguments pass.
            bool renteviaFlag = this.RenteviaCore.RenteviaSettings.KeyServerSettings.ClientId == null || this.RenteviaCore.RenteviaSettings.KeyServerSettings.ClientSecret == null || this.RenteviaCore.RenteviaSettings.KeyServerSettings.BaseUrl == null;
            if (renteviaFlag)
            {
                throw new InvalidOperationException(global::c.co("4hBc98iiBqLYGgik37UdqN5fTLbOpkujwwsItNW1GajPC0SumqQEo8oWT6LIog8="));
            }

            this.RenteviaCore.CreateAccount(firstname.Trim(), lastname.Trim(), email.Trim(), password.Trim(), twoLetterISORegionName, newsLetterSignUp, null, cancellationToken, null);
        }

        public bool IsLocal()
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // An account counts as local exactly when the settings hold a local key file path.
            bool flag = this.RenteviaCore.RenteviaSettings.KeyServerSettings.LocalKeyFilePath != null;
            return flag;
        }

        public UserInfo GetUserInfo()
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // Wraps the core's current user in a new UserInfo on each call.
            var userInfo = new UserInfo(this.RenteviaCore.UserManagementService.CurrentUser);
            return userInfo;
        }

        public void UnlinkAsync()
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // The user check runs on the caller's thread, so NoUserException is thrown
            // synchronously; the unlink itself runs on a background task.
            Task.Factory.StartNew(Unlink);
        }

        public bool IsPassphraseStored()
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            bool flag = this.RenteviaCore.RenteviaSettings.UserSettings.IsPassphraseStored;
            return flag;
        }

        public void SetPassphraseStored(string passphrase, CancellationToken cancellationToken)
        {
            // Only null or empty is rejected, and unlike the new passphrase in ChangePassphrase
            // the value is not trimmed, so surrounding spaces are part of the passphrase that is
            // checked.
            bool passphraseFlag = String.IsNullOrEmpty(passphrase);
            if (passphraseFlag)
            {
                throw new ArgumentException(global::c.co("4hAIp9u0GL3EDUmk3+cYvckcQbHTog8="));
            }

            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // The passphrase must verify against the current user before anything is stored;
            // otherwise WrongPassphraseException is thrown and the settings are unchanged.
            bool passphraseCorrectFlag = !this.RenteviaCore.UserManagementService.CurrentUser.IsValidPassphrase(passphrase, cancellationToken);
            if (passphraseCorrectFlag)
            {
                throw new WrongPassphraseException();
            }

            // Stores the key derived from the passphrase as a Base64 string in the user settings,
            // not the passphrase text itself.
            var passphraseKey = this.RenteviaCore.UserManagementService.CurrentUser.GetPassphraseKey(passphrase);
            var passphraseKeyString = Convert.ToBase64String(passphraseKey.Bytes);
            this.RenteviaCore.RenteviaSettings.UserSettings.PassphraseKeyString = passphraseKeyString;
        }

        public void SetPassphraseNotStored()
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // Clears the stored passphrase key string without asking for the passphrase.
            this.RenteviaCore.RenteviaSettings.UserSettings.PassphraseKeyString = null;
        }

        public void ChangePassphrase(string oldPassphrase, string newPassphrase, CancellationToken cancellationToken)
        {
            // The old passphrase is only checked for null or empty and passed untrimmed, while the
            // new one must contain a non-whitespace character and is trimmed, e.g. " new1 "
            // becomes "new1".
            bool oldPassphraseFlag = string.IsNullOrEmpty(oldPassphrase);
            if (oldPassphraseFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtCSK6rE2q0mvJx/cr7Y6IS0ZU20w4EZpOhzMyUX+5mvRawVxBatovnxp1WspIHe/g="));
            }

            bool newPassphraseFlag = newPassphrase == null || newPassphrase.Trim().Length == 0;
            if (newPassphraseFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtCTYauDlUxVJmn9NtPqGdYohAUO2xSJYQiILhVgHYODme8CUwsCXKB5kWTYcUAEwJ+HqO11cl0v0rg7wg=="));
            }

            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            this.RenteviaCore.ChangeUserPassphrase(oldPassphrase, newPassphrase.Trim(), cancellationToken);
        }

        public void SetLicense(string licenseString, CancellationToken cancellationToken)
        {
            // Blank licenses are rejected, but the original untrimmed string is what goes to the
            // key server.
            bool licenseStringFlag = licenseString == null || licenseString.Trim().Length == 0;
            if (licenseStringFlag)
            {
                throw new ArgumentException(global::c.co("Fg/JeJtERbzOXYcs1TauKcEMKoB97g=="));
            }

            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // Sent to the key server of the user management service; nothing here catches its
            // exceptions, so they reach the caller.
            this.RenteviaCore.UserManagementService.KeyServer.AddRawLicense(licenseString, cancellationToken);
        }

        public bool IsFilenameEncryptionEnabled()
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            bool flag = this.RenteviaCore.RenteviaSettings.UserSettings.FilenameEncryptionEnabled;
            return flag;
        }

        public bool SetFilenameEncryptionEnabled(bool filenameEncryptionEnabled)
        {
            bool hasUserFlag = !this.HasUser();
            if (hasUserFlag)
            {
                throw new NoUserException(global::c.co("/ztj99KmGO3CEAiiyaIZ7dUaXA=="));
            }

            // Forbidden takes precedence over required, and the requested value is stored only
            // when neither restriction is set.
            bool forbiddenFlag = this.RenteviaCore.UserManagementService.CurrentUser.FilenameEncryptionForbidden;
            if (forbiddenFlag)
            {
                this.RenteviaCore.RenteviaSettings.UserSettings.FilenameEncryptionEnabled = false;
            }
            else
            {
                bool requiredFlag = this.RenteviaCore.UserManagementService.CurrentUser.FilenameEncryptionRequired;
                if (requiredFlag)
                {
                    this.RenteviaCore.RenteviaSettings.UserSettings.FilenameEncryptionEnabled = true;
                }
                else
                {
                    this.RenteviaCore.RenteviaSettings.UserSettings.FilenameEncryptionEnabled = filenameEncryptionEnabled;
                }
            }

            // if restricted will just return existing value, otherwise is supposed to be set to requested value
            bool flag = this.RenteviaCore.RenteviaSettings.UserSettings.FilenameEncryptionEnabled == filenameEncryptionEnabled;
            // Example: requesting true for a user with FilenameEncryptionForbidden stores false
            // and returns false; requesting false when neither restriction applies stores false
            // and returns true.
            return flag;
        }

        /// <summary>
        /// This and the callbacks below pass their arguments unchanged to the SDK delegate and add
        /// no logic.
        /// </summary>
        public void OnRequireUserCredentials(string email, bool passphraseStored, string localKeyFilePath, Exception exception, Action<Domain.UserCredentials, CancellationToken, bool> completionHandler)
        {
            this._delegate.OnRequireUserCredentials(email, passphraseStored, localKeyFilePath, exception, completionHandler);
        }

        public void OnUserWillChange(UserChangedContext userChangedContext)
        {
            this._delegate.OnUserWillChange(userChangedContext);
        }

        public void OnUserDidChange(UserChangedContext userChangedContext)
        {
            this._delegate.OnUserDidChange(userChangedContext);
        }

        public void OnSettingsChanged()
        {
            this._delegate.OnSettingsChanged();
        }

        public void OnComplete(bool canceled)
        {
            this._delegate.OnComplete(canceled);
        }

        public void OnRequireUserNewPassphrase(int minPassphraseLength, bool masterKeyWarning, Exception exception, Action<string, bool> completionHandler)
        {
            this._delegate.OnRequireUserNewPassphrase(minPassphraseLength, masterKeyWarning, exception, completionHandler);
        }

        public void OnRequireUserCurrentPassphrase(string description, string oldPassphrase, Exception exception, Action<string, bool> completionHandler)
        {
            this._delegate.OnRequireUserCurrentPassphrase(description, oldPassphrase, exception, completionHandler);
        }

        public void OnRenteviaSSLException(CertificateInfo certificateInfo, bool offlineRunAvailable, bool certificateUseNotPossible, Action<ISSLHandleContext> completionHandler)
        {
            this._delegate.OnRenteviaSSLException(certificateInfo, offlineRunAvailable, certificateUseNotPossible, completionHandler);
        }

        /// <summary>
        /// Body of the StartAsync task; it reads _cts when it runs, so it uses whichever source the
        /// latest StartAsync stored by then.
        /// </summary>
        void Run()
        {
            this.RenteviaCore.Start(this._cts);
        }

        void Unlink()
        {
            // Runs on the UnlinkAsync task with a default token, so it cannot be cancelled;
            // KeyServerException and OperationCanceledException are swallowed here, while any
            // other exception ends the task.
            try
            {
                this.RenteviaCore.Unlink(default(CancellationToken));
            }
            catch (KeyServerException) { }
            catch (OperationCanceledException) { }
        }

        #endregion
    }
}
