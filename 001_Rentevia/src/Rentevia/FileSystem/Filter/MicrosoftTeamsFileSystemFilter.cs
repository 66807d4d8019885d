/*
 * Guards the Teams-backed and SharePoint-backed desktop locations of the virtual drive, checking
 * each call before it passes to the base FileSystemFilter. Creates and deletes inside Teams
 * locations are refused, as are deletes of app-data folders and wrappers under SharePoint
 * locations and moves of encrypted items across app-data folder boundaries; each refusal throws
 * FileSystemError and may notify the file-system delegate. For directory listings and info queries
 * under SharePoint locations, wrapper directories get extra attribute bits and app-data folders
 * show their channel name. While no valid desktop location uses the Teams provider, every check is
 * skipped; that flag is recomputed whenever DesktopLocationManager raises LocationChanged.
 */
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.Encryption;
using System;
using System.Linq;
using BC_FileAttributes = Fenvivia.Common.IO.FileAttributes;

namespace Rentevia.FileSystem.Filter
{
    public class MicrosoftTeamsFileSystemFilter : FileSystemFilter
    {
        #region private
        /// <summary>
        /// Receives a notice for each refusal. OpenFile sends notices only when the caller is a
        /// file browser process, while RenameOrMoveFile sends them for any process.
        /// </summary>
        private readonly IFileSystemDelegate _fsDelegate;
        /// <summary>
        /// Cached result of UpdateEnabled. Each overridden member checks it first and falls back to
        /// plain base behaviour while it is false.
        /// </summary>
        private bool _enabled;
        #endregion

        #region constructor
        public MicrosoftTeamsFileSystemFilter(IFileSystemDelegate fsDelegate)
        {
            _fsDelegate = fsDelegate;
            // Computed before subscribing, so the flag is valid from the first call even if
            // LocationChanged never fires.
            _enabled = UpdateEnabled();
            DesktopLocationManager.Instance.LocationChanged += OnLocationChanged;
        }
        #endregion

