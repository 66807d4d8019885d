/*
 * Carries out the advanced-settings sub-command. List, reset and get-drive-letter are exclusive
 * and return at once, with List taking priority over the others. Otherwise each given option
 * writes one property on the shared settings object and adds one result. The drive letter and
 * encryption algorithm are first checked against allowed values, and a rejected value adds an
 * OpFailed result without stopping later options. CLHelper.EvalResults combines the collected
 * results at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rentevia.Core;
using Rentevia.Core.Assets.Strings;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.CommandLine.Handler;
using Rentevia.UI.ViewModels;
using Rentevia.UI.Win;

namespace Rentevia.UI.WPF.CommandLine
{
    internal class AdvancedOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            // A sub-options object of another type makes this handler decline with NotParsed.
            AdvancedSubOptions advancedOptions = subOptions as AdvancedSubOptions;
            if (advancedOptions == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            var box = RenteviaApp.Instance.Rentevia;
            // ShowUI only has an effect together with List: it opens the settings page instead of
            // printing the text listing.
            if (advancedOptions.List)
            {
                if (advancedOptions.ShowUI)
                {
                    // Navigation is requested and success is returned right away, without waiting
                    // for the page.
                    app.Navigate(this, SecNavigationEventArgs.SettingsArgs);
                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                else
                {
                    return this.ListAdvancedSettings(box);
                }
            }
            else if (advancedOptions.ClearSettings)
            {
                // The reset returns immediately, so any other options given in the same call are
                // ignored.
                box.Core.RenteviaSettings.Reset();
                return new ParsingResult(OpStatus.OpSucceeded, "Boxryptor Settings resetted.");
            }

            var boxsettings = box.Core.RenteviaSettings;
            // Reading the drive letter also short-circuits, so setters given in the same call are
            // not applied.
            if (advancedOptions.GetDriveLetter)
            {
                return new ParsingResult(OpStatus.OpSucceeded, boxsettings.VolumeSettings.DriveLetter);
            }

            List<ParsingResult> results = new List<ParsingResult>();

            if (advancedOptions.DriveLabel != null)
            {
                boxsettings.VolumeSettings.Label = advancedOptions.DriveLabel;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (advancedOptions.DriveLetter != null)
            {
                // The letter arrives as a nullable char and gets a colon appended, so 'E' becomes
                // "E:" before it is checked against the letters GetAvailableDriverLetters reports
                // for the current drive letter.
                string driveLetter = advancedOptions.DriveLetter.Value + ":";
                if (FileSystemUtils.GetAvailableDriverLetters(boxsettings.VolumeSettings.DriveLetter).Contains(driveLetter))
                {
                    boxsettings.VolumeSettings.DriveLetter = driveLetter;
                    results.Add(new ParsingResult(OpStatus.OpSucceeded));
                }
                else
                {
                    // On rejection the same list is fetched again and joined with ", " plus a
                    // trailing period for the error text.
                    results.Add(new ParsingResult(OpStatus.OpFailed, String.Format(SecStrings.MSG_DriveletterXNotSupportedAvailableLettersX, driveLetter,
                        String.Join(", ", FileSystemUtils.GetAvailableDriverLetters(boxsettings.VolumeSettings.DriveLetter)) + ".")));
                }
            }

            // boolVal is shared by all toggle checks below, which works because an out parameter
            // is always assigned by the call.
            bool boolVal;
            // TryGetBooleanSettings returning false leaves the setting untouched and adds no
            // result, so only the options the user actually gave are reported.
            if (CLHelper.TryGetBooleanSettings(advancedOptions.AutoStart, out boolVal))
            {
                boxsettings.ApplicationSettings.StartWithWindows = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.UpdateCheck, out boolVal))
            {
                boxsettings.ApplicationSettings.CheckForUpdates = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.FileNameEncryption, out boolVal))
            {
                boxsettings.UserSettings.FilenameEncryptionEnabled = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (advancedOptions.EncryptionAlgorithm != null)
            {
                string encAlg = advancedOptions.EncryptionAlgorithm;
                // The list is '|'-separated and the input is uppercased before matching. The
                // accepted value is then split on '-' into name and number, so "aes-256" becomes
                // name "AES" and size 256.
                if (Defaults.AvailableEncryptionAlgorithms.Split('|').Contains(encAlg.ToUpper()))
                {
                    boxsettings.VolumeSettings.EncryptionAlgorithm = new EncryptionAlgorithm(encAlg.Split('-')[0].ToUpper(), int.Parse(encAlg.Split('-')[1]));
                    results.Add(new ParsingResult(OpStatus.OpSucceeded));
                }
                else
                {
                    // A rejected algorithm adds a failure result listing the allowed values, and
                    // later options are still applied.
                    results.Add(new ParsingResult(OpStatus.OpFailed, String.Format(SecStrings.DESC_EncAlgXNotSupportedAvailableAlgsX, encAlg, Defaults.AvailableEncryptionAlgorithms)));
                }
            }

            if (advancedOptions.BlockSize != null)
            {
                // The block size is read from the nullable value and stored as given.
                int blockSize = advancedOptions.BlockSize.Value;
                boxsettings.VolumeSettings.BlockSize = blockSize;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.RecycleBin, out boolVal))
            {
                boxsettings.VolumeSettings.EnableRecycleBin = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.MountInMountManager, out boolVal))
            {
                boxsettings.VolumeSettings.MountInMountManagerEnabled = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.MountFixDrive, out boolVal))
            {
                boxsettings.VolumeSettings.MountAsFixedEnabled = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.LongPathSupport, out boolVal))
            {
                boxsettings.VolumeSettings.LongPathsEnabled = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.MountAllUsers, out boolVal))
            {
                boxsettings.VolumeSettings.MountForAllUsersEnabled = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            if (CLHelper.TryGetBooleanSettings(advancedOptions.HideDotFiles, out boolVal))
            {
                boxsettings.VolumeSettings.HideDotFilesAndFolders = boolVal;
                results.Add(new ParsingResult(OpStatus.OpSucceeded));
            }

            // The list is empty if no setter option was given; EvalResults decides the outcome in
            // that case.
            return CLHelper.EvalResults(results);
        }

        /// <summary>
        /// Renders the current advanced settings as a titled list, with separators between drive,
        /// application and volume groups. The block size is suffixed with " Bytes", so 4096 is
        /// shown as "4096 Bytes". Boolean and algorithm values are handed to ListBuilder
        /// unformatted.
        /// </summary>
        private ParsingResult ListAdvancedSettings(RenteviaDesktop box)
        {
            IRenteviaSettings settings = box.Core.RenteviaSettings;
            string result = new ListBuilder(" Advanced Settings ")
                .Add(SecStrings.DESC_LabelOfBcDrive_COLON, settings.VolumeSettings.Label)
                .Add(SecStrings.DESC_DriveLetter, settings.VolumeSettings.DriveLetter)
                .AddSeparator()
                .Add(SecStrings.LAB_StartWithWindows, settings.ApplicationSettings.StartWithWindows)
                .Add(SecStrings.LAB_CheckForUpdates, settings.ApplicationSettings.CheckForUpdates)
                .Add(SecStrings.LAB_EnableFilenameEncryption, settings.UserSettings.FilenameEncryptionEnabled)
                .AddSeparator()
                .Add(SecStrings.LAB_EncryptionAlgorithm_COLON, settings.VolumeSettings.EncryptionAlgorithm)
                .Add(SecStrings.LAB_BlockSize_COLON, settings.VolumeSettings.BlockSize + " Bytes")
                .Add(SecStrings.LAB_EnableRecycleBin, settings.VolumeSettings.EnableRecycleBin)
                .Add(SecStrings.LAB_MountInWindowsMountManager, settings.VolumeSettings.MountInMountManagerEnabled)
                .Add(SecStrings.LAB_MountAsFixedDrive, settings.VolumeSettings.MountAsFixedEnabled)
                .Add(SecStrings.LAB_EnableLongPathSupport, settings.VolumeSettings.LongPathsEnabled)
                .Add(SecStrings.LAB_MountForAllUsers, settings.VolumeSettings.MountForAllUsersEnabled)
                .Add(SecStrings.DESC_HideFilesAndFoldersStartingWithDot, settings.VolumeSettings.HideDotFilesAndFolders)
                .Evaluate();

            return new ParsingResult(OpStatus.OpSucceeded, result);
        }
    }
}
