/*
 * Resolves any path to the mount point of the volume that holds it and reads that volume's
 * information once, during construction, through the AlphaFS library. Each property then forwards
 * to that one stored object. If the mount point cannot be resolved, the constructor throws and no
 * instance is created.
 */
using System.ComponentModel;
using System.Text;

namespace Rentevia.Desktop.IO
{
    public class VolumeInfo
    {
        /// <summary>
        /// Assigned only in the constructor and never reassigned, so it is non-null once
        /// construction succeeds.
        /// </summary>
        private readonly Alphaleonis.Win32.Filesystem.VolumeInfo ui;

        public VolumeInfo(string path)
        {
            // Receives the mount point of the volume containing the path; for example, a file path
            // under C:\Users yields C:\. The buffer's capacity is passed as the most characters
            // the native call may write.
            var volumeMountPottBuffer = new StringBuilder(261);
            var succeeded = Alphaleonis.Win32.Filesystem.NativeMethods.GetVolumePathNameW(path, volumeMountPottBuffer, (uint)volumeMountPottBuffer.Capacity);

            if (!succeeded)
            {
                // Thrown before ui is set, so no half-built instance escapes; the parameterless
                // constructor takes the thread's last Win32 error code.
                throw new Win32Exception();
            }

            // The query uses the resolved mount point rather than the caller's path, so a file or
            // subfolder path works as input.
            ui = Alphaleonis.Win32.Filesystem.Volume.GetVolumeInformation(volumeMountPottBuffer.ToString());
        }

        public string Name
        {
            get
            {
                return ui.Name;
            }
        }

        public long SerialNumber
        {
            get
            {
                return ui.SerialNumber;
            }
        }

        public bool SupportsDiskQuotas
        {
            get
            {
                return ui.SupportsDiskQuotas;
            }
        }

        public bool IsCompressed
        {
            get
            {
                return ui.IsCompressed;
            }
        }

        public bool SupportsUnicodeFileNames
        {
            get
            {
                return ui.SupportsUnicodeFileNames;
            }
        }

        public bool SupportsSparseFiles
        {
            get
            {
                return ui.SupportsSparseFiles;
            }
        }

        public bool SupportsReparsePoints
        {
            get
            {
                return ui.SupportsReparsePoints;
            }
        }

        /// <summary>
        /// Limit for a single name component on this volume, not for a whole path.
        /// </summary>
        public int MaximumComponentLength
        {
            get
            {
                return ui.MaximumComponentLength;
            }
        }

        public bool SupportsObjectIdentifiers
        {
            get
            {
                return ui.SupportsObjectIdentifiers;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return ui.IsReadOnly;
            }
        }

        public bool HasPersistentAccessControlLists
        {
            get
            {
                return ui.HasPersistentAccessControlLists;
            }
        }

        public bool SupportsNamedStreams
        {
            get
            {
                return ui.SupportsNamedStreams;
            }
        }

        public bool SupportsFileCompression
        {
            get
            {
                return ui.SupportsFileCompression;
            }
        }

        public bool SupportsCaseSensitiveFileNames
        {
            get
            {
                return ui.SupportsCaseSensitiveFileNames;
            }
        }

        public bool PreservesCase
        {
            get
            {
                return ui.PreservesCase;
            }
        }

        public bool SupportsEncryption
        {
            get
            {
                return ui.SupportsEncryption;
            }
        }

        /// <summary>
        /// Name of the file system as reported for the mount point, such as NTFS.
        /// </summary>
        public string FileSystemName
        {
            get
            {
                return ui.FileSystemName;
            }
        }
    }
}