        #region FileSystemFilter members
        /// <summary>
        /// Throws FileSystemError for creates and Delete-access opens inside Teams locations, and
        /// for Delete-access opens of app-data wrappers or folders under SharePoint locations.
        /// Every other open, including DESKTOP_INI and all opens while disabled, reaches
        /// base.OpenFile.
        /// </summary>
        public override void OpenFile(string processName, string fileName, Fenvivia.Common.IO.FileSystemRights desiredAccess, Fenvivia.Common.IO.FileFlags flags, BC_FileAttributes attributes, Fenvivia.Common.IO.FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, Fenvivia.Common.IO.FileMode mode)
        {
            if (!_enabled)
            {
                base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
                return;
            }

            if (fileName == Constants.DESKTOP_INI)
            {
                base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
                return;
            }

            // The location may be null when the path belongs to no valid location; both location
            // tests treat null as false, so such paths fall through to base.OpenFile.
            var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(fileName);
            if (IsMicrosoftTeamsLocation(desktopLocation))
            {
                // Both Create and CreateNew are refused at any depth; only the notice depends on
                // depth. Example: creating at depth 2 reports MicrosoftTeamsTeamsCannotBeModified,
                // depth 3 reports MicrosoftTeamsCannelCannotBeModified, and depth 4 throws without
                // any notice.
                if (mode == Fenvivia.Common.IO.FileMode.Create || mode == Fenvivia.Common.IO.FileMode.CreateNew)
                {
                    if (FileSystemUtils.IsFileBrowserProcessName(processName))
                    {
                        var depth = Fenvivia.Common.IO.Path.GetDepth(fileName);
                        if (depth == 2)
                        {
                            _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsTeamsCannotBeModified());
                        }
                        else if (depth == 3)
                        {
                            _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsCannelCannotBeModified());
                        }
                    }
                    // Thrown for every process; the notice above is extra, for file browsers only.
                    throw new FileSystemError(82u);
                }
                // Any open that requests Delete access is refused, whatever the caller then does
                // with the handle. Shortcut files get the channel notice and all other paths get
                // the team notice.
                if (desiredAccess.HasFlag(Fenvivia.Common.IO.FileSystemRights.Delete))
                {
                    if (FileSystemUtils.IsFileBrowserProcessName(processName))
                    {
                        if (FileSystemUtils.IsShortcutFile(fileName))
                        {
                            _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsCannelCannotBeModified());
                        }
                        else
                        {
                            _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsTeamsCannotBeModified());
                        }
                    }
                    throw new FileSystemError(29u);
                }
            }
            else if (IsSharePointLocation(desktopLocation) && desiredAccess.HasFlag(Fenvivia.Common.IO.FileSystemRights.Delete))
            {
                // The wrapper and folder branches behave the same: both throw for any process and
                // notify only file browsers. SharePoint opens without Delete access are never
                // checked.
                var basePath = GetPath(fileName);
                if (MicrosoftTeamsProviderLoader.IsAppDataWrapper(basePath))
                {
                    if (FileSystemUtils.IsFileBrowserProcessName(processName))
                    {
                        _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsCannelCannotBeModified());
                    }
                    throw new FileSystemError(29u);
                }
                else if (MicrosoftTeamsProviderLoader.IsAppDataFolder(basePath))
                {
                    if (FileSystemUtils.IsFileBrowserProcessName(processName))
                    {
                        _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsCannelCannotBeModified());
                    }
                    throw new FileSystemError(29u);
                }
            }
            base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
        }

        /// <summary>
        /// The base filter fills in every value first. Only existing directories under SharePoint
        /// locations are then adjusted: wrappers gain extra attribute bits, and app-data folders
        /// get realFileName replaced by their channel name. Files, missing entries, DESKTOP_INI and
        /// the disabled state keep the base values.
        /// </summary>
        public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref int hardLinkCount, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref hardLinkCount, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);

            if (!_enabled)
            {
                return;
            }

            if (fileName == Constants.DESKTOP_INI)
            {
                return;
            }

            if (!fileExists)
            {
                return;
            }

            // Casts the raw uint to the Fenvivia enum so that HasFlag can test the directory bit.
            if (!((BC_FileAttributes)fileAttributes).HasFlag(BC_FileAttributes.Directory))
            {
                return;
            }

            var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(fileName);
            if (!IsSharePointLocation(desktopLocation))
            {
                return;
            }

            var path = GetPath(fileName);
            // The hidden check runs first and returns, so a directory that is both hidden and
            // renamable keeps its real name.
            if (IsHiddenDirectory(fileName, path))
            {
                fileAttributes |= 6; // Force Hidden | System
                return;
            }

            if (IsRenamableDirectory(path, out var realPath))
            {
                realFileName = realPath;
                return;
            }
        }

        /// <summary>
        /// Applies the same adjustments as GetFileInfo to each entry returned by the base
        /// enumeration. fileInfo.FileName is the directory being listed and fileName is the entry,
        /// so the entry's full path is their combination. When the entry is renamable, the listed
        /// name itself is replaced by the channel name.
        /// </summary>
        public override void EnumerateDirectory(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, string processName, string mask, bool restart, ref bool fileFound, ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, restart, ref fileFound, ref fileName, ref shortFileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);

            if (!_enabled)
            {
                return;
            }

            // Tests the name of the directory being listed, not the returned entry.
            if (fileInfo.FileName == Constants.DESKTOP_INI)
            {
                return;
            }

            if (!fileFound)
            {
                return;
            }

            if (!((BC_FileAttributes)fileAttributes).HasFlag(BC_FileAttributes.Directory))
            {
                return;
            }

            // The location is resolved from the parent directory, so every directory entry of a
            // SharePoint-located listing is examined.
            var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(fileInfo.FileName);
            if (!IsSharePointLocation(desktopLocation))
            {
                return;
            }

            var path = Fenvivia.Common.IO.Path.Combine(fileInfo.FileName, fileName);
            var virtualChildPath = GetPath(path);
            if (IsHiddenDirectory(path, virtualChildPath))
            {
                fileAttributes |= 6; // Force Hidden | System
                return;
            }

            if (IsRenamableDirectory(virtualChildPath, out var realPath))
            {
                fileName = realPath;
                return;
            }
        }

        /// <summary>
        /// Returns true for an app-data wrapper at any depth. Otherwise, for paths not at depth 3,
        /// it lists the directory's immediate entries and returns true only when exactly one of
        /// them is a directory and that directory is a wrapper. Example: a depth-4 folder with one
        /// wrapper subdirectory and any number of files is hidden, but one with two subdirectories
        /// is shown. Because of this listing, enumerating a SharePoint folder also lists each child
        /// directory.
        /// </summary>
        private bool IsHiddenDirectory(string path, string virtualChildPath)
        {
            // Force group Wrappers are always hidden
            if (MicrosoftTeamsProviderLoader.IsAppDataWrapper(virtualChildPath))
            {
                return true;
            }

            // Depth is taken from the virtual path, while the wrapper lookups use the path
            // produced by GetPath.
            if (Fenvivia.Common.IO.Path.GetDepth(path) == 3)
            {
                return false;
            }

            // Hide appdata_<teamid>_channelid folders containing weird wrapper folders
            var virtualDirectories = Fenvivia.Common.IO.Directory.GetFileSystemEntryInfos(virtualChildPath, false)
                                                                    .Where(e => e.Attributes.HasFlag(BC_FileAttributes.Directory))
                                                                    .ToArray();
            // Zero subdirectories, or more than one, leave the folder visible; files are excluded
            // by the Directory filter above.
            if (virtualDirectories.Length != 1)
            {
                return false;
            }

            if (MicrosoftTeamsProviderLoader.IsAppDataWrapper(Fenvivia.Common.IO.Path.Combine(virtualChildPath, virtualDirectories[0].FileName)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only folders whose last component passes IsAppDataFolderName are renamed, and the new
        /// name comes from the Teams provider's GetChannelName. A MicrosoftTeamsException is logged
        /// and treated as not renamable, so the entry keeps its name and the listing goes on; other
        /// exception types propagate to the caller.
        /// </summary>
        private bool IsRenamableDirectory(string path, out string realPath)
        {
            // Only rename app data folders
            if (!MicrosoftTeamsProviderLoader.IsAppDataFolderName(Fenvivia.Common.IO.Path.GetFileName(path)))
            {
                realPath = null;
                return false;
            }

            // Fetched only after the name check, so other folders never reach the provider.
            var provider = AbstractProviderLoader.GetProvider<MicrosoftTeamsProviderLoader>();
            try
            {
                realPath = provider.GetChannelName(path);
                return true;
            }
            catch (MicrosoftTeamsException e)
            {
                Fenvivia.Common.Logging.Log.FileSystem.Error(e);
                realPath = null;
                return false;
            }
        }

        /// <summary>
        /// Checks apply only when at least one end lies in a SharePoint location and at least one
        /// end lies under an app-data folder. An encrypted source is then refused when it moves
        /// into an app-data folder from outside, out of one to anywhere else, or between two
        /// folders that differ. Unencrypted items, and moves within one app-data folder, go to
        /// base. Every refusal notifies the delegate regardless of process.
        /// </summary>
        public override void RenameOrMoveFile(CBFileInfo fileInfo, string processName, string newName)
        {
            if (!_enabled)
            {
                base.RenameOrMoveFile(fileInfo, processName, newName);
                return;
            }

            // A recycle-bin path on either side bypasses all the checks below.
            if (IsRecycleBinFile(fileInfo.FileName) || IsRecycleBinFile(newName))
            {
                base.RenameOrMoveFile(fileInfo, processName, newName);
                return;
            }

            var location = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(fileInfo.FileName);
            var newLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(newName);

            // Only take actions if at least one of the locatins is a managed location
            if (!IsSharePointLocation(location) && !IsSharePointLocation(newLocation))
            {
                base.RenameOrMoveFile(fileInfo, processName, newName);
                return;
            }

            var path = GetPath(fileInfo.FileName);
            var newPath = GetPath(newName);

            // A null result means the path is not under an app-data folder; the null combinations
            // below choose the case.
            var oldAppDataFolderPath = MicrosoftTeamsProviderLoader.GetAppDataFolderPath(path);
            var newAppDataFolderPath = MicrosoftTeamsProviderLoader.GetAppDataFolderPath(newPath);

            if (oldAppDataFolderPath == null && newAppDataFolderPath == null)
            {
                // Considered to be a browser interaction within a channel
                // Let the default logic take over
                base.RenameOrMoveFile(fileInfo, processName, newName);
                return;
            }

            // Don't allow moveing()/renaming files out or inbetween AppData folders
            if (oldAppDataFolderPath == null && Encryption.EncryptionService.IsEncryptedItem(path))
            {
                _fsDelegate.OnProviderRestrictionViolation(new MicrosoftTeamsCannelCannotBeModified());
                throw new FileSystemError(29u);
            }
            else if (newAppDataFolderPath == null && Encryption.EncryptionService.IsEncryptedItem(path))
            {
                _fsDelegate.OnProviderRestrictionViolation(new EncryptedMicrosoftTeamsItemsCannotBeMovedFromTeams());
                throw new FileSystemError(29u);
            }
                
            else if (!Fenvivia.Common.Extensions.CaseInsensitiveEquals(oldAppDataFolderPath, newAppDataFolderPath) && Encryption.EncryptionService.IsEncryptedItem(path))
            {
                _fsDelegate.OnProviderRestrictionViolation(new EncryptedItemsCannotBeMovedBetweenMicrosoftTeamsChannels());
                throw new FileSystemError(29u);
            }

            // Default rename
            base.RenameOrMoveFile(fileInfo, processName, newName);
        }

        #endregion

        #region private

        /// <summary>
        /// Exact type match, so a subclass of the loader does not count; a null location or
        /// provider yields false.
        /// </summary>
        private static bool IsMicrosoftTeamsLocation(IDesktopLocation desktopLocation) => desktopLocation?.Provider?.GetType() == typeof(MicrosoftTeamsProviderLoader);
        private static bool IsSharePointLocation(IDesktopLocation desktopLocation) => desktopLocation?.Provider?.GetType() == typeof(SharePointProviderLoader);

        /// <summary>
        /// Tests only the first component of the split path, so any path whose first component
        /// IsRecycleBinFilename accepts counts, however deep. An empty split returns false.
        /// </summary>
        private static bool IsRecycleBinFile(string fileName)
        {
            var components = Fenvivia.Common.IO.Path.Split(fileName);
            return components.Any() && Fenvivia.Common.IO.IOUtils.IsRecycleBinFilename(components.First());
        }

        private void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            // Recomputes from all locations instead of reading the event arguments.
            _enabled = UpdateEnabled();
        }

        /// <summary>
        /// True if any valid desktop location uses MicrosoftTeamsProviderLoader. The SharePoint
        /// handling in this filter therefore also needs a Teams location to be present.
        /// </summary>
        bool UpdateEnabled()
        {
            return DesktopLocationManager.Instance.ValidDesktopLocations.Any(l => IsMicrosoftTeamsLocation(l));
        }

        #endregion

        #region exceptions

        /// <summary>
        /// These nested exceptions are handed to the delegate, not thrown; each one pairs a
        /// SecStrings label with a description and, for move failures, a hint.
        /// </summary>
        private sealed class MicrosoftTeamsCannelCannotBeModified : ProviderRestrictionViolationException
        {
            public MicrosoftTeamsCannelCannotBeModified()
                : base(SecStrings.LAB_OperationFailed, SecStrings.DESC_MicrosoftTeamsCannelCannotModified, null)
            {
            }
        }

        private sealed class EncryptedItemsCannotBeMovedBetweenMicrosoftTeamsChannels : ProviderRestrictionViolationException
        {
            public EncryptedItemsCannotBeMovedBetweenMicrosoftTeamsChannels()
                : base(SecStrings.LAB_MovingFailed, SecStrings.DESC_EncryptedItemsCannotMoveBetweenMSTeamsChannels, SecStrings.DESC_CopyDeleteThemInstead)
            {
            }
        }

        private sealed class EncryptedItemsCannotBeMovedToMicrosoftTeams : ProviderRestrictionViolationException
        {
            public EncryptedItemsCannotBeMovedToMicrosoftTeams()
                : base(SecStrings.LAB_MovingFailed, SecStrings.DESC_EncryptedItemsCannotMoveToMSTeamsChannels, SecStrings.DESC_CopyDeleteThemInstead)
            {
            }
        }

        private sealed class EncryptedMicrosoftTeamsItemsCannotBeMovedFromTeams : ProviderRestrictionViolationException
        {
            public EncryptedMicrosoftTeamsItemsCannotBeMovedFromTeams()
                : base(SecStrings.LAB_MovingFailed, SecStrings.DESC_EncryptedItemsCannotMoveFromMSTeamsChannels, SecStrings.DESC_CopyDeleteThemInstead)
            {
            }
        }

        private sealed class MicrosoftTeamsTeamsCannotBeModified : ProviderRestrictionViolationException
        {
            public MicrosoftTeamsTeamsCannotBeModified()
                : base(SecStrings.LAB_OperationFailed, SecStrings.DESC_MicrosoftTeamsTeamsCannotModified, null)
            {
            }
        }

        #endregion
    }
}
