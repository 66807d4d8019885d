/*
 * Holds per-file data for a CBFS Connect virtual file as a subclass of CBFileInfo. Its overridden
 * properties read the volume, delete flag, user context pointer and file name from private fields.
 * Only the context and the name can change after construction.
 */
using CBFS_Connect;
using System;

namespace Rentevia.Desktop.Services.Storage.RenteviaEncryptor.Windows.RenteviaEncryptorEngine
{
    internal sealed class VirtualFileInfo : CBFileInfo
    {
        private readonly bool _DeleteFile;
        private IntPtr _UserContext;
        private string _FileName;
        private readonly CBFSConnect _Volume;


        public VirtualFileInfo() : base()
        {

        }

        public override CBFSConnect Volume
        {
            get
            {
                return _Volume;
            }
        }

        public override bool DeleteFile
        {
            get
            {
                return _DeleteFile;
            }
        }

        /// <summary>
        /// Stores and returns the pointer exactly as given, with no allocation or release here, so
        /// any memory behind it is managed elsewhere.
        /// </summary>
        public override IntPtr UserContext
        {
            get
            {
                return _UserContext;
            }

            set
            {
                _UserContext = value;
            }
        }

        /// <summary>
        /// Accepts any string, including null, without checks.
        /// </summary>
        public override string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
    }
}
