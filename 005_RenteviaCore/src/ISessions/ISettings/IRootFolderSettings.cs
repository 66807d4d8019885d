/*
 * Observable root folder collection that declares events for folders being added, removed, enabled
 * or disabled and for a change of combined drive type. It keeps separate lists of all root folders
 * and valid root folders. Adding takes a path and an enable flag, while removal is cancellable
 * through a token and reports its outcome as a ValidationResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Rentevia.Core.ISessions.ISettings
{
    public interface IRootFolderSettings : INotifyPropertyChanged
    {
        event EventHandler<RootFolderEventArgs> RootFolderAdded;
        event EventHandler<RootFolderEventArgs> RootFolderRemoved;
        event EventHandler<RootFolderEventArgs> RootFolderEnabled;
        event EventHandler<RootFolderEventArgs> RootFolderDisabled;
        event EventHandler<DriveTypeChangedEventArgs> CombinedDriveTypeChanged;

        CombinedDriveType CombinedDriveType { get; }
        List<IRootFolder> RootFolders { get; }
        List<IRootFolder> ValidRootFolders { get; }

        /// <summary>
        /// Adds a root folder
        /// </summary>
        System.Threading.Tasks.Task AddRootFolder(string s, bool enableRootFolder);

        /// <summary>
        /// Removes a root folder
        /// </summary>
        System.Threading.Tasks.Task<Common.Types.ValidationResult> RemoveRootFolder(IRootFolder rootFolder, System.Threading.CancellationToken token);

        /// <summary>
        /// Takes the maximum number of root folders allowed as maxAllowed.
        /// </summary>
        void RefreshAndRootFolders(int maxAllowed);

        /// <summary>
        /// Creates a new IRootFolder for the passed path
        /// </summary>
        IRootFolder CreateRootFolderObject(String path);

        /// <summary>
        /// Takes a virtual path, unlike CreateRootFolderObject, which takes a plain path.
        /// </summary>
        IRootFolder GetRootFolderObject(String virtualPath);
    }
}
