/*
 * Wraps a single Volume behind the IFileSystemService interface and sets up the CBFSConnect
 * library during construction. The Volume is built once in the constructor, and CreateVolume hands
 * back that same instance, so mount, permission, path and encryption calls all act on shared
 * state. Most methods forward straight to that volume. GetPermissionIds and RemovePermission do
 * work of their own: one resolves ids through the current user, the other filters a key-holder
 * list before handing it to the volume. WriteCfbsInfo is static and only queries and logs driver
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.IO;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using CBFS_Connect;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.FileSystem
{
    public class FileSystemService : IFileSystemService
    {
        private readonly RenteviaCore _core;
        private readonly Volume _volume;

        public FileSystemService(RenteviaCore core, IFileSystemDelegate @delegate)
        {
            _core = core;
            // The volume is created before the library setup below, so it exists even when that
            // setup throws.
            _volume = new Volume(core, @delegate);
            // Failures in registration or initialization are logged and swallowed, so the
            // constructor never throws for them.
            try
            {
                CBFSConnect.SetRegistrationKey("YOUR-CBFS-REGISTRATION-KEY");
                CBFSConnect.Initialize(Defaults.CBFSGuid);
            }
            catch (Exception ex)
            {
                Log.FileSystem.Error("Failed to load CBFSConnect.");
                Log.FileSystem.Error(ex);
            }
        }

        public AbstractVolume CreateVolume()
        {
            return _volume;
        }

        public void CreateFolderKey(string path)
        {
            // The directory object is opened and disposed at once, so any effect comes from
            // constructing it with FileMode.Create and these flags, not from using it.
            using (new SecDirectory(path, FileMode.Create, FileSystemRights.Read, FileShare.All, FileAttributes.Normal, true, true, true, _core))
            {
            }
        }

        public bool IsVolumeMounted
        {
            // Any MountState other than Mounted reads as false.
            get { return _volume.MountState == MountState.Mounted; }
        }

        public void MountVolume()
        {
            _volume.Mount();
        }

        public void UnmountVolume()
        {
            _volume.Unmount();
        }

        public static void WriteCfbsInfo()
        {
            // GetModuleStatus fills these locals by reference, and the zero and false starting
            // values remain only if the call leaves them untouched.
            var processState = new SERVICE_STATUS();
            int currentVersion = 0;
            int requestedVersion = 0;
            var availability = false;

            CBFSConnect.GetModuleStatus(Defaults.CBFSGuid, 0x2, ref availability, ref currentVersion, ref requestedVersion, ref processState);

            if (availability)
            {
                string strCallbackState;
                // Maps the reported state code to a label for the log, and any code not listed
                // falls through to the default label.
                switch (processState.currentState)
                {
                    case 5: strCallbackState = "CALLBACK_MISSING"; break;
                    case 6: strCallbackState = "CALLBACK_CORRUPTED"; break;
                    case 7: strCallbackState = "CALLBACK_IN_USE"; break;
                    case 4: strCallbackState = "NEED_DESIGNTIME_LICENSE"; break;
                    case 2: strCallbackState = "NEED_OBSOLETE_VERSION"; break;
                    case 3: strCallbackState = "NEED_SYSTEM_RESTART"; break;
                    case 1: strCallbackState = "NOT_REGISTERED"; break;
                    default: strCallbackState = "NOT_INSTALLED"; break;
                }

                // Each version int is split into its high and low 16-bit halves and printed as
                // high.low, so 0x00050003 logs as 5.3.
                Log.AppInfo.Info("CBFS driver information (current/requested driver version) .sys: {0}.{1} / {2}.{3} ({4})", currentVersion >> 16, currentVersion & 0xffff, requestedVersion >> 16, requestedVersion & 0xffff, strCallbackState);
            }
            else
            {
                Log.AppInfo.Info("CBFS driver not available.");
            }
        }

        public Dictionary<string, IKeyHolder> GetPermissionIds(string virtualPath, bool verifyAccess)
        {
            var found = new Dictionary<string, IKeyHolder>();

            var permissionIds = _volume.GetPermissionIds(virtualPath, verifyAccess);
            foreach (var permissionId in permissionIds)
            {
                // The cast throws InvalidCastException if the current user does not implement
                // IGroupMember, and the key holder returned by FindKeyHolder is stored without
                // checking.
                var kh = ((IGroupMember)_core.CurrentUser).FindKeyHolder(permissionId);

                // Dictionary.Add throws ArgumentException if the volume reports the same id twice,
                // which aborts the whole lookup.
                found.Add(permissionId, kh);
            }

            return found;
        }

        public void SetPermissions(string virtualPath, List<IKeyHolder> permissionKeyHolders)
        {
            _volume.SetPermissionForFile(virtualPath, permissionKeyHolders);
        }

        public void CreateEncryptedDirectory(string absoluteVirtualPath)
        {
            _volume.CreateEncryptedDirectory(absoluteVirtualPath);
        }

        public void CreatePlaintextDirectory(string absoluteVirtualPath)
        {
            _volume.CreatePlaintextDirectory(absoluteVirtualPath);
        }

        public List<IKeyHolder> RemovePermission(string virtualPath, string keyHolderIdToRemove, List<IKeyHolder> currentKeyHolders)
        {
            // Every entry with a matching Id is dropped, not just the first, and the caller's list
            // stays unmodified. An unknown id just re-applies the same set.
            var keyHoldersOnRemove = currentKeyHolders.Where(k => k.Id != keyHolderIdToRemove).ToList();
            SetPermissions(virtualPath, keyHoldersOnRemove);

            // Returns exactly the list that was applied, which can serve as the next
            // currentKeyHolders.
            return keyHoldersOnRemove;
        }

        public void EncryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            _volume.EncryptFile(absoluteVirtualSourcePath, absoluteVirtualDestinationPath, progress, cancellationToken);
        }

        public void DecryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            _volume.DecryptFile(absoluteVirtualSourcePath, absoluteVirtualDestinationPath, progress, cancellationToken);
        }

        public void DecryptFilename(string virtualPath)
        {
            _volume.DecryptFilename(virtualPath);
        }

        public void EncryptFilename(string virtualPath)
        {
            _volume.EncryptFilename(virtualPath);
        }

        public string GetPlainPath(string file)
        {
            var path = _volume.GetPath(file);
            return path;
        }

        public string GetVirtualPath(string file)
        {
            var path = _volume.GetVirtualPath(file);
            return path;
        }

        public bool IsEncryptedItem(string path)
        {
            // The path is first mapped to its plain location through the volume, and the
            // encryption check runs on that mapped path.
            var plainPath = _volume.GetPath(path);
            var encrypted = Encryption.EncryptionService.IsEncryptedItem(plainPath);

            return encrypted;
        }

        public bool IsFileNameEncrypted(string path)
        {
            var encrypted = _volume.IsFileNameEncrypted(path);
            return encrypted;
        }

        public bool IsCryptOperationReasonable(string virtualPath, bool encrypt)
        {
            var fileNameEncrypted = _volume.IsCryptOperationReasonable(virtualPath, encrypt);
            return fileNameEncrypted;
        }

        public void DeleteItem(string absoluteVirtualPath)
        {
            _volume.DeleteItem(absoluteVirtualPath);
        }

        public void CopyDirectoryProperties(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath)
        {
            _volume.CopyDirectoryProperties(absoluteVirtualSourcePath, absoluteVirtualDestinationPath);
        }
    }
}
