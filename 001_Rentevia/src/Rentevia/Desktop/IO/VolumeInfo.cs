/*
 * Exposes file-system properties of the volume that contains a given path. The constructor
 * resolves the path to its volume mount point with GetVolumePathNameW and queries that volume
 * once. Every property then reads from that single snapshot, so later changes to the volume are
 * not reflected.
 */
using Alphaleonis.Win32.Filesystem;
using System;
using System.ComponentModel;
using System.Text;

namespace Rentevia.Desktop.IO
{
    public class VolumeInfo
    {
        private readonly Alphaleonis.Win32.Filesystem.VolumeInfo _volumeInfo;

        public VolumeInfo(string path)
        {
            // The buffer's capacity is passed to the native call as the maximum number of
            // characters it may write.
            var volumeNameBuffer = new StringBuilder(261);

            if (!Alphaleonis.Win32.Filesystem.NativeMethods.GetVolumePathNameW(path, volumeNameBuffer, (uint)volumeNameBuffer.Capacity))
            {
                // The parameterless Win32Exception takes its code and message from the last Win32
                // error.
                throw new Win32Exception();
            }

            // Queries the mount point rather than the original path, so any path on the volume
            // yields the same information.
            _volumeInfo = Volume.GetVolumeInformation(volumeNameBuffer.ToString());
        }

        public string Name
        {
            get { return _volumeInfo.Name; }
        }

        public Int64 SerialNumber
        {
            get { return _volumeInfo.SerialNumber; }
        }

        public bool SupportsDiskQuotas
        {
            get { return _volumeInfo.SupportsDiskQuotas; }
        }

        public bool IsCompressed
        {
            get { return _volumeInfo.IsCompressed; }
        }

        public bool SupportsUnicodeFileNames
        {
            get { return _volumeInfo.SupportsUnicodeFileNames; }
        }

        public bool SupportsSparseFiles
        {
            get { return _volumeInfo.SupportsSparseFiles; }
        }

        public bool SupportsReparsePoints
        {
            get { return _volumeInfo.SupportsReparsePoints; }
        }

        public Int32 MaximumComponentLength
        {
            get { return _volumeInfo.MaximumComponentLength; }
        }

        public bool SupportsObjectIdentifiers
        {
            get { return _volumeInfo.SupportsObjectIdentifiers; }
        }

        public bool IsReadOnly
        {
            get { return _volumeInfo.IsReadOnly; }
        }

        public bool HasPersistentAccessControlLists
        {
            get { return _volumeInfo.HasPersistentAccessControlLists; }
        }

        public bool SupportsNamedStreams
        {
            get { return _volumeInfo.SupportsNamedStreams; }
        }

        public bool SupportsFileCompression
        {
            get { return _volumeInfo.SupportsFileCompression; }
        }

        public bool SupportsCaseSensitiveFileNames
        {
            get { return _volumeInfo.SupportsCaseSensitiveFileNames; }
        }

        public bool PreservesCase
        {
            get { return _volumeInfo.PreservesCase; }
        }

        public bool SupportsEncryption
        {
            get { return _volumeInfo.SupportsEncryption; }
        }

        public string FileSystemName
        {
            get { return _volumeInfo.FileSystemName; }
        }
    }
}
