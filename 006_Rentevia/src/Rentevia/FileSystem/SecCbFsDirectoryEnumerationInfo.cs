/*
 * Subclasses the CallbackFS directory enumeration info so that its user context pointer is kept in
 * a private field that debugger views hide.
 */
using System;
using System.Diagnostics;

namespace Rentevia.FileSystem
{
    public class SecCbFsDirectoryEnumerationInfo : CallbackFS.CbFsDirectoryEnumerationInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IntPtr mUserContext;

        public override IntPtr UserContext { get { return this.mUserContext; } set { this.mUserContext = value; } }
    }
}
