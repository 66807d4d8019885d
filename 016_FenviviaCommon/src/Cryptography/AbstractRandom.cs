namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Platform source of random bytes behind <see cref="Random"/>.
    /// </summary>
    public abstract class AbstractRandom
    {
        public abstract byte[] GetBytes(int length);
    }
}
