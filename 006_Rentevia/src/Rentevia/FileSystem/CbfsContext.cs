using System.Runtime.InteropServices;

namespace Rentevia.FileSystem
{
    /// <summary>
    ///     Base class for CBFS contexts. Just used to clarify things.
    /// </summary>
    public abstract class CbfsContext
    {
        /// <summary>
        ///     Returns a new <see cref="IntPtr" /> for this context. Remember to Free this one once you're done.
        /// </summary>
        /// <returns></returns>
        public System.IntPtr GetIntPtr()
        {
            // The handle keeps this context reachable while only the native side holds the
            // pointer; each call allocates a new handle, so every pointer returned must be freed
            // exactly once through GetFreedZeroIntPtr.
            var gch = GCHandle.Alloc(this);
            var ptr = GCHandle.ToIntPtr(gch);
            return ptr;
        }

        /// <summary>
        ///     Gets an instance of a context from a given <see cref="IntPtr" />.
        /// </summary>
        /// <param name="value"><see cref="IntPtr" /> to be parsed into a <see cref="CbfsContext" /></param>
        /// <returns></returns>
        public static CbfsContext GetContextFromIntPtr(System.IntPtr value)
        {
            // A zero pointer yields null rather than an exception, so callbacks without an
            // attached context get null back.
            var host = value != System.IntPtr.Zero
                ? (CbfsContext)GCHandle.FromIntPtr(value).Target
                : null;
            return host;
        }

        /// <summary>
        ///     Gets a freed Zero <see cref="IntPtr" />. <see cref="GCHandle" /> controlled freeing required.
        /// </summary>
        /// <param name="ptr"><see cref="IntPtr" /> which pins an object and is controlled by the GarbageCollector</param>
        /// <returns>Freed Zero <see cref="IntPtr" /></returns>
        public static System.IntPtr GetFreedZeroIntPtr(System.IntPtr ptr)
        {
            // The return value is meant to be assigned back to the caller's field, so the stale
            // pointer is not freed twice.
            if (System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr).IsAllocated)
                System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr).Free();
            return System.IntPtr.Zero;
        }
    }
}
