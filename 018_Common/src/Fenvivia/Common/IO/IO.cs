using System.IO;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using ErrorEventArgs = System.IO.ErrorEventArgs;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Numeric values are explicit, so existing members should keep their numbers when new reasons
    /// are added.
    /// </summary>
    public enum FileCacheItemInvalidatedReason
    {
        /// <summary>The attributes of the file or directory was changed.</summary>
        AttributesChanged = 0,
        /// <summary>The cache or file system provider was enabled.</summary>
        Enabled = 1,
        /// <summary>The cache or file system provider was disabled.</summary>
        Disabled = 2,
        /// <summary>The content of a file was changed.</summary>
        FileContentChanged = 3,
        /// <summary>A file was flushed after being written to.</summary>
        FileFlushed = 4,
        /// <summary>The length of a file was changed.</summary>
        FileLengthChanged = 5,
        /// <summary>The file system item was changed.</summary>
        ItemChanged = 6,
        /// <summary>The file system item was copied.</summary>
        ItemCopied = 7,
        /// <summary>The file system item was created.</summary>
        ItemCreated = 8,
        /// <summary>The file system item was deleted.</summary>
        ItemDeleted = 9,
        /// <summary>The file system item was moved.</summary>
        ItemMoved = 10,
        /// <summary>The timestamp of a file or directory was changed.</summary>
        TimesChanged = 11,
    }

    /// <summary>
    /// Receives notice when cached file entries become stale, either one item at a time with its
    /// reason, or the whole cache at once.
    /// </summary>
    public interface IFileCacheDelegate : IFileCacheHelperDelegate
    {
        /// <summary>
        /// Called when an item was invalidated in the cache.
        /// </summary>
        /// <param name="args">File cache item invalidation arguments</param>
        void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args);
        /// <summary>
        /// Called when the whole cache is invalidated rather than a single item.
        /// </summary>
        void OnInvalidated();
    }

}
