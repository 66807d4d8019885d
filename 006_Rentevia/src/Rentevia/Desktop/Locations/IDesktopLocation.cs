using System;
using System.ComponentModel;
using System.IO;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Defines the contract for a desktop location
    /// </summary>
    public interface IDesktopLocation : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a file system entry in the location has been changed.
        /// </summary>
        event EventHandler<FileSystemItemChangedEventArgs> FileSystemItemChanged;

        /// <summary>
        /// Gets a value indicating whether the location is a provider or not
        /// </summary>
        bool IsProvider { get; }

        /// <summary>
        /// Gets the <see cref="AbstractProviderLoader" /> instance associated with the location
        /// </summary>
        AbstractProviderLoader Provider { get; }

        /// <summary>
        /// Gets the id of the provider associated with the location
        /// </summary>
        int ProviderId { get; }

        /// <summary>
        /// Gets or sets the location's name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the location's physical path
        /// </summary>
        string Path { get; set; }

        /// <summary>
        /// Gets the location's writable root path
        /// </summary>
        string WritableRoot { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the location is enabled or not
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the location is required or not
        /// </summary>
        bool Required { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the location is whitelisted or not
        /// </summary>
        bool Whitelisted { get; set; }

        /// <summary>
        /// Gets a value indicating whether the location was disabled automatically at filesystem startup or not
        /// </summary>
        bool AutoDisabled { get; }

        /// <summary>
        /// Gets a value indicating whether the location was enabled automatically at filesystem startup or not
        /// </summary>
        bool AutoEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the location's physical path exists or not
        /// </summary>
        bool PathExists { get; }

        /// <summary>
        /// OnDemand files sync protocol of a provider allows to register sync root folders 
        /// With the help of this API you control if their content should be written into the sync root folder.
        /// This is necessary to support OnDemand files.
        /// </summary>
        bool OnDemandFilesSupported { get; set; }

        /// <summary>
        /// Gets or sets the foldername
        /// </summary>
        string FolderName { get; set; }

        /// <summary>
        /// Gets the drive type
        /// </summary>
        DriveType DriveType { get; }

        /// <summary>
        /// Gets a value indicating whether Named Streams are supported or not
        /// </summary>
        bool SupportsNamedStreams { get; }

        /// <summary>
        /// Gets Location ID for WebDAV mobile Access
        /// </summary>
        string MobileLocationId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the location is a network location
        /// </summary>
        bool IsNetworkLocation { get; }

        /// <summary>
        /// Gets or sets the name the location is shown with
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets whether the physical path existed when it was last checked
        /// </summary>
        bool CachedPathExists { get; }

        /// <summary>
        /// Gets why the location was disabled automatically
        /// </summary>
        AutoDisableReason AutoDisableReason { get; }

        /// <summary>
        /// Gets a value indicating whether the location's file system supports the modern file API
        /// </summary>
        bool ModernFileApiSupported { get; }

        /// <summary>
        /// Gets a value indicating whether the provider reports a synchronisation status
        /// </summary>
        bool SupportsSynchronisation { get; }

        /// <summary>
        /// Gets or sets a value indicating whether linking the location to a mobile location failed to authenticate
        /// </summary>
        bool HasAuthFailure { get; set; }

        #region Methods

        /// <summary>
        /// Checks whether the location is enabled and its path exists
        /// </summary>
        bool IsValid();

        /// <summary>
        /// Enables the location, reconnecting its network path first when it is missing
        /// </summary>
        void EnableOrReconnect();

        /// <summary>
        /// Starts watching the location once the manager has set it up
        /// </summary>
        void RaiseLocationInitialized();

        /// <summary>
        /// Updates the values that could not be read while the path was missing
        /// </summary>
        void UpdateMissingRestriction();

        /// <summary>
        /// Checks whether the location exists or not
        /// </summary>
        /// <returns>True if the location exists, false otherwise</returns>
        bool Exists();

        /// <summary>
        /// Enables the location automatically
        /// </summary>
        void AutoEnable();

        /// <summary>
        /// Enables the location manually
        /// </summary>
        void Enable();

        /// <summary>
        /// Disables the location automatically
        /// </summary>
        void AutoDisable(AutoDisableReason reason);

        /// <summary>
        /// Disables the location manually
        /// </summary>
        void Disable();

        /// <summary>
        /// Get the relative path for a given child path
        /// </summary>
        string GetRelativePath(string child);

        /// <summary>
        /// True when the handle refers to this location's own folder.
        /// </summary>
        bool OwnsLocationFolderHandle(System.IntPtr locationFolderHandle);

        /// <summary>
        /// Resumes the location directory watcher
        /// </summary>
        void ResumeDirectoryWatcher();

        /// <summary>
        /// Suspends the location directory watcher
        /// </summary>
        void SuspendDirectoryWatcher();

        /// <summary>
        /// Converts a location to a provider
        /// </summary>
        void ConvertToProvider(AbstractProviderLoader provider);

        /// <summary>
        /// Refreshes the drive type of the location
        /// </summary>
        void RefreshDriveType();

        /// <summary>
        /// Refreshes supporting of named streams
        /// </summary>
        void RefreshNamedStreamSupport();

        /// <summary>
        /// Gets the on demand state for a file/folder.
        /// </summary>
        OnDemandState GetOnDemandState(string path, FileSystemEntryInfo info = null);

        #endregion
    }
}
