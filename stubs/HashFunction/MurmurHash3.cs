// Stands in for the package System.Data.HashFunction.MurmurHash (not served): the factory, the
// configuration and the hash value that HashUtilsImpl calls. The hashing itself is handed on to the
// served package HashDepot (MurmurHash3, x64 variant, 128 bits).
using System;

namespace System.Data.HashFunction.MurmurHash
{
    public class MurmurHash3Config
    {
        public int HashSizeInBits { get; set; }

        public uint Seed { get; set; }
    }

    public interface IHashValue
    {
        byte[] Hash { get; }
    }

    public interface IMurmurHash3
    {
        IHashValue ComputeHash(byte[] data);
    }

    public class MurmurHash3Factory
    {
        public static MurmurHash3Factory Instance { get; } = new MurmurHash3Factory();

        public IMurmurHash3 Create(MurmurHash3Config config) => new MurmurHash3(config);

        private sealed class MurmurHash3 : IMurmurHash3
        {
            private readonly MurmurHash3Config _config;

            public MurmurHash3(MurmurHash3Config config)
            {
                _config = config;
            }

            public IHashValue ComputeHash(byte[] data)
            {
                if (_config.HashSizeInBits != 128)
                {
                    throw new ArgumentOutOfRangeException(nameof(_config.HashSizeInBits));
                }

                return new HashValue(HashDepot.MurmurHash3.Hash128(data, _config.Seed));
            }
        }

        private sealed class HashValue : IHashValue
        {
            public HashValue(byte[] hash)
            {
                Hash = hash;
            }

            public byte[] Hash { get; }
        }
    }
}
