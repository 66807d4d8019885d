using System;
using callback.CBFSConnect;

namespace Rentevia.FileSystem
{
    /// <summary>Whether the driver can name the process a request comes from.</summary>
    public enum ProcessAccess
    {
        None,
        Originator
    }

    public static class ProcessAccessExtensions
    {
        public static bool HasOriginator(this ProcessAccess access) => access == ProcessAccess.Originator;
    }

    /// <summary>One request of the driver, as far as the process that made it can be told from it.</summary>
    public abstract class CbfsRequest
    {
        public abstract CBFileInfo GetFileInfo();

        public abstract CBEnumerationInfo GetEnumerationInfo();

        public abstract Cbfs GetCbfs();

        public abstract ProcessAccess GetProcessAccess();
    }

    /// <summary>
    /// The data of one driver callback: the file, handle, directory and enumeration contexts come
    /// in as the driver keeps them, are handed to the file system as info objects it may change,
    /// and go back to the driver from there.
    /// </summary>
    public class CbfsEventParams : CbfsRequest
    {
        private readonly Cbfs _sender;
        private CBFileInfo _fileInfo;
        private CBHandleInfo _handleInfo;
        private CBEnumerationInfo _enumerationInfo;

        public CbfsEventParams(object sender, Callback opcode, string fileName)
        {
            _sender = sender as Cbfs;
            Opcode = opcode;
            FileName = fileName;
            _fileInfo = new CBFileInfo(fileName, IntPtr.Zero);
            _handleInfo = new CBHandleInfo(0, IntPtr.Zero);
            _enumerationInfo = new CBEnumerationInfo(IntPtr.Zero);
        }

        public Callback Opcode { get; }

        public string FileName { get; }

        public long HandleInfo => _handleInfo.HandleInfo;

        public CbfsEventParams WithFileContext(IntPtr fileContext)
        {
            _fileInfo.UserContext = fileContext;
            return this;
        }

        /// <summary>For a directory request the directory's context is its file context.</summary>
        public CbfsEventParams WithDirectoryContext(IntPtr directoryContext) => WithFileContext(directoryContext);

        public CbfsEventParams WithHandleContext(IntPtr handleContext, long handleInfo)
        {
            _handleInfo = new CBHandleInfo(handleInfo, handleContext);
            return this;
        }

        public CbfsEventParams WithEnumerationContext(IntPtr enumerationContext)
        {
            _enumerationInfo.UserContext = enumerationContext;
            return this;
        }

        public CBFileInfo GetCbfsFileInfo() => _fileInfo;

        public CBHandleInfo GetCbfsHandleInfo() => _handleInfo;

        public CBEnumerationInfo GetCbfsFileInfoForEnumeration() => _enumerationInfo;

        public IntPtr GetUpdatedFileContext() => _fileInfo.UserContext;

        public IntPtr GetUpdatedDirectoryContext() => _fileInfo.UserContext;

        public IntPtr GetUpdatedHandleContext() => _handleInfo.UserContext;

        public IntPtr GetUpdatedEnumerationContext() => _enumerationInfo.UserContext;

        public string GetHandleContextAsHexNumber() => _handleInfo.UserContext.ToString("X");

        public override CBFileInfo GetFileInfo() => _fileInfo;

        public override CBEnumerationInfo GetEnumerationInfo() => _enumerationInfo;

        public override Cbfs GetCbfs() => _sender;

        public override ProcessAccess GetProcessAccess() => _sender != null && Opcode.ShouldLogProcessName() ? ProcessAccess.Originator : ProcessAccess.None;
    }
}
