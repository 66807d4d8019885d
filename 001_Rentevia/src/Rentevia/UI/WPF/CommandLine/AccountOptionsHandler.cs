/*
 * Carries out the account sub-command, returning NotParsed for any other options type.
 * Single-action flags are checked in a fixed chain, and the first one set decides the result on
 * its own. These read the filename policy, list the settings, get or set the language, open the
 * upgrade or key-backup page, or store custom data. Only when none of them is set do the name,
 * password and remember-password options run, and each may run in the same call. Those steps add
 * one result each to a list that CLHelper.EvalResults reduces to a single result. Exceptions from
 * user-management calls become results instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Diagnostics;
using System.Globalization;

using Rentevia.Core;
using Rentevia.Core.Assets.Strings;
using Rentevia.Core.UserManagement;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.Helper;

namespace Rentevia.UI.WPF.CommandLine
{
    internal class AccountOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            // The `as` cast gives null for any other sub-options type, so the handler declines
            // with NotParsed instead of throwing.
            AccountSubOptions accountOptions = subOptions as AccountSubOptions;
            if (accountOptions == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            // The settings come from the singleton RenteviaApp.Instance, while the filename-policy
            // branch reads the same kind of data through the passed app.
            RenteviaDesktop box = RenteviaApp.Instance.Rentevia;
            // First match wins: if several of these flags are given, only the earliest branch in
            // this chain runs and the rest are ignored.
            if (accountOptions.GetFilenamePolicy)
            {
                // "none" is the default, and forbidden is tested before required, so a user with
                // both flags set gets "forbidden".
                string filenamePolicy = "none";
                if (app.Rentevia.Core.CurrentUser.FilenameEncryptionForbidden)
                {
                    filenamePolicy = "forbidden";
                }
                else if (app.Rentevia.Core.CurrentUser.FilenameEncryptionRequired)
                {
                    filenamePolicy = "required";
                }

                return new ParsingResult(OpStatus.OpSucceeded, filenamePolicy);
            }
            else if (accountOptions.List)
            {
                return this.ListAccountSettings(box);
            }
            else if (accountOptions.GetLanguage)
            {
                return new ParsingResult(OpStatus.OpSucceeded, box.Core.RenteviaSettings.ApplicationSettings.Culture.TwoLetterISOLanguageName);
            }
            else if (accountOptions.UpgradeLicence)
            {
                // The page address gets the three-letter ISO code of the current culture, for
                // example "?lang=eng" for English; the handler reports success without waiting for
                // the started process.
                Process.Start(new ProcessStartInfo(Internals.Url_UpgradeAccount + "?lang=" + box.Core.RenteviaSettings.ApplicationSettings.Culture.ThreeLetterISOLanguageName));
                return new ParsingResult(OpStatus.OpSucceeded);
            }
            else if (accountOptions.ExportKeys)
            {
                Process.Start(new ProcessStartInfo(Internals.Url_BackupKeys + "?lang=" + box.Core.RenteviaSettings.ApplicationSettings.Culture.ThreeLetterISOLanguageName));
                return new ParsingResult(OpStatus.OpSucceeded);
            }
            else if (accountOptions.Language != null)
            {
                string lang = accountOptions.Language;
                // AvailableLanguages is one '|'-separated string; the input is lowercased only for
                // this check, so "DE" passes when "de" is listed, while CultureInfo receives the
                // text as typed.
                if (Defaults.AvailableLanguages.Split('|').Contains(lang.ToLower()))
                {
                    box.Core.RenteviaSettings.ApplicationSettings.Culture = new System.Globalization.CultureInfo(lang);
                    // The new culture goes straight into the application settings, and the reply
                    // joins the two messages with a newline.
                    return new ParsingResult(OpStatus.OpSucceeded, String.Format("{0}\n{1}", SecStrings.MSG_SuccessfullyChangedLanguage, SecStrings.MSG_ChangeLanguageRestart));
                }
                else
                {
                    // The failure text shows the rejected value together with the raw
                    // '|'-separated list of languages.
                    return new ParsingResult(OpStatus.OpFailed, String.Format(SecStrings.MSG_SelectedLangNotSupportedAvailableLangsX, lang, Defaults.AvailableLanguages));
                }
            }
            else if (accountOptions.CustomData != null)
            {
                string customData = accountOptions.CustomData;
                // The value is logged before it is stored.
                Fenvivia.Common.Logging.Log.CLI.Info("Setting Custom Data: {0}", customData);
                box.Core.RenteviaSettings.ApplicationSettings.CustomData = customData;
                return new ParsingResult(OpStatus.OpSucceeded, String.Format("{0}\n", SecStrings.MSG_SuccessfullyChangedThirdParty));
            }

            // In the following cases the return strings may be combined so its better to collect the results


            List<ParsingResult> results = new List<ParsingResult>();
            // From here on the options are independent, and each one given appends exactly one
            // result.
            if (accountOptions.ChangeFirstName != null)
            {
                try
                {
                    // A freshly constructed CancellationToken can never be cancelled, so the call
                    // runs to completion or throws.
                    box.Core.UserManagementService.ChangeUserFirstname(accountOptions.ChangeFirstName, new CancellationToken());
                    results.Add(new ParsingResult(OpStatus.OpSucceeded));
                }
                catch (Exception e)
                {
                    // Catching here turns the failure into a result, so a failing first-name
                    // change does not stop the last-name or password changes below it.
                    results.Add(CommandLineParser.Instance.ErrorToResult(e));
                }
            }

            if (accountOptions.ChangeLastName != null)
            {
                try
                {
                    box.Core.UserManagementService.ChangeUserLastname(accountOptions.ChangeLastName, new CancellationToken());
                    results.Add(new ParsingResult(OpStatus.OpSucceeded));
                }
                catch (Exception e)
                {
                    results.Add(ErrorToResult.Invoke(e));
                }
            }

            if (accountOptions.ChangePassword != null)
            {
                try
                {
                    box.Core.UserManagementService.ChangeUserPassphrase(accountOptions.ChangePassword, new CancellationToken());
                    results.Add(new ParsingResult(OpStatus.OpSucceeded));
                }
                catch (Exception e)
                {
                    results.Add(ErrorToResult.Invoke(e));
                }
            }

            bool boolVal;
            if (CLHelper.TryGetBooleanSettings(accountOptions.SetRememberPassword, out boolVal))
            {
                try
                {
                    results.Add(new ParsingResult(OpStatus.OpSucceeded));
                }
                catch (Exception e)
                {
                    results.Add(ErrorToResult.Invoke(e));
                }
            }

            // The list is empty when none of these options was given; EvalResults decides the
            // combined outcome from whatever was collected.
            return CLHelper.EvalResults(results);
        }

        /// <summary>
        /// Builds the account summary through the fluent ListBuilder, and Evaluate renders the rows
        /// to one string. The password row always shows a fixed mask and never reads the stored
        /// passphrase. Boolean values such as the remember-password state are passed as they are.
        /// </summary>
        private ParsingResult ListAccountSettings(RenteviaDesktop box)
        {
            // The email row shows the email address.
            string result = new ListBuilder("Account Settings")
                .Add(SecStrings.LAB_FirstName, box.Core.CurrentUser.Firstname)
                .Add(SecStrings.LAB_LastName, box.Core.CurrentUser.Lastname)
                .Add(SecStrings.LAB_Email, box.Core.CurrentUser.Email)
                .Add(SecStrings.LAB_Password, "*************")
                .Add(SecStrings.LAB_RememberPassword, box.Core.RenteviaSettings.UserSettings.IsPassphraseStored)
                .AddSeparator()
                .Add(SecStrings.LAB_Language, box.Core.RenteviaSettings.ApplicationSettings.Culture.ThreeLetterISOLanguageName)
                .Add(SecStrings.LAB_MasterKey, box.Core.CurrentUser.Organization.HasMasterKey)
                .Add(SecStrings.LAB_Licensee, AccountTypeHelper.DisplayName(box.Core.CurrentUser.AccountType))
                .Evaluate();

            return new ParsingResult(OpStatus.OpSucceeded, result);
        }
    }
}
