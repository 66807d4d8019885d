/*
 * Turns a command-line argument array into a settings object. Parse fills the string fields from
 * the token that follows a matching switch, and fills the bool fields from whether a switch
 * appears at all. Switches match by a case-insensitive substring test, and the first token that
 * contains the switch text wins.
 */
using System;
using System.Linq;
using Rentevia.Common;

namespace Rentevia.UserInterface
{
    public class CmdArgs
    {
        public string Email;
        public string Password;
        public string DriveLetter;
        public string DriveLabel;
        public string LocalKeyserver;
        public bool HideDotFilesAndFolders;
        public bool FileNameEncryptionEnabled;
        public bool MountAsFixedEnabled;
        public bool MountForAllUsersEnabled;
        public bool LongPathsEnabled;
        public bool MountInMountManagerEnabeld;
        public bool EnableRecycleBin;

        /// <summary>
        /// True only when both Email and Password hold at least one non-whitespace character.
        /// </summary>
        public bool LoginDataAvailable { get { return !string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(Password); } }
        public static CmdArgs Parse(string[] args)
        {
            var result = new CmdArgs();
            result.Email = ParseStringArg(args, "/email");
            result.Password = ParseStringArg(args, "/password");
            result.LocalKeyserver = ParseStringArg(args, "/localkeyserver");
            result.DriveLetter = ParseStringArg(args, "/mountpoint");
            result.DriveLabel = ParseStringArg(args, "/label");

            result.HideDotFilesAndFolders = ParseBoolArg(args, "/hidedots");
            result.MountAsFixedEnabled = ParseBoolArg(args, "/fixed");
            result.MountForAllUsersEnabled = ParseBoolArg(args, "/global");
            result.LongPathsEnabled = ParseBoolArg(args, "/longpaths");
            result.MountInMountManagerEnabeld = ParseBoolArg(args, "/mountmanager");
            // Either spelling of the switch turns the recycle bin on.
            result.EnableRecycleBin = ParseBoolArg(args, "/recyclebin") || ParseBoolArg(args, "/reyclebin");

            // The recycle bin option forces global mounting and mount manager mounting on,
            // whatever their own switches said.
            if (result.EnableRecycleBin)
            {
                result.MountForAllUsersEnabled = result.MountInMountManagerEnabeld = true;
            }

            return result;           
        }

        public static string ParseStringArg(string[] args, string arg)
        {
            // Example: for {"/email", "a@b"} the index is 0, so the result is "a@b". It is null
            // when no token contains the switch or when the switch is the last token.
            int index = Array.FindIndex(args, t => t.IndexOf(arg, StringComparison.OrdinalIgnoreCase) >= 0);
            return ((index != -1) && (index + 1 < args.Count())) ? args[index + 1] : null;
        }

        public static int? ParseIntArg(string[] args, string arg)
        {
            int index = Array.FindIndex(args, t => t.IndexOf(arg, StringComparison.OrdinalIgnoreCase) >= 0);
            // int.Parse throws FormatException when the following token is not an integer. The
            // result is null when the switch is absent or is the last token.
            return ((index != -1) && (index + 1 < args.Count())) ? (int?)int.Parse(args[index + 1]) : null;            
        }

        public static bool ParseBoolArg(string[] args, string arg)
        {
            int index = Array.FindIndex(args, t => t.IndexOf(arg, StringComparison.OrdinalIgnoreCase) >= 0);
            // Presence alone yields true, and no value token is read.
            return index != -1;           
        }
    }



}
