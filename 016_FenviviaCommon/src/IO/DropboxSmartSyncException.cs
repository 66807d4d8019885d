using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// The base for all errors about files the sync service holds back. As an IOException, callers
    /// catching IOException also catch these.
    /// </summary>
    public abstract class DropboxSmartSyncException : IOException
    {
        #region Constructors

        /// <summary>
        /// Every constructor sets the same HResult. Code that maps file error codes can then match
        /// any subclass by HResult alone.
        /// </summary>
        public DropboxSmartSyncException()
        {
            // HResult needs to set the correct error code when translating a file error code to an exception
            this.HResult = unchecked((int)0x80070780);
        }

        public DropboxSmartSyncException(string message) : base(message)
        {
            // HResult needs to set the correct error code when translating a file error code to an exception
            this.HResult = unchecked((int)0x80070780);
        }

        public DropboxSmartSyncException(string message, Exception innerException) : base(message, innerException)
        {
            // HResult needs to set the correct error code when translating a file error code to an exception
            this.HResult = unchecked((int)0x80070780);
        }

        #endregion
    }
}
