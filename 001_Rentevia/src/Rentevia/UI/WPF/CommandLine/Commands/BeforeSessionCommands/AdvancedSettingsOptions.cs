/*
 * Holds the values parsed from the advanced command's options. Each nullable property stays null
 * unless its option was given, which is how AdvancedSettingsCommand decides what to change.
 */
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.BeforeSessionCommands
{
    public class AdvancedSettingsOptions : IListableOptions
    {
        public string DriveLabel { get; set; }
        /// <summary>
        /// Null means no new letter was requested; the value is the bare letter without a colon.
        /// </summary>
        public char? DriveLetter { get; set; }
        public bool GetDriveLetter { get; set; }
        public bool? AutoStart { get; set; }
        public bool? UpdateCheck { get; set; }
        public bool? RecycleBin { get; set; }
        public bool? MountInMountManager { get; set; }
        public bool? MountFixDrive { get; set; }
        public bool? MountAllUsers { get; set; }
        public bool? HideDotFiles { get; set; }
        public bool? HideUnencryptableFilenames { get; set; }
        public bool? RemovableDriveDetection { get; set; }
        public bool? NetworkDriveDetection { get; set; }
        public bool List { get; set; }
    }
}
