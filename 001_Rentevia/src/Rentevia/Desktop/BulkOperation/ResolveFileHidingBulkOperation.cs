/*
 * Renames the entries listed as conflicting with each item, giving each a numbered name so the
 * virtual names no longer collide. Prepare suspends the directory watchers of the affected desktop
 * locations. Execute renames each item's conflicts and logs every step. BeforeFinished resumes the
 * watchers and, when a location could be worked out, offers to open it in Explorer.
 * _conflictsResolvedItems lasts for the whole run, so an entry listed under several items is
 * renamed only once.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Native;

namespace Rentevia.Desktop.BulkOperation
{
    public partial class ResolveFileHidingBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>
    {
        private readonly IFileSystemService _fileSystemService = BCApp.ServicesHolder.FileSystemService;
        private readonly IVolumeSettings _volumeSettings = DefaultRenteviaSettings.Instance.VolumeSettings;
        /// <summary>
        /// Stays null if building it throws; BeforeFinished then offers no open action.
        /// </summary>
        private readonly string _openLocation;
        /// <summary>
        /// Physical paths whose desktop locations have their watchers paused for the run.
        /// </summary>
        private readonly List<string> _desktopLocationPhysicalItemPaths;
        /// <summary>
        /// Conflicts already renamed by an earlier item in this run. The check uses List.Contains,
        /// so it relies on the entry type's equality.
        /// </summary>
        private readonly List<StorageEntryInfoWithRootItem> _conflictsResolvedItems = new List<StorageEntryInfoWithRootItem>();
        private readonly BulkOperationUIOptions _options = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_RenamingX,
            DisplayModifyWarning = true,
            DisplaySyncWarningOnSuccess = true
        };

        /// <summary>
        /// Private, so instances are created only from within this partial class.
        /// </summary>
        private ResolveFileHidingBulkOperation(List<string> desktopLocationPhysicalItemPaths) : base(null)
        {
            _desktopLocationPhysicalItemPaths = desktopLocationPhysicalItemPaths;
            try
            {
                // Drive letter plus the virtual path of the first physical path; any exception is
                // swallowed.
                _openLocation = _volumeSettings.DriveLetter + _fileSystemService.GetVirtualPath(desktopLocationPhysicalItemPaths.FirstOrDefault());
            }
            catch
            {

            }
        }

        public override BulkOperationUIOptions UIOptions => _options;

        protected override void Execute(StorageEntryInfoWithRootItemAndConflictInfo item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            // Prepare virtual files to physical file paths && Get filename

            var filename = Fenvivia.Common.IO.Path.GetFileNameWithoutExtension(item.VirtualFilenameWithExtenison);
            var virtualfilePath = item.VirtualFilePath;
            // virtualPath is the item's path on the mounted drive. New virtual names are built in
            // its directory, while each physical name is placed next to the conflict's own file.
            var virtualPath = Fenvivia.Common.IO.Path.Combine(new[] { DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter, virtualfilePath });
            var directoryName = Fenvivia.Common.IO.Path.GetDirectoryName(virtualfilePath);
            var virtualPathDirectoryName = Fenvivia.Common.IO.Path.GetDirectoryName(virtualPath);
            var extension = Fenvivia.Common.IO.Path.GetExtension(item.VirtualFilenameWithExtenison);
            var conflicts = item.ConflictedItems;
            var renamedItems = new List<string>();
            // Step 1 logs the item itself; each renamed conflict adds one more step.
            var currentStep = 1;

            // Retries are prefixed with the attempt number, for example "(2) ".
            processLog.AppendLine((retryAttempts == 0 ? string.Empty : $"({retryAttempts}) ") + "Rename item: " + item.VirtualFilenameWithExtenison);
            processLog.AppendLine();
            processLog.AppendLine(string.Format(SecStrings.LOG_ConflictResolvingStepX, currentStep++));
            processLog.AppendLine("   Directoryname: ");
            processLog.AppendLine("      Path: " + item.Id);
            processLog.AppendLine("   Virtual directoryname: ");
            processLog.AppendLine("      Path: " + virtualPath);
            processLog.AppendLine();

            foreach (var conflict in conflicts)
            {
                // Skips entries that an earlier item in this run already renamed.
                if (_conflictsResolvedItems.Contains(conflict)) continue;

                int i = 0;
                // Opens the conflicting entry for writing; the using block releases it after the
                // rename and the cache invalidation.
                using (var conflictedItem = SecItem.GetWrite(conflict.Id))
                {
                    var conflictDirectory = conflictedItem.FullPath;
                    var conflictDirectoryName = Fenvivia.Common.IO.Path.GetDirectoryName(conflictDirectory);
                    string filenameWithoutExtension;
                    string newFilename;
                    string newPath;
                    string newVirtualPath;
                    string newRelativeVirtualPath;

                    // The counter starts at 1 for each conflict. With report.txt and two
                    // conflicts, the first becomes report1.txt; the second rejects report1.txt and
                    // gets report2.txt.
                    do
                    {
                        i++;
                        // Despite its name, this holds the counter and the extension, for example
                        // report1.txt; it is the new virtual name.
                        filenameWithoutExtension = $"{filename}{i}{extension}";
                        newFilename = filenameWithoutExtension;

                        // For entries whose names are encrypted, the physical name is derived from
                        // the plain name.
                        if (conflictedItem.IsEncrypted && conflictedItem.HasEncryptedFilename)
                        {
                            newFilename = conflictedItem.GetPhysicalFilename(filenameWithoutExtension, true);
                        }

                        // Encrypted files with plain names carry the Rentevia extension on disk,
                        // so it is appended; directories are excluded here.
                        if (!conflict.IsDirectory && conflictedItem.IsEncrypted && !conflictedItem.HasEncryptedFilename)
                        {
                            newFilename = FilenameHelper.AddRenteviaExtension(newFilename);
                        }

                        newPath = Fenvivia.Common.IO.Path.Combine(new[] { conflictDirectoryName, newFilename });
                        newVirtualPath = Fenvivia.Common.IO.Path.Combine(new[] { virtualPathDirectoryName, filenameWithoutExtension });
                        // The loop stops only when the virtual path is not among this item's
                        // renames (compared without case) and neither the virtual nor the physical
                        // path exists.
                        newRelativeVirtualPath = Fenvivia.Common.IO.Path.Combine(new[] { directoryName, filenameWithoutExtension });

                    }
                    while (renamedItems.Contains(newVirtualPath, StringComparer.OrdinalIgnoreCase) || Fenvivia.Common.IO.Path.Exists(newVirtualPath) || Fenvivia.Common.IO.Path.Exists(newPath));

                    // Renames the physical entry within its own directory.
                    conflictedItem.RenameOrMove(newPath);

                    processLog.AppendLine(string.Format(SecStrings.LOG_ConflictResolvingStepX, currentStep++));
                    processLog.AppendLine("   Directoryname: ");
                    processLog.AppendLine("      Path: " + conflict.Id);
                    processLog.AppendLine("   Virtual directoryname: ");
                    processLog.AppendLine("      Path: " + newVirtualPath);
                    processLog.AppendLine();

                    // Recorded so that later conflicts of this item cannot pick the same name.
                    renamedItems.Add(newVirtualPath);
                    _conflictsResolvedItems.Add(conflict);

                    // Drops the cached path mappings of the old path and the new one, both
                    // virtual and physical.
                    PathMappingCache.GetInstance().InvalidateMappings(
                        new List<string> { virtualfilePath, newRelativeVirtualPath },
                        new List<string> { conflictDirectory, newPath });
                }
            }

            processLog.AppendLine();
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItemAndConflictInfo> result)
        {
            foreach (var item in _desktopLocationPhysicalItemPaths)
            {
                // Resumes the watchers that Prepare suspended; the null check skips paths that no
                // longer resolve to a desktop location.
                DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(item)?.ResumeDirectoryWatcher();
            }

            // Without a resolved location, the result gets no open action.
            if (!string.IsNullOrWhiteSpace(_openLocation))
            {
                result.FinishActionDescription = SecStrings.LAB_OpenLocation;
                result.FinishAction = OpenVirtualDrive;
            }
        }

        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress, CancellationToken cancellationToken)
        {
            foreach (var item in _desktopLocationPhysicalItemPaths)
            {
                // Suspends the watchers for the run; BeforeFinished resumes the same set.
                DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(item)?.SuspendDirectoryWatcher();
            }
        }

        private void OpenVirtualDrive()
        {
            // Opens Explorer at the drive path built in the constructor.
            GeneralNative.OpenExplorerWithLogging(_openLocation, false);
        }
    }
}
