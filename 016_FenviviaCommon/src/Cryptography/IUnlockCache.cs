/*
 * Contract for a string key-value store supporting presence checks, lookups and writes.
 */
namespace Fenvivia.Common.Cryptography
{
    public interface IUnlockCache
    {
        bool Contains(string key);
        bool TryGet(string key, out string value);
        void Put(string key, string value);
    }
}
