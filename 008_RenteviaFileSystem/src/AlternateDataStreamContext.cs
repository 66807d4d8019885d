using Microsoft.Win32.SafeHandles;
using System;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Alternate Data Stream Context
    /// </summary>
    public class AlternateDataStreamContext
    {
        /// <summary>
        /// OpenHandle
        /// </summary>
        public SafeFileHandle HFile;

        /// <summary>
        /// IntPtr Context
        /// </summary>
        public IntPtr Context;

        /// <summary>
        /// AlternateDataStreamContext
        /// </summary>
        /// <param name="value"></param>
        public AlternateDataStreamContext(SafeFileHandle value)
        {
            // The handle is stored as given, with no check, so a null or already closed handle is
            // kept unchanged.
            HFile = value;
            // Context starts at IntPtr.Zero and keeps that value until a caller assigns it.
            Context = IntPtr.Zero;
        }
    }
}
