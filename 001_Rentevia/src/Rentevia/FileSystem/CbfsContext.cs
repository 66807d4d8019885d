/*
 * Base for context objects passed around as IntPtr values through GCHandle. GetIntPtr keeps the
 * object alive behind a new handle, GetContextFromIntPtr turns a pointer back into the object, and
 * GetFreedZeroIntPtr releases the handle. Each pointer from GetIntPtr needs one matching release
 * before the object can be collected.
 */
using System;
using System.Runtime.InteropServices;

namespace Rentevia.FileSystem
{
    public abstract class CbfsContext
    {
        protected CbfsContext()
        {
        }

        /// <summary>Creates an IntPtr for the current context.</summary>
        public IntPtr GetIntPtr()
        {
            // Each call allocates a separate handle, so two calls give two pointers that must both
            // be freed.
            return GCHandle.ToIntPtr(GCHandle.Alloc(this));
        }

        /// <summary>Tries to get a filecontext from the current intPtr.</summary>
        public static CbfsContext GetContextFromIntPtr(IntPtr value)
        {
            if (value == IntPtr.Zero)
            {
                return null;
            }

            // Throws InvalidCastException if the handle's target is not a CbfsContext.
            return (CbfsContext) GCHandle.FromIntPtr(value).Target;
        }

        /// <summary>
        /// Returns IntPtr.Zero so a caller can free and clear its stored pointer in one assignment.
        /// ptr must not be zero.
        /// </summary>
        public static IntPtr GetFreedZeroIntPtr(IntPtr ptr)
        {
            if (GCHandle.FromIntPtr(ptr).IsAllocated)
            {
                GCHandle.FromIntPtr(ptr).Free();
            }

            return IntPtr.Zero;
        }
    }
}
