/*
 * Answers single queries about the encrypted volume, its locations and its items, and prints each
 * answer to standard output as plain text such as "true", "false" or a delimited list. The
 * constructor registers option names whose handlers only record values in the shared InfoOptions
 * instance returned by Option<InfoOptions>(). RunCommand then reads that instance and runs at most
 * one query: the first one set, in its fixed check order. Path arguments may arrive as Base64 of
 * UTF-8, and each query decodes them before use; some queries re-encode their output the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Rentevia.Core;
using Rentevia.Desktop;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class InfoCommand : AbstractCommand<InfoOptions>, ILoggableCommand
    {
        /// <summary>
        /// Services and volume settings are read from static holders once, when the command object
        /// is created, and every query below shares them.
        /// </summary>
        private readonly IFileSystemService fileSystemService = BCApp.ServicesHolder.FileSystemService;
        private readonly Desktop.IPathConverterService pathCreatorService = BCApp.ServicesHolder.PathConverterService;
        private readonly IVolumeSettings volumeSettings = DefaultRenteviaSettings.Instance.VolumeSettings;

        public InfoCommand()
        {
            // The handlers for i, get-storage-provider, get-encrypted-path,
            // are-filenames-encrypted, is-synchronized, get-on-demand-state and e store their
            // argument as the path to query. Every other handler, gssre included, only sets a
            // boolean and ignores its argument.
            this.IsCommand("info", "get information about rentevia", false);
            this.RequiresSubLevelArguments();
            // The "gsp" alias belongs to get-storage-providers only; get-storage-provider has no short alias.
            this.HasOption("gdl|get-drive-letter", "get the drive letter of the rentevia volume", a => this.GetDriveLetter(a), false);
            this.HasOption("i|is-in-provider-folder-path=", "check if a provider folder path is selected as rentevia provider folder (also sync folder)", a => this.IsInProviderFolderPath(a), false);
            this.HasOption("idm|is-drive-mounted", "check if the rentevia drive is mounted", a => this.IsDriveMounted(a), false);
            this.HasOption("gsp|get-storage-providers", "get list of storage provider as pipe (|) separated values", a => this.GetStorageProviders(a), false);
            this.HasOption("get-storage-provider=", "get the storage provider for the given path", a => this.GetStorageProvider(a), false);
            this.HasOption("get-encrypted-path=", "get the rentevia encrypted path for a given normal path", a => this.GetEncryptedPath(a), false);
            this.HasOption("get-shell-extensions", "get list of all shell extensions and names of locations where they are enabled as pipe (|) separated values", a => this.GetShellExtensions(a), true);
            this.HasOption("are-filenames-encrypted=", "check if given filenames are encrypted (accepts multiple parameters)", a => this.AreFilenamesEncrypted(a), false);
            this.HasOption("gssre|get-sync-status-enabled-root-directories=", "get Physical paths to all sync status enabled root directories", a => this.GetSyncStatusEnabledRootDirectories(a), false);
            this.HasOption("is-synchronized=", "check if a path is synchronized", a => this.IsSynchronized(a), false);
            this.HasOption("get-on-demand-state", "get the OnDemand state", a => this.GetOnDemandState(a), false);
            this.HasOption("e|is-encrypted-path", "boolean specifying that the given path is encrypted, only supported by: get-encrypted-path, is-in-provider-folder-path, is-synchronized, get-on-demand-state", a => this.IsEncryptedPath(a), true);
            this.HasOption("p|physical", "boolean specifying that the given path is an encrypted physical path, only supported by: get-encrypted-path, is-encrypted-path", a => this.Physical(a), true);
            this.HasOption("b64|base64", "all path are base64 encoded, only supported by: get-encrypted-path, is-in-provider-folder-path, are-filenames-encrypted, is-synchronized, get-on-demand-state, is-encrypted-path", a => this.Base64Encoded(a), true);
        }

        /// <summary>
        /// The checks run in this fixed order and the first match returns, so combined queries are
        /// not all answered. For example, with both idm and gsp given, only the storage providers
        /// are printed, because GetStorageProviders is tested before IsDriveMounted. This order is
        /// not the constructor's registration order. When no query is set, nothing is printed.
        /// </summary>
        public override void RunCommand(string[] remainingArguments, InfoOptions options)
        {
            if (options.GetDriveLetter)
            {
                this.GetDriveLetter();
                return;
            }

            if (options.IsEncryptedPath != null)
            {
                this.IsEncryptedPath(options.IsEncryptedPath, options.Physical, options.Base64Encoded);
                return;
            }

            if (options.IsInProviderFolderPath != null)
            {
                this.IsInProviderFolderPath(options.IsInProviderFolderPath, options.Base64Encoded);
                return;
            }

            if (options.GetStorageProviders)
            {
                this.GetStorageProviders(options.Base64Encoded);
                return;
            }

            if (options.GetStorageProvider != null)
            {
                this.GetStorageProvider(options.GetStorageProvider, options.Base64Encoded);
                return;
            }

            if (options.IsDriveMounted)
            {
                this.IsDriveMounted();
                return;
            }

            if (options.GetEncryptedPath != null)
            {
                this.GetEncryptedPath(options.GetEncryptedPath, options.Base64Encoded);
                return;
            }

            if (options.GetShellExtensions)
            {
                this.GetShellExtensions();
                return;
            }

            // The list is created by InfoOptions and is never null, so Any() is enough to tell
            // that at least one name was passed.
            if (options.AreFilenamesEncrypted.Any())
            {
                this.AreFilenamesEncrypted(options.AreFilenamesEncrypted, options.Base64Encoded);
                return;
            }

            if (options.GetSyncStatusEnabledRootDirectories)
            {
                this.GetSyncStatusEnabledRootDirectories(options.Base64Encoded);
                return;
            }

            if (options.IsSynchronized != null)
            {
                this.IsSynchronized(options.IsSynchronized, options.Base64Encoded);
                return;
            }

            if (options.GetOnDemandState != null)
            {
                this.GetOnDemandState(options.GetOnDemandState, options.Base64Encoded);
            }
        }

        private void GetDriveLetter()
        {
            Console.Write(volumeSettings.DriveLetter);
        }

        /// <summary>
        /// The path is normalised in a fixed order: Base64 decoding, the header-name check, the
        /// physical-to-volume conversion, the root-drive early exit and shortcut resolution. Each
        /// step works on the output of the one before, so decoding has to come first.
        /// </summary>
        private void IsEncryptedPath(string path, bool physical, bool base64Encoded)
        {
            if (base64Encoded)
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
            }

            // An item whose file name is recognised as a header filename is reported as not
            // encrypted before any other lookup.
            if (FilenameHelper.IsRenteviaHeaderFilename(Fenvivia.Common.IO.Path.GetFileName(path)))
            {
                Console.WriteLine("false");
                return;
            }

            if (physical)
            {
                // A physical path becomes a volume path by prefixing the drive letter to what
                // GetVirtualPath returns. For example, if DriveLetter were "R:" and GetVirtualPath
                // returned "\docs\a.txt", the query would continue with "R:\docs\a.txt".
                path = volumeSettings.DriveLetter + fileSystemService.GetVirtualPath(path);
            }

            // in shell context, make it fast return false for root drive letters, *crashes* otherwise because boLocation == null  
            if (path.Length <= 3 && path[1] == ':')
            {
                Console.WriteLine("false");
                return;
            }

            // For a shortcut, the query is answered for its target. The path is mapped to its
            // physical file, which must itself be a shortcut before it is parsed, and the target's
            // virtual absolute path replaces the path. If reading that virtual path throws
            // FileNotFoundException, path keeps the shortcut's own path and that path is checked
            // instead.
            if (FileSystemUtils.IsShortcutFile(path))
            {
                string absolutePath = pathCreatorService.ToPathDescriptor(path).Physical.Absolute;
                if (FileSystemUtils.IsShortcutFile(absolutePath))
                {
                    Shortcut shortcut = Shortcut.Parse(absolutePath);
                    PathDescriptor pathDescriptor = pathCreatorService.ToPathDescriptor(shortcut.TargetPath);

                    try
                    {
                        path = pathDescriptor.Virtual.Absolute;
                    }
                    catch (Fenvivia.Common.FileNotFoundException)
                    {
                    }
                }
            }

            Console.WriteLine(fileSystemService.IsEncryptedItem(path) ? "true" : "false");
        }

        /// <summary>
        /// Prints "true" when a valid desktop location is found for the decoded path, which is
        /// matched as a physical path; GetStorageProvider matches virtual paths instead.
        /// </summary>
        private void IsInProviderFolderPath(string path, bool base64Encoded)
        {
            if (base64Encoded)
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
            }

            IDesktopLocation location = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
            Console.WriteLine(location != null ? "true" : "false");
        }

        /// <summary>
        /// Joins the display names of all valid locations with '|'. With b64, each name is encoded
        /// on its own; the Base64 alphabet has no '|', so the separators stay unambiguous. Example:
        /// names "A" and "B" give "A|B", and no locations give an empty line.
        /// </summary>
        private void GetStorageProviders(bool base64Encoded)
        {
            string all = string.Empty;

            foreach (var desktopLocation in DesktopLocationManager.Instance.ValidDesktopLocations)
            {
                all += (all.Length == 0 ? string.Empty : "|") + (base64Encoded ? Convert.ToBase64String(Encoding.UTF8.GetBytes(desktopLocation.DisplayName)) : desktopLocation.DisplayName);
            }

            Console.WriteLine(all);
        }

        /// <summary>
        /// Maps the decoded path with GetPlainPath and asks LegacyApp whether that path is
        /// synchronized. A PipeException with code 2 only logs a warning and prints neither "true"
        /// nor "false"; every other PipeException is rethrown.
        /// </summary>
        private void IsSynchronized(string path, bool base64Encoded)
        {
            if (base64Encoded)
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
            }

            string plainPath = fileSystemService.GetPlainPath(path);

            try
            {
                bool isEnabled = LegacyApp.IsItemSynchronized(plainPath, false, null);

                Console.WriteLine(isEnabled ? "true" : "false");
            }
            catch (Messaging.PipeException e)
            {
                if (e.Code == 2)
                {
                    LogCLIWarn("The synchronization state is not available.", null);
                    return;
                }

                throw;
            }
        }

        /// <summary>
        /// Looks the decoded path up as a virtual path and prints the matching location's display
        /// name, or the localized unknown text when no location matches. The output is
        /// Base64-encoded exactly when the input was.
        /// </summary>
        private void GetStorageProvider(string path, bool base64Encoded)
        {
            if (base64Encoded)
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
            }

            string storageProvider = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(path)?.DisplayName ?? LocalizedStrings.DEFAULT_INFO_UNKNOWN;
            Console.WriteLine(base64Encoded ? Convert.ToBase64String(Encoding.UTF8.GetBytes(storageProvider)) : storageProvider);
        }

        private void IsDriveMounted()
        {
            Console.WriteLine(fileSystemService.IsVolumeMounted ? "true" : "false");
        }

        /// <summary>
        /// Prints what GetPlainPath returns for the decoded path, re-encoded with Base64 when the
        /// input was encoded, so the caller decodes both directions the same way.
        /// </summary>
        private void GetEncryptedPath(string path, bool base64Encoded)
        {
            if (base64Encoded)
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
            }

            string encryptedPath = fileSystemService.GetPlainPath(path);

            if (base64Encoded)
            {
                encryptedPath = Convert.ToBase64String(Encoding.UTF8.GetBytes(encryptedPath));
            }

            Console.WriteLine(encryptedPath);
        }

        /// <summary>
        /// Prints three sections joined by ';': sync icon handlers, fail icon handlers and context
        /// menu handlers, in that order. Each section starts with its fixed default text and then
        /// gets one "|folder:handler" entry per listed handler of every location. Example: a
        /// location whose encoded folder name is X, with sync handlers a and b, extends the first
        /// section to "Rentevia|X:a|X:b".
        /// </summary>
        private void GetShellExtensions()
        {
            string syncIconHandlers = "Rentevia";
            string failIconHandlers = "c;h[1s];h[1t];h[msi];e";
            string contextHandlers = "c;h;h[1s];h[css];h[js];h[mjs];h[json];h[LibFolder];a;e";

            foreach (IDesktopLocation desktopLocation in DesktopLocationManager.Instance.ValidDesktopLocations)
            {
                // Folder names are Base64-encoded, and that alphabet contains no '|', ':' or ';',
                // so a folder name cannot be mistaken for a delimiter.
                string folderName = Convert.ToBase64String(Encoding.UTF8.GetBytes(desktopLocation.FolderName));

                // A location without a provider, or whose provider has no list for a section, adds
                // nothing to that section. An empty list still adds a lone "|X:" entry, because
                // string.Join returns an empty string for it.
                if (desktopLocation.Provider != null && desktopLocation.Provider.IconHandlersSync != null)
                {
                    // Every location entry is prefixed with '|', the first too, so it stays apart
                    // from the fixed defaults.
                    syncIconHandlers += "|" + folderName + ":" + string.Join("|" + folderName + ":", desktopLocation.Provider.IconHandlersSync);
                }

                if (desktopLocation.Provider != null && desktopLocation.Provider.IconHandlersFail != null)
                {
                    failIconHandlers += "|" + folderName + ":" + string.Join("|" + folderName + ":", desktopLocation.Provider.IconHandlersFail);
                }

                if (desktopLocation.Provider != null && desktopLocation.Provider.ContextMenuHandlers != null)
                {
                    contextHandlers += "|" + folderName + ":" + string.Join("|" + folderName + ":", desktopLocation.Provider.ContextMenuHandlers);
                }
            }

            string result = syncIconHandlers + ";" + failIconHandlers + ";" + contextHandlers;
            Console.WriteLine(result);
        }

        /// <summary>
        /// Counts how many of the given names IsFileNameEncrypted accepts. Root-drive entries are
        /// skipped but still count toward filenames.Count, so any of them rules out "true": ["C:\",
        /// one encrypted name] gives 1 of 2 and prints "mixed", while ["C:\"] alone prints "false".
        /// </summary>
        private void AreFilenamesEncrypted(IList<string> filenames, bool base64Encoded)
        {
            uint encryptedFilenames = 0;

            foreach (string filename in filenames)
            {
                string path = base64Encoded ? Encoding.UTF8.GetString(Convert.FromBase64String(filename)) : filename;

                // in shell context, make it fast return false for root drive letters, *crashes* otherwise because boLocation == null  
                if (path.Length >= 2 && path.Length <= 3 && path[1] == ':')
                {
                    continue;
                }

                if (fileSystemService.IsFileNameEncrypted(path))
                {
                    encryptedFilenames++;
                }
            }

            // "mixed" is the default, and only the two exact counts below replace it. Example: 3
            // names with 2 encrypted stay "mixed", 3 of 3 give "true" and 0 of 3 give "false".
            string result = "mixed";

            if (encryptedFilenames == filenames.Count)
            {
                result = "true";
            }
            else if (encryptedFilenames == 0)
            {
                result = "false";
            }

            Console.WriteLine(result);
        }

        /// <summary>
        /// Resolves the decoded path to a plain path, finds its valid location by physical path,
        /// and asks that location for the on-demand state. When no location matches, the state
        /// stays Invalid.
        /// </summary>
        private void GetOnDemandState(string path, bool base64Encoded)
        {
            if (base64Encoded)
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(path));
            }

            string unencryptedPath = fileSystemService.GetPlainPath(path);
            OnDemandState state = OnDemandState.Invalid;

            IDesktopLocation location = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(unencryptedPath);
            if (location != null)
            {
                state = location.GetOnDemandState(unencryptedPath, null);

                // For the provider whose id is compared here, OnlineCached is reported as Online.
                if (location.ProviderId == AbstractProviderLoader.ProviderIds.GoogleDriveFileStream.ProviderId && state == OnDemandState.OnlineCached)
                {
                    state = OnDemandState.Online;
                }
            }

            // Each listed state maps to a fixed lowercase word. Invalid, and any state not listed,
            // prints "none".
            if (state == OnDemandState.Local)
            {
                Console.WriteLine("local");
                return;
            }

            if (state == OnDemandState.Mixed)
            {
                Console.WriteLine("mixed");
                return;
            }

            if (state == OnDemandState.Online)
            {
                Console.WriteLine("online");
                return;
            }

            if (state == OnDemandState.OnlineCached)
            {
                Console.WriteLine("onlineCached");
                return;
            }

            Console.WriteLine("none");
        }

        /// <summary>
        /// Lists the Path of every valid location that supports synchronisation. The separator is
        /// ';' with b64 and '&gt;' otherwise; for paths A and B the plain output is "A&gt;B".
        /// </summary>
        private void GetSyncStatusEnabledRootDirectories(bool base64Encoded)
        {
            var all = DesktopLocationManager.Instance.ValidDesktopLocations.Where(x => x.SupportsSynchronisation).ToList().Select(x => x.Path).ToList();
            if (base64Encoded)
            {
                all = all.Select(x => Convert.ToBase64String(Encoding.UTF8.GetBytes(x))).ToList();
            }

            Console.WriteLine(string.Join(base64Encoded ? ";" : ">", all));
        }

        private void GetDriveLetter(string path)
        {
            this.Option<InfoOptions>().GetDriveLetter = true;
        }

        private void IsInProviderFolderPath(string path)
        {
            this.Option<InfoOptions>().IsInProviderFolderPath = path;
        }

        private void IsDriveMounted(string path)
        {
            this.Option<InfoOptions>().IsDriveMounted = true;
        }

        private void GetStorageProviders(string path)
        {
            this.Option<InfoOptions>().GetStorageProviders = true;
        }

        private void GetStorageProvider(string path)
        {
            this.Option<InfoOptions>().GetStorageProvider = path;
        }

        private void GetEncryptedPath(string path)
        {
            this.Option<InfoOptions>().GetEncryptedPath = path;
        }

        /// <summary>
        /// The handler appends rather than replaces, so passing are-filenames-encrypted several
        /// times collects all the names for one query.
        /// </summary>
        private void AreFilenamesEncrypted(string path)
        {
            this.Option<InfoOptions>().AreFilenamesEncrypted.Add(path);
        }

        private void GetSyncStatusEnabledRootDirectories(string path)
        {
            this.Option<InfoOptions>().GetSyncStatusEnabledRootDirectories = true;
        }

        private void IsSynchronized(string path)
        {
            this.Option<InfoOptions>().IsSynchronized = path;
        }

        private void GetOnDemandState(string path)
        {
            this.Option<InfoOptions>().GetOnDemandState = path;
        }

        private void IsEncryptedPath(string path)
        {
            this.Option<InfoOptions>().IsEncryptedPath = path;
        }

        /// <summary>
        /// Only the IsEncryptedPath query reads Physical in RunCommand; it has no query of its own.
        /// </summary>
        private void Physical(string path)
        {
            this.Option<InfoOptions>().Physical = true;
        }

        /// <summary>
        /// Base64Encoded changes how whichever query RunCommand picks reads its input, and
        /// sometimes its output; it has no query of its own.
        /// </summary>
        private void Base64Encoded(string path)
        {
            this.Option<InfoOptions>().Base64Encoded = true;
        }

        private void GetShellExtensions(string path)
        {
            this.Option<InfoOptions>().GetShellExtensions = true;
        }
    }
}
