/*
 * Opens files through the cache-aware base implementation and turns a COM open failure with code
 * 0x780 on a path marked as a reparse point into a ReparsePointException. Open catches that
 * exception and runs the same open once more through TaskHelper.ExecuteOnNewTask.
 */
using System.Runtime.InteropServices;
using Rentevia.Desktop.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Net45.Helpers;

namespace Rentevia.Desktop.IO
{
    public class ReparsePointAwareFileImpl : CacheAwareFileImpl
    {
        public override FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            try
            {
                return this.OpenInternal(path, mode, rights, share, flags, attributes);
            }
            catch (ReparsePointException)
            {
                // A failure of this second attempt is not caught here, so no further retry
                // happens.
                return TaskHelper.ExecuteOnNewTask(0, ct => OpenInternal(path, mode, rights, share, flags, attributes));
            }
        }

        private FileStream OpenInternal(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            try
            {
                return base.Open(path, mode, rights, share, flags, attributes);
            }
            catch (COMException ex)
            {
                const uint ERROR_CANT_ACCESS_FILE = 0x780;
                // Every other COM error code is rethrown unchanged.
                if (NativeMethods.GetCodeFromException(ex) != ERROR_CANT_ACCESS_FILE)
                {
                    throw;
                }

                // Invalidation goes through the registered File.Implementation, which need not be
                // this instance, and is skipped unless it is cache-aware.
                if (File.Implementation is CacheAwareFileImpl)
                {
                    // invalidate, just in case!
                    ((CacheAwareFileImpl)File.Implementation).Invalidate(FileCacheItemInvalidatedReason.FileUpdated, path);
                }

                var info = this.GetFileSystemEntryInfo(path);
                // The original COMException becomes the inner exception; paths without the reparse
                // point attribute fall through and rethrow it.
                if (((FileAttributes)info.Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
                {
                    throw new ReparsePointException(Crypt5.Core.L10n.Get(Crypt5.Core.L10n.Key.Error_ReparsePoint), ex);
                }

                throw;
            }
        }
    }
}
