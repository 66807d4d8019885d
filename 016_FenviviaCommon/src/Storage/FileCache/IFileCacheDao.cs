namespace Fenvivia.Common.Storage.FileCache
{
    /// <summary>
    /// A cache of downloaded files, each stored under an id with its local path and size.
    /// </summary>
    public interface IFileCacheDao
    {
        long CurrentSize { get; }

        long MaxSize { get; set; }

        void Insert(string id, string filePath, long fileSize);

        bool Remove(string id);

        void Invalidate();

        void Reset();

        string GetFilePath(string id);
    }
}
