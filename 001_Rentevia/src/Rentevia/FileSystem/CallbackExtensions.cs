namespace Rentevia.FileSystem
{
    /// <summary>How each driver callback is handled.</summary>
    public static class CallbackExtensions
    {
        /// <summary>Requests that an application makes, so the driver can name its process.</summary>
        public static bool ShouldLogProcessName(this Callback callback)
        {
            switch (callback)
            {
                case Callback.Mount:
                case Callback.Unmount:
                case Callback.GetVolumeLabel:
                case Callback.SetVolumeLabel:
                case Callback.GetVolumeId:
                case Callback.GetVolumeSize:
                case Callback.OnEjectStorage:
                case Callback.CloseFile:
                case Callback.CloseDirectoryEnumeration:
                case Callback.CloseNamedStreamsEnumeration:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>Requests that reach the items in the locations, and so are the user's only.</summary>
        public static bool IsAccessingUserData(this Callback callback)
        {
            return callback.ShouldLogProcessName() && callback != Callback.FlushFile && callback != Callback.CleanupFile;
        }

        /// <summary>
        /// Requests run on the driver's thread itself: reads and writes, which may hand a retry to
        /// the runner while the driver waits for them.
        /// </summary>
        public static bool IsRunningInSyncContext(this Callback callback)
        {
            return callback == Callback.ReadFile || callback == Callback.WriteFile;
        }
    }
}
