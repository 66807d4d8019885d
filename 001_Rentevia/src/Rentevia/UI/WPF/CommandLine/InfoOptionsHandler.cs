/*
 * Answers one read-only query per call, taking the first option set in a fixed chain. Path
 * arguments arrive Base64-encoded UTF-8 and are decoded first. Answers are "yes", "no" or "mixed",
 * or Base64 strings so that names and paths survive the command-line text channel. A wrong options
 * type gives NotParsed, while correct options with no query set give OpFailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Rentevia.Core;
using Rentevia.Core.Assets.Strings;
using Rentevia.Desktop;
using Rentevia.GenericProvider;
using Rentevia.Desktop.Locations;
using Rentevia.Desktop.Helpers;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.CommandLine.Handler;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Helper;

namespace Rentevia.UI.WPF.CommandLine
{
    class InfoOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            InfoSubOptions infoOptions = subOptions as InfoSubOptions;
            if (infoOptions == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            if (infoOptions.IsEncryptedPath != null)
            {
                return this.ExecIsEncrypted(app, infoOptions.IsEncryptedPath, infoOptions.Physical);
            }
            else if (infoOptions.IsInProviderFolderPath != null)
            {
                return this.ExecIsInProviderFolder(app, infoOptions.IsInProviderFolderPath);
            }
            else if (infoOptions.GetStorageProviders)
            {
                return this.ExecGetStorageProviders(app);
            }
            else if (infoOptions.GetStorageProvider != null)
            {
                return this.ExecGetStorageProvider(app, infoOptions.GetStorageProvider);
            }
            else if (infoOptions.IsDriveMounted)
            {
                return this.ExecIsDriveMounted(app);
            }
            else if (infoOptions.GetEncryptedPath != null)
            {
                return this.ExecGetEncryptedPath(app, infoOptions.GetEncryptedPath);
            }
            else if (infoOptions.GetShellExtensions)
            {
                return ExecGetShellExtensions(app);
            }
            else if (infoOptions.AreFilenamesEncrypted != null)
            {
                return this.ExecAreFilenamesEncrypted(app, infoOptions.AreFilenamesEncrypted);
            }
            else
            {
                return new ParsingResult(OpStatus.OpFailed);
            }
        }

        /// <summary>
        /// With isPhysicalPath the decoded path is turned into a drive path by prefixing the
        /// configured drive letter to its virtual path, for example "X:" plus "\a\b" gives
        /// "X:\a\b".
        /// </summary>
        private ParsingResult ExecIsEncrypted(RenteviaApp app, string filePath, bool isPhysicalPath)
        {
            filePath = Encoding.UTF8.GetString(Convert.FromBase64String(filePath));

            if (isPhysicalPath)
            {
                filePath = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter + app.Rentevia.FileSystemService.GetVirtualPath(filePath);
            }

            string encrypted = "no";
            if (app.Rentevia.FileSystemService.IsEncryptedItem(filePath))
            {
                encrypted = "yes";
            }

            return new ParsingResult(OpStatus.OpSucceeded, encrypted);
        }

        private ParsingResult ExecIsInProviderFolder(RenteviaApp app, string elementPath)
        {
            elementPath = Encoding.UTF8.GetString(Convert.FromBase64String(elementPath));

            string result = "no";
            // Any location found for the physical path counts as "yes"; its details are not used.
            var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationObjectForPhysicalPath(elementPath);
            if (desktopLocation != null)
            {
                result = "yes";
            }

            return new ParsingResult(OpStatus.OpSucceeded, result);
        }

        /// <summary>
        /// Each valid location name is Base64-encoded and joined with commas, which cannot clash
        /// because the Base64 alphabet has no comma; with no locations the result is empty.
        /// </summary>
        private ParsingResult ExecGetStorageProviders(RenteviaApp app)
        {
            string result = "";
            foreach (IDesktopLocation desktopLocation in DesktopLocationManager.Instance.ValidDesktopLocations)
            {
                result += (result.Length == 0 ? "" : ",") + Convert.ToBase64String(Encoding.UTF8.GetBytes(desktopLocation.Name));
            }

            return new ParsingResult(OpStatus.OpSucceeded, result);
        }

        private ParsingResult ExecGetStorageProvider(RenteviaApp app, string virtualPath)
        {
            virtualPath = Encoding.UTF8.GetString(Convert.FromBase64String(virtualPath));

            // First chars of provided path is always the drive letter.
            // Run without that drive letter (virtual path) to fit into the Desktop-GenericProvider System.
            string driveLetter = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter;
            var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationObjectForVirtualPath(virtualPath, true);

            // The location name is returned Base64-encoded, like the other name results.
            string result = Convert.ToBase64String(Encoding.UTF8.GetBytes(desktopLocation.Name));

            return new ParsingResult(OpStatus.OpSucceeded, result);
        }

        private ParsingResult ExecIsDriveMounted(RenteviaApp app)
        {
            // Only a value equal to true yields "yes"; anything else reports "no".
            string mounted = (app.Rentevia.FileSystemService.IsVolumeMounted == true) ? "yes" : "no";
            return new ParsingResult(OpStatus.OpSucceeded, mounted);
        }

        private ParsingResult ExecGetEncryptedPath(RenteviaApp app, string virtualPath)
        {
            virtualPath = Encoding.UTF8.GetString(Convert.FromBase64String(virtualPath));
            // The decoded path is mapped through GetPlainPath, and the result is re-encoded to
            // Base64 for the reply.
            string path = app.Rentevia.FileSystemService.GetPlainPath(virtualPath);
            path = Convert.ToBase64String(Encoding.UTF8.GetBytes(path));

            return new ParsingResult(OpStatus.OpSucceeded, path);
        }

        /// <summary>
        /// Builds three ';'-separated sections tagged "isync|", "ifail|" and "context|". Each holds
        /// comma-separated "folder:handler" pairs, where the folder is the Base64 folder name.
        /// String.Join repeats the folder prefix before every handler, so folder F with handlers h1
        /// and h2 gives "F:h1,F:h2". The first flags prevent a leading comma, and locations without
        /// a provider or list add nothing.
        /// </summary>
        private ParsingResult ExecGetShellExtensions(RenteviaApp app)
        {
            string sync = "isync|";
            string fail = "ifail|";
            string context = "context|";

            bool firstSync = true;
            bool firstFail = true;
            bool firstContext = true;

            foreach (IDesktopLocation loc in DesktopLocationManager.Instance.StoredDesktopLocations)
            {
                string bcDir = Convert.ToBase64String(Encoding.UTF8.GetBytes(loc.FolderName));
                if (loc.Provider != null && loc.Provider.IconHandlersSync != null)
                {
                    sync += (firstSync ? "" : ",") + bcDir + ":" + String.Join("," + bcDir + ":", loc.Provider.IconHandlersSync);
                    firstSync = false;
                }
                if (loc.Provider != null && loc.Provider.IconHandlersFail != null)
                {
                    fail += (firstFail ? "" : ",") + bcDir + ":" + String.Join("," + bcDir + ":", loc.Provider.IconHandlersFail);
                    firstFail = false;
                }
                if (loc.Provider != null && loc.Provider.ContextMenuHandlers != null)
                {
                    context += (firstContext ? "" : ",") + bcDir + ":" + String.Join("," + bcDir + ":", loc.Provider.ContextMenuHandlers);
                    firstContext = false;
                }
            }

            string result = sync + ";" + fail + ";" + context;
            return new ParsingResult(OpStatus.OpSucceeded, result);
        }

        /// <summary>
        /// Counts how many of the decoded paths have encrypted names. It returns "yes" when the
        /// count equals the list size, "no" when it is zero, and "mixed" otherwise, so 2 of 3 gives
        /// "mixed". The equality test runs first.
        /// </summary>
        private ParsingResult ExecAreFilenamesEncrypted(RenteviaApp app, IList<string> files)
        {
            uint encryptedCount = 0;
            foreach (string path in files)
            {
                string pathDec = Encoding.UTF8.GetString(Convert.FromBase64String(path));
                if (app.Rentevia.FileSystemService.IsFileNameEncrypted(pathDec))
                {
                    ++encryptedCount;
                }
            }

            string result = "mixed";
            if (encryptedCount == files.Count)
            {
                result = "yes";
            }
            else if (encryptedCount == 0)
            {
                result = "no";
            }

            return new ParsingResult(OpStatus.OpSucceeded, result);
        }
    }
}
