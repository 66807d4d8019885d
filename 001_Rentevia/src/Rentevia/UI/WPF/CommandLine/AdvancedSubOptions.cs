/*
 * Declares the advanced verb's settings: drive label and letter, feature toggles, encryption
 * algorithm, block size and clearing settings. Toggles are strings that the help text limits to
 * pairs such as set/unset or 1/0, and they are kept here as raw text. MutExSet1 here holds the
 * drive label, get-drive-letter, filename-encryption and clear-settings options, together with the
 * inherited --list.
 */
using CommandLine;
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.CommandLine
{
    class AdvancedSubOptions : ListSubOptions
    {
        [Option("set-drive-label", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public string DriveLabel { get; set; }

        /// <summary>
        /// Nullable, so an absent option stays null instead of taking a default char; BlockSize is
        /// nullable for the same reason.
        /// </summary>
        [Option("set-drive-letter", Required = false)]
        public char? DriveLetter { get; set; }

        [Option("get-drive-letter", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
        public bool GetDriveLetter { get; set; }

        /// <summary>
        /// Toggles without MutExSet1, like this one, can be combined with each other and with a
        /// single member of the exclusive set.
        /// </summary>
        [Option("set-autostart", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string AutoStart { get; set; }

        [Option("set-update-check", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string UpdateCheck { get; set; }

        [Option("set-filename-encryption", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string FileNameEncryption { get; set; }

        /// <summary>
        /// Taken as free text; this class does not check the algorithm name.
        /// </summary>
        [Option("set-encryption-algorithm", Required = false)]
        public string EncryptionAlgorithm { get; set; }

        [Option("set-block-size", Required = false)]
        public int? BlockSize { get; set; }

        [Option("set-recycle-bin", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string RecycleBin { get; set; }

        [Option("set-mount-in-mount-manager", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string MountInMountManager { get; set; }

        [Option("set-mount-as-fix-drive", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string MountFixDrive { get; set; }

        [Option("set-long-path-support", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string LongPathSupport { get; set; }

        [Option("set-mount-for-all-users", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string MountAllUsers { get; set; }

        [Option("set-hide-dot-files", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string HideDotFiles { get; set; }

        [Option("clear-settings", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public bool ClearSettings { get; set; }
    }
}
