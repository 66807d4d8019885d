namespace Fenvivia.Common.Dao
{
    /// <summary>
    /// Stores the linked cloud accounts (mobile locations).
    /// </summary>
    public interface IMobileLocationDao
    {
    }
}
