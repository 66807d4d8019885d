namespace Fenvivia.Common
{
    /// <summary>
    /// An object that hands out a copy of itself as the requested type.
    /// </summary>
    public interface ICopyable
    {
        T DeepCopy<T>() where T : class;
    }
}
