/*
 * Subclasses the CallbackFS handle info, backing its creation disposition and user context with
 * private fields that debugger views hide.
 */
using System;
using System.Diagnostics;

namespace Rentevia.FileSystem
{
    internal class SecCbFsHandleInfo : CallbackFS.CbFsHandleInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly uint mCreateDisposition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IntPtr mUserContext;

        public override uint CreateDisposition { get { return this.mCreateDisposition; } }

        /// <summary>
        /// The getter returns the same pointer the setter last stored, without reading or changing
        /// it.
        /// </summary>
        public override IntPtr UserContext { get { return this.mUserContext; } set { this.mUserContext = value; } }
    }
}
