/*
 * Handles the "advanced" command-line command, which either lists the current advanced settings or
 * applies each option given on the command line. The constructor registers every option with a
 * callback that writes the parsed value into the options object. RunCommand then reads that object
 * in a fixed order and skips options left unset. Options that affect the mounted volume call
 * RemountBcVolume, which acts only while a session is running. Each applied change is logged and,
 * for most options, echoed through PrintSuccessMessage. Some branches return early and leave later
 * options unapplied.
 */
using System;
using System.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Core.States.Core;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Rentevia.Core;

namespace Rentevia.UI.WPF.CommandLine.Commands.BeforeSessionCommands
{
    public class AdvancedSettingsCommand : ListableSettingsCommand<AdvancedSettingsOptions>, ILoggableCommand
    {
        /// <summary>
        /// Used only by RemountBcVolume to unmount and mount the volume again.
        /// </summary>
        private readonly LocationService _locationService = ServicesHolder.LocationService;
        /// <summary>
        /// Read only by List; RunCommand and VerifyRecycleBinSetting fetch
        /// DefaultRenteviaSettings.Instance themselves.
        /// </summary>
        private readonly IRenteviaSettings _renteviaSettings = DefaultRenteviaSettings.Instance;

        public AdvancedSettingsCommand()
        {
            IsCommand("advanced", "Shows and changes advanced settings like drive letter, drive label, auto start, hide dot files or files with unencryptable names");
            RequiresSubLevelArguments();

            // Option names ending in "=" take a value, which the callback stores on the options
            // object; "labeOfBcDrive" is the exact spelling a user must type.
            HasOption("labeOfBcDrive=", $"Changes the {SecStrings.DESC_LabelOfBcDrive} {SecStrings.APP_SHORT}.", s => GetOptions().DriveLabel = s);
            // The callback receives a char, so "driveLetter=E" sets DriveLetter to 'E'.
            HasOption<char>("driveLetter=", $"Changes the {SecStrings.DESC_DriveLetter} {SecStrings.APP_SHORT}.", l => GetOptions().DriveLetter = l);
            // The same name without "=" is a switch with no value; it asks RunCommand to print the
            // current letter instead of changing it.
            HasOption("driveLetter", $"Gets the {SecStrings.DESC_DriveLetter} {SecStrings.APP_SHORT}.", s => GetOptions().GetDriveLetter = true);
            // Every true/false option goes through CommandLineUtils.ParseBooleanFlag into a
            // nullable property, so RunCommand can tell an option that was given from one that was
            // absent.
            HasOption("startWithWindows=", $"{SecStrings.LAB_StartWithWindows}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().AutoStart = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("updateCheck=", $"{SecStrings.LAB_CheckForUpdates}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().UpdateCheck = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("recycleBin=", $"{SecStrings.LAB_EnableRecycleBin}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().RecycleBin = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("fixDrive=", $"{SecStrings.LAB_MountAsFixedDrive}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().MountFixDrive = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("allUsers=", $"{SecStrings.LAB_MountForAllUsers}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().MountAllUsers = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("inMountManager=", $"{SecStrings.LAB_MountInWindowsMountManager}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().MountInMountManager = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("hideDotFiles=", $"{SecStrings.DESC_HideFilesAndFoldersStartingWithDot}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().HideDotFiles = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("hideUnencryptableFilenames=", $"{SecStrings.DESC_HideFilesAndFoldersWithUnencryptableNames}. Options: 'true', 'false'. (Returns message.)", s => GetOptions().HideUnencryptableFilenames = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("removableDriveDetection=", $"Automatically detect and mount {SecStrings.DESC_RemovableDrive}s. Options: 'true', 'false'. (Returns message.)", s => GetOptions().RemovableDriveDetection = CommandLineUtils.ParseBooleanFlag(s));
            HasOption("networkDriveDetection=", $"Automatically detect and mount {SecStrings.DESC_NetworkDrive}s. Options: 'true', 'false'. (Returns message.)", s => GetOptions().NetworkDriveDetection = CommandLineUtils.ParseBooleanFlag(s));
        }

        public override void RunCommand(string[] remainingArguments, AdvancedSettingsOptions options)
        {
            // Runs before anything else, so it applies on every path through this method,
            // including the early returns.
            QuitRenteviaAfterFirstInstanceCommandRun();

            // Listing takes priority over every other option: nothing is changed when List is set.
            if (options.List)
            {
                List();
                return;
            }

            var bcSettings = DefaultRenteviaSettings.Instance;

            // The label is written first and the volume is remounted at once when a session is
            // active.
            if (options.DriveLabel != null)
            {
                bcSettings.VolumeSettings.Label = options.DriveLabel;
                RemountBcVolume();
                LogCLIInfo($"Setting '{SecStrings.DESC_LabelOfBcDrive}' changed to: '{bcSettings.VolumeSettings.Label}'.");
                PrintSuccessMessage(SecStrings.DESC_LabelOfBcDrive, bcSettings.VolumeSettings.Label);
            }

            // Writes the letter with no newline and returns. Every option handled after this
            // point, such as a new drive letter or any boolean setting, is ignored in the same
            // call, while a label given alongside it is still applied.
            if (options.GetDriveLetter)
            {
                Console.Write(bcSettings.VolumeSettings.DriveLetter);
                return;
            }

            if (options.DriveLetter is char driveLetter)
            {
                // Stored with a colon, so 'E' becomes "E:".
                var newDriveLetter = $"{driveLetter}:";

                // The first character of the current setting is passed in, e.g. "Z:" passes 'Z'.
                // The requested char must appear in the returned letters, compared by exact char
                // equality.
                var availableLetters = FileSystemUtils.GetAvailableDriverLetters(bcSettings.VolumeSettings.DriveLetter.First());
                if (availableLetters.Contains(driveLetter))
                {
                    bcSettings.VolumeSettings.DriveLetter = newDriveLetter;
                    RemountBcVolume();
                    LogCLIInfo($"Setting '{SecStrings.DESC_DriveLetter}' changed to: '{bcSettings.VolumeSettings.DriveLetter}'.");
                }
                else
                {
                    // The available letters are computed again for the message and joined with ",
                    // ".
                    Console.WriteLine(SecStrings.MSG_DriveletterXNotSupportedAvailableLettersX, newDriveLetter, string.Join(", ", FileSystemUtils.GetAvailableDriverLetters(bcSettings.VolumeSettings.DriveLetter.First())));
                    // The exit code records the refusal, but processing continues with the
                    // remaining options.
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIWarn($"Setting '{SecStrings.DESC_DriveLetter}' is already in use.");
                }
            }

            // Only the setting changes here; unlike the volume options above, no remount is done.
            if (options.AutoStart is bool autoStart)
            {
                bcSettings.ApplicationSettings.StartWithWindows = autoStart;
                LogCLIInfo($"Setting '{SecStrings.LAB_StartWithWindows}' changed to: '{bcSettings.ApplicationSettings.StartWithWindows}'.");
                PrintSuccessMessage(SecStrings.LAB_StartWithWindows, bcSettings.ApplicationSettings.StartWithWindows);
            }

            if (options.UpdateCheck is bool updateCheck)
            {
                bcSettings.ApplicationSettings.CheckForUpdates = updateCheck;
                LogCLIInfo($"Setting '{SecStrings.LAB_CheckForUpdates}' changed to: '{bcSettings.ApplicationSettings.CheckForUpdates}'.");
                PrintSuccessMessage(SecStrings.LAB_CheckForUpdates, bcSettings.ApplicationSettings.CheckForUpdates);
            }

            // This runs before the three mount options, so their check reads the recycle bin value
            // written here when both are given in one call, provided
            // DefaultRenteviaSettings.Instance returns the same object.
            if (options.RecycleBin is bool recycleBin)
            {
                bcSettings.VolumeSettings.EnableRecycleBin = recycleBin;
                RemountBcVolume();
                LogCLIInfo($"Setting '{SecStrings.LAB_EnableRecycleBin}' changed to: '{bcSettings.VolumeSettings.EnableRecycleBin}'.");
                PrintSuccessMessage(SecStrings.LAB_EnableRecycleBin, bcSettings.VolumeSettings.EnableRecycleBin);
            }

            if (options.MountFixDrive is bool mountFixDrive)
            {
                // A failed check returns at once, so allUsers, inMountManager and the hide and
                // detection options that follow are not applied.
                if (!VerifyRecycleBinSetting(options.MountFixDrive, SecStrings.LAB_MountAsFixedDrive))
                    return;

                // Unlike allUsers, this option does not remount the volume.
                bcSettings.VolumeSettings.MountAsFixedEnabled = mountFixDrive;
                LogCLIInfo($"Setting '{SecStrings.LAB_MountAsFixedDrive}' changed to: '{bcSettings.VolumeSettings.MountAsFixedEnabled}'.");
                PrintSuccessMessage(SecStrings.LAB_MountAsFixedDrive, bcSettings.VolumeSettings.MountAsFixedEnabled);
            }

            if (options.MountAllUsers is bool mountAllUsers)
            {
                if (!VerifyRecycleBinSetting(options.MountAllUsers, SecStrings.LAB_MountForAllUsers))
                    return;

                bcSettings.VolumeSettings.MountForAllUsersEnabled = mountAllUsers;
                RemountBcVolume();
                LogCLIInfo($"Setting '{SecStrings.LAB_MountForAllUsers}' changed to: '{bcSettings.VolumeSettings.MountForAllUsersEnabled}'.");
                PrintSuccessMessage(SecStrings.LAB_MountForAllUsers, bcSettings.VolumeSettings.MountForAllUsersEnabled);
            }

            if (options.MountInMountManager is bool mountInMountManager)
            {
                if (!VerifyRecycleBinSetting(options.MountInMountManager, SecStrings.LAB_MountInWindowsMountManager))
                    return;

                bcSettings.VolumeSettings.MountInMountManagerEnabled = mountInMountManager;
                LogCLIInfo($"Setting '{SecStrings.LAB_MountInWindowsMountManager}' changed to: '{bcSettings.VolumeSettings.MountInMountManagerEnabled}'.");
                PrintSuccessMessage(SecStrings.LAB_MountInWindowsMountManager, bcSettings.VolumeSettings.MountInMountManagerEnabled);
            }

            if (options.HideDotFiles is bool hideDotFiles)
            {
                bcSettings.VolumeSettings.HideDotFilesAndFolders = hideDotFiles;
                LogCLIInfo($"Setting '{SecStrings.DESC_HideFilesAndFoldersStartingWithDot}' changed to: '{bcSettings.VolumeSettings.HideDotFilesAndFolders}'.");
                PrintSuccessMessage(SecStrings.DESC_HideFilesAndFoldersStartingWithDot, bcSettings.VolumeSettings.HideDotFilesAndFolders);
            }

            if (options.HideUnencryptableFilenames is bool hideUnencryptableFilenames)
            {
                bcSettings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames = hideUnencryptableFilenames;
                LogCLIInfo($"Setting '{SecStrings.DESC_HideFilesAndFoldersWithUnencryptableNames}' changed to: '{bcSettings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames}'.");
                PrintSuccessMessage(SecStrings.DESC_HideFilesAndFoldersWithUnencryptableNames, bcSettings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames);
            }

            if (options.RemovableDriveDetection is bool removableDriveDetection)
            {
                bcSettings.ApplicationSettings.AutoDetectRemovableDrives = removableDriveDetection;
                LogCLIInfo($"Setting '{SecStrings.LAB_AutoDetectRemovableDrives}' changed to: '{bcSettings.ApplicationSettings.AutoDetectRemovableDrives}'.");
                PrintSuccessMessage(SecStrings.LAB_AutoDetectRemovableDrives, bcSettings.ApplicationSettings.AutoDetectRemovableDrives);
            }

            if (options.NetworkDriveDetection is bool networkDriveDetection)
            {
                bcSettings.ApplicationSettings.AutoDetectNetworkDrives = networkDriveDetection;
                LogCLIInfo($"Setting '{SecStrings.LAB_AutoDetectNetworkDrives}' changed to: '{bcSettings.ApplicationSettings.AutoDetectNetworkDrives}'.");
                PrintSuccessMessage(SecStrings.LAB_AutoDetectNetworkDrives, bcSettings.ApplicationSettings.AutoDetectNetworkDrives);
            }
        }

        /// <summary>
        /// Booleans become the localized enabled/disabled labels, other values their ToString text,
        /// and null the not-available text. For example, true prints "Setting 'X' changed to:
        /// '&lt;enabled label&gt;'".
        /// </summary>
        private void PrintSuccessMessage(string settingName, object settingValue)
        {
            var settingValueString = settingValue is bool boolValue
                ? boolValue ? SecStrings.LAB_Enabled : SecStrings.LAB_Disabled
                : settingValue?.ToString() ?? SecStrings.DESC_NA;

            Console.WriteLine($"Setting '{settingName}' changed to: '{settingValueString}'");
        }

        /// <summary>
        /// Refuses a change only when the recycle bin is currently enabled and the requested value
        /// is false. With the recycle bin on, fixDrive=false sets OPERATION_FORBIDDEN, logs a
        /// warning and returns false. fixDrive=true, any value while the recycle bin is off, or a
        /// null setting returns true.
        /// </summary>
        private bool VerifyRecycleBinSetting(bool? setting, string name)
        {
            if (setting is null)
                return true;

            if (!DefaultRenteviaSettings.Instance.VolumeSettings.EnableRecycleBin || setting is true)
                return true;

            ExitCode = ExitCode.OPERATION_FORBIDDEN;
            LogCLIWarn($"Can't change setting {name} when setting {SecStrings.LAB_EnableRecycleBin} is set to false.");
            return false;
        }

        /// <summary>
        /// Outside the Session core state nothing is remounted and only the setting value changes.
        /// Inside a session the volume is unmounted before it is mounted again.
        /// </summary>
        private void RemountBcVolume()
        {
            if (Settings.CoreState == RenteviaCoreState.CoreState.Session)
            {
                Console.WriteLine("Remounting Rentevia Drive...");
                var loadingBox = new IndeterminateProgress();

                // The indicator is started before the blocking unmount and mount calls and stopped
                // after both return.
                loadingBox.StartAsync();
                _locationService.UnmountVolume();
                _locationService.MountVolume();
                loadingBox.Stop();

                Console.WriteLine("Rentevia Drive mounted successfully.");
            }
        }

        private void List()
        {
            // The default format's ",-45}" column width is replaced by the length of the
            // hide-dot-files label, so a 40-character label gives ",-40}". Block size is shown in
            // hex, so 4096 appears as "0x1000".
            var builder = new Fenvivia.Common.Helpers.ListBuilder("These settings-options can be modified", Fenvivia.Common.Helpers.ListBuilder.DefaultFormat.Replace($",{-45}}}", $",{-SecStrings.DESC_HideFilesAndFoldersStartingWithDot.Length}}}"))
                .Add(SecStrings.DESC_LabelOfBcDrive_COLON, _renteviaSettings.VolumeSettings.Label)
                .Add(SecStrings.DESC_DriveLetter, _renteviaSettings.VolumeSettings.DriveLetter)
                .AddSeparator()
                .Add(SecStrings.LAB_StartWithWindows, _renteviaSettings.ApplicationSettings.StartWithWindows)
                .Add(SecStrings.LAB_CheckForUpdates, _renteviaSettings.ApplicationSettings.CheckForUpdates)
                .Add(SecStrings.LAB_EnableFilenameEncryption, _renteviaSettings.UserSettings.FilenameEncryptionEnabled)
                .AddSeparator("volume")
                .Add(SecStrings.LAB_EncryptionAlgorithm_COLON, _renteviaSettings.VolumeSettings.EncryptionAlgorithm)
                .Add(SecStrings.LAB_BlockSize_COLON, $"0x{_renteviaSettings.VolumeSettings.BlockSize:X}")
                .Add(SecStrings.LAB_EnableRecycleBin, _renteviaSettings.VolumeSettings.EnableRecycleBin)
                .Add(SecStrings.LAB_MountInWindowsMountManager, _renteviaSettings.VolumeSettings.MountInMountManagerEnabled)
                .Add(SecStrings.LAB_MountAsFixedDrive, _renteviaSettings.VolumeSettings.MountAsFixedEnabled)
                .Add(SecStrings.LAB_MountForAllUsers, _renteviaSettings.VolumeSettings.MountForAllUsersEnabled)
                .Add(SecStrings.DESC_HideFilesAndFoldersStartingWithDot, _renteviaSettings.VolumeSettings.HideDotFilesAndFolders)
                ;
            Console.WriteLine(builder.Evaluate());
        }
    }
}
