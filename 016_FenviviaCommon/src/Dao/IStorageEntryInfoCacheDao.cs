namespace Fenvivia.Common.Dao
{
    /// <summary>
    /// Caches storage entry infos.
    /// </summary>
    public interface IStorageEntryInfoCacheDao
    {
    }
}
