namespace Fenvivia.Common
{
    /// <summary>
    /// Implemented by settings and caches that can discard all of their state at once.
    /// </summary>
    public interface IResettable
    {
        void Reset();
    }
}
