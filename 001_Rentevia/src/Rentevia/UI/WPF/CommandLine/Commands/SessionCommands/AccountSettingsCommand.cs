/*
 * Implements the account command. Its options toggle or read filename encryption, list user
 * details, open the upgrade or key-backup pages, sign out, or turn passphrase protection on or
 * off. The option handlers registered in the constructor only set fields on AccountOptions.
 * RunCommand then checks those fields in a fixed order and performs just the first requested
 * action, so combining options runs only one of them. Policy refusals and passphrase failures set
 * ExitCode and are logged rather than thrown.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Diagnostics;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class AccountSettingsCommand : ListableSettingsCommand<AccountOptions>, ILoggableCommand
    {
        /// <summary>
        /// Services are taken from shared holders when the command is constructed, not on each run.
        /// </summary>
        private readonly IUserManagementService _userManagementService = ServicesHolder.UserManagementService;

        private readonly IEncryptionService _encryptionService = ServicesHolder.EncryptionService;

        private readonly IRenteviaSettings _renteviaSettings = DefaultRenteviaSettings.Instance;

        public AccountSettingsCommand()
        {
            this.IsCommand("account", "account_settings", false);
            this.RequiresSubLevelArguments();
            this.HasOption("remember_passphrase", string.Empty, Legacy_Protection_RememberPassword, false);
            this.HasOption("upgrade_licence", string.Empty, Legacy_Licence_Upgrade, false);
            this.HasOption("export_keys", string.Empty, Legacy_Keys_Export, false);
            this.HasOption("filename_encryption_settings", string.Empty, LegacyApp_FilenameEncryptionSettings, false);
            this.HasOption("get_filename_encryption", string.Empty, LegacyApp_FilenameEncryptionGet, false);
            this.HasOption("signout", string.Empty, Legacy_App_Quit, false);
            this.HasOption("key", string.Empty, Legacy_App_Key, true);
        }

        public override void RunCommand(string[] remainingArguments, AccountOptions options)
        {
            // Sign-out is checked first and blocks behind a progress indicator until the UI thread
            // has run the parameterless Legacy_App_Quit.
            if (options.SignOut)
            {
                Console.Write(CLIAnswers.Logout_Succeeded);
                using (new IndeterminateDisposableProgress(this.Console))
                {
                    DispatcherHelper.InvokeOnUI(Legacy_App_Quit);
                }
                this.LogCLIInfo(CLIAnswers.Logout_Succeeded);
                Console.WriteLine(CLIAnswers.Logout_Succeeded);

                return;
            }

            // Null means the option was not given; a parsed true or false requests that setting.
            if (options.FileNameEncryption != null)
            {
                var forbidden = this._userManagementService.CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionForbidden);
                var required = this._userManagementService.CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionRequired);
                // A request is refused only when it contradicts a policy: enabling while
                // forbidden, or disabling while required. With only the required policy set,
                // asking for true passes, while asking for false ends with OPERATION_FORBIDDEN and
                // leaves the setting unchanged.
                if ((options.FileNameEncryption == true && forbidden) || (options.FileNameEncryption == false && required))
                {
                    this.LogCLIWarn($"Changing the filename encryption setting is forbidden due to policies. filenameEncryptionForbidden = {forbidden}, filenameEncryptionRequired = {required}");
                    this.ExitCode = ExitCode.OPERATION_FORBIDDEN;

                    return;
                }

                this._renteviaSettings.UserSettings.FilenameEncryptionEnabled = options.FileNameEncryption.Value;
                this.LogCLIInfo($"Filename encryption enabled = {_renteviaSettings.UserSettings.FilenameEncryptionEnabled}");
                Console.WriteLine($"Filename encryption enabled = {_renteviaSettings.UserSettings.FilenameEncryptionEnabled}");

                return;
            }

            if (options.GetFileNameEncryption)
            {
                Console.WriteLine(_renteviaSettings.UserSettings.FilenameEncryptionEnabled ? CLIAnswers.FilenameEncryption_Settings_Enabled : CLIAnswers.FilenameEncryption_Settings_Disabled);

                return;
            }

            if (options.List)
            {
                ShowUserInfo(_userManagementService.CurrentUser);
                return;
            }

            if (options.UpgradeLicence)
            {
                // Opens the address with the system's default handler and returns without waiting.
                Process.Start(new ProcessStartInfo(Internals.Url_UpgradeAccount));
                return;
            }

            if (options.ExportKeys)
            {
                Process.Start(new ProcessStartInfo(Internals.Url_BackupKeys));
                return;
            }

            if (options.RememberPassword != null)
            {
                var rememberPassphrase = options.RememberPassword.Value;
                var protectionSettings = _renteviaSettings.ProtectionSettings;
                // A change is needed when the request differs from whether any of the three
                // protections is on. A request for true with all three off gives true XOR false,
                // so a passphrase is set. A request for false with only a passcode on also gives
                // true, but only the passphrase flag is cleared. A request for true with a
                // passcode on gives false and only logs a warning.
                var changeNecessary = rememberPassphrase ^ (protectionSettings.IsFingerprintProtectionEnabled || protectionSettings.IsPasscodeProtectionEnabled || protectionSettings.IsPassphraseProtectionEnabled);
                if (changeNecessary)
                {
                    try
                    {
                        // Throws when no key was given, and the catch below turns that into
                        // OPERATION_FORBIDDEN.
                        ValidateConfirmPassword();

                        Console.Write(CLIAnswers.Password_Settings_Change);
                        if (rememberPassphrase)
                        {
                            using (new IndeterminateDisposableProgress(this.Console))
                            {
                                // A fresh salt is made for each change and stored as Base64
                                // together with the hash and the iteration count.
                                var salt = this._encryptionService.CreateProtectionSalt();
                                var iterations = ProtectionService.DEFAULT_PASSPHRASE_KDF_ITERATIONS;
                                var hash = this._encryptionService.GetProtectionHash(options.ConfirmPassword, salt, iterations);
                                protectionSettings.SetPassphrase(hash, Convert.ToBase64String(salt), iterations);
                                _renteviaSettings.ProtectionSettings.IsPassphraseProtectionEnabled = true;
                            }

                            Console.WriteLine(CLIAnswers.Password_Settings_Change_Success);
                        }
                        else
                        {
                            using (new IndeterminateDisposableProgress(this.Console))
                            {
                                _renteviaSettings.ProtectionSettings.IsPassphraseProtectionEnabled = false;
                            }

                            Console.WriteLine(CLIAnswers.Password_Settings_Change_Success_Turned_Off);
                        }
                    }
                    catch (Exception e)
                    {
                        this.ExitCode = ExitCode.OPERATION_FORBIDDEN;
                        this.LogCLIError(e, CLIAnswers.Password_Settings_Change_Failure_Detail + BuildDetailMessage(e));
                    }
                }
                else
                {
                    // Reached when the request matches the current state; a request to turn
                    // protection off also gets the note that removal was refused.
                    this.LogCLIWarn(CLIAnswers.Password_Settings_Change_Failure_Detail + (options.RememberPassword.Value ? String.Empty : " (Could not remove key protection. It's required for passphrase protection.)") + " The same protection setting is already configured.");
                }
            }
        }

        private void ValidateConfirmPassword()
        {
            if (String.IsNullOrWhiteSpace(CommandOptions.ConfirmPassword))
            {
                this.LogCLIWarn(CLIAnswers.Options_Password_Missing);
                throw new Exception("Options-confirm-password");
            }
        }

        /// <summary>
        /// Each detail starts with a space because it is appended straight after the fixed failure
        /// text; unknown exception types add nothing.
        /// </summary>
        private string BuildDetailMessage(Exception exception)
        {
            switch (exception)
            {
                case MinPassphraseLengthException thisException:
                    return " " + thisException.FailureReason + " " + thisException.RecoverySuggestion;
                case WrongPassphraseException thisException:
                    return " " + thisException.FailureReason;
                case KeyServerException thisException:
                    return " " + thisException.Message;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Fields are joined by ", " and the password is always masked; the master-key value is
        /// null when the user has no organization.
        /// </summary>
        private void ShowUserInfo(IUser user)
        {
            var details = new ListBuilder(", ")
                .Add(SecStrings.LAB_FirstName, user.Firstname)
                .Add(SecStrings.LAB_LastName, user.Lastname)
                .Add(SecStrings.LAB_Email, user.Email)
                .Add(SecStrings.LAB_Password, "*****")
                .AddSeparator()
                .Add(SecStrings.LAB_MasterKey, user.Organization?.HasMasterKey)
                .Add(SecStrings.LAB_Plan, PlanHelper.DisplayName(user.Plan))
                .Add(SecStrings.LAB_FilenameEncryption, DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled)
                .Evaluate();
            Console.WriteLine(details);
        }

        /// <summary>
        /// ParseBooleanFlag turns the option's text into a value, so RememberPassword stays null
        /// unless the option appears.
        /// </summary>
        private void Legacy_Protection_RememberPassword(string obj)
        {
            CommandOptions.RememberPassword = CommandLineUtils.ParseBooleanFlag(obj);
        }

        private void Legacy_Licence_Upgrade(string obj)
        {
            CommandOptions.UpgradeLicence = true;
        }

        private void Legacy_Keys_Export(string obj)
        {
            CommandOptions.ExportKeys = true;
        }

        private void LegacyApp_FilenameEncryptionSettings(string obj)
        {
            CommandOptions.FileNameEncryption = CommandLineUtils.ParseBooleanFlag(obj);
        }

        private void LegacyApp_FilenameEncryptionGet(string obj)
        {
            CommandOptions.GetFileNameEncryption = true;
        }

        private void Legacy_App_Quit(string obj)
        {
            CommandOptions.SignOut = true;
        }

        /// <summary>
        /// The key option's value is the passphrase that is hashed when protection is turned on.
        /// </summary>
        private void Legacy_App_Key(string obj)
        {
            CommandOptions.ConfirmPassword = obj;
        }

        /// <summary>
        /// Performs the sign-out; the string overload is only the option handler that requests it.
        /// </summary>
        private void Legacy_App_Quit()
        {
            this.LegacyApp.SignOutAndExit();
        }
    }

    /// <summary>
    /// Nullable flags tell an absent option apart from one explicitly set to false.
    /// </summary>
    public class AccountOptions : IListableOptions
    {
        public bool? FileNameEncryption { get; set; }

        public bool GetFileNameEncryption { get; set; }

        [Sensitive]
        public string ConfirmPassword { get; set; }

        public bool? RememberPassword
        {
            get;
            set;
        }

        public bool UpgradeLicence
        {
            get;
            set;
        }

        public bool ExportKeys
        {
            get;
            set;
        }

        public bool List
        {
            get;
            set;
        }

        public bool SignOut
        {
            get;
            set;
        }
    }
}
