using System.Linq;

namespace Fenvivia.Common.Cache
{
    /// <summary>
    /// A key made of several parts; two keys are equal when their parts give the same text.
    /// </summary>
    public sealed class CacheKey
    {
        private readonly string _key;

        private CacheKey(string key)
        {
            _key = key;
        }

        public static CacheKey From(params object[] parts)
        {
            return new CacheKey(string.Join("|", parts.Select(p => p?.ToString() ?? string.Empty)));
        }

        public override bool Equals(object obj) => obj is CacheKey other && other._key == _key;

        public override int GetHashCode() => _key.GetHashCode();

        public override string ToString() => _key;
    }
}
