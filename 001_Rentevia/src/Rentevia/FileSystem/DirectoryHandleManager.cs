namespace Rentevia.FileSystem
{
    /// <summary>
    /// Keeps the drive's view of a folder in step with a change made outside the drive: the
    /// virtual path now stands for the physical path given, and nothing below it is known yet.
    /// </summary>
    public class DirectoryHandleManager
    {
        public static DirectoryHandleManager Instance { get; } = new DirectoryHandleManager();

        public void UpdateDirectoryHandle(string virtualPath, string physicalPath)
        {
            var cache = PathComponentCache.GetInstance();
            cache.Remove(virtualPath);
            cache.TryAddToComponents(physicalPath, virtualPath);
        }
    }
}
