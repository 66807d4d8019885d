/*
 * Encrypts or decrypts one byte range per call with AES, writing into a caller-supplied output
 * buffer and returning the number of bytes written. Each instance takes a SymmetricAlgorithm from
 * a static cache keyed by key size, cipher mode and padding. Crypt uses that algorithm's mode to
 * pick a path: CFB goes through a BouncyCastle cipher while the flag is on, and every other mode
 * uses .NET encryptors or decryptors. Each call builds a fresh cipher from Key and Iv, so no
 * chaining state carries over from one call to the next.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using CipherMode = Fenvivia.Common.Cryptography.CipherMode;
using CryptoStreamMode = Fenvivia.Common.Cryptography.CryptoStreamMode;
using PaddingMode = Fenvivia.Common.Cryptography.PaddingMode;

namespace Rentevia.Desktop
{
    internal sealed class AesTransform : AesCryptoBase
    {
        /// <summary>
        /// Shared by every instance. The cached algorithm only holds settings, and the key and IV
        /// are passed in on each call, so instances with different keys can share one entry.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<int, CipherMode, PaddingMode>, SymmetricAlgorithm> Algorithms =
            new ConcurrentDictionary<Tuple<int, CipherMode, PaddingMode>, SymmetricAlgorithm>();

        private readonly SymmetricAlgorithm _algorithm;

        /// <summary>
        /// True by default, which sends CFB through BouncyCastle until
        /// SetBouncyCastleCfbEnabled(false) is called.
        /// </summary>
        private bool _useBouncyCastleForCfb = true;

        public AesTransform(IAesKey key, CipherMode cipherMode = CipherMode.CBC, PaddingMode paddingMode = PaddingMode.PKCS7)
            : base(key, cipherMode, paddingMode)
        {
            var algorithmKey = new Tuple<int, CipherMode, PaddingMode>(key.KeySize, cipherMode, paddingMode);
            // GetOrAdd may run the factory more than once when instances are created at the same
            // time, but only one result is stored and returned to all callers.
            _algorithm = Algorithms.GetOrAdd(algorithmKey, _ => CreateAlgorithm(key, cipherMode, paddingMode));
        }

        private bool IsBouncyCastleCfbEnabled()
        {
            return _useBouncyCastleForCfb;
        }

        protected void SetBouncyCastleCfbEnabled(bool enabled)
        {
            _useBouncyCastleForCfb = enabled;
        }

        public override int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int count, CryptoStreamMode mode)
        {
            try
            {
                int written = 0;
                // The test reads the mode of the cached algorithm, which CreateAlgorithm set from
                // the constructor's cipherMode.
                if (IsBouncyCastleCfbEnabled() && _algorithm.Mode == System.Security.Cryptography.CipherMode.CFB)
                {
                    var parameters = new ParametersWithIV(new KeyParameter(Key.ForEncryption), Iv);
                    // A 128-bit feedback size means full 16-byte segments, which matches the
                    // FeedbackSize that CreateAlgorithm sets for the .NET path.
                    var cipher = new BufferedBlockCipher(new CfbBlockCipher(new AesEngine(), 128));
                    if (mode == CryptoStreamMode.Write)
                    {
                        cipher.Init(true, parameters);
                        written = cipher.ProcessBytes(input, inputOffset, count, output, outputOffset);
                        // ProcessBytes writes what it can and DoFinal flushes the buffered rest
                        // after it, so written is the sum of both.
                        written += cipher.DoFinal(output, outputOffset + written);
                    }
                    else
                    {
                        cipher.Init(false, parameters);
                        written = cipher.ProcessBytes(input, inputOffset, count, output, outputOffset);
                        written += cipher.DoFinal(output, outputOffset + written);
                    }
                }
                else if (mode == CryptoStreamMode.Write)
                {
                    var encryptor = _algorithm.CreateEncryptor(Key.ForEncryption, Iv);
                    // Rounds down to whole blocks. For example, count 37 with 16-byte blocks gives
                    // 32 for TransformBlock and 5 bytes for TransformFinalBlock. With PKCS7 that
                    // final block pads to 16, so 48 bytes are written in total.
                    int fullBlockBytes = count / encryptor.InputBlockSize * encryptor.InputBlockSize;
                    if (fullBlockBytes > 0)
                    {
                        written = encryptor.TransformBlock(input, inputOffset, fullBlockBytes, output, outputOffset);
                    }

                    var finalBlock = encryptor.TransformFinalBlock(input, inputOffset + fullBlockBytes, count - fullBlockBytes);
                    // TransformFinalBlock returns a new array, so it is copied to the spot just
                    // after the bytes TransformBlock wrote.
                    CommonUtils.CopyByteArrayTo(finalBlock, 0, finalBlock.Length, output, outputOffset + written);
                    written += finalBlock.Length;
                }
                else
                {
                    var decryptor = _algorithm.CreateDecryptor(Key.ForEncryption, Iv);
                    // Rounds up to whole blocks. For example, count 20 gives blockCount 2 and
                    // blockBytes 32, so input must hold 32 bytes from inputOffset.
                    int blockCount = count / decryptor.InputBlockSize;
                    if (count % decryptor.InputBlockSize > 0)
                    {
                        blockCount++;
                    }

                    int blockBytes = blockCount * decryptor.InputBlockSize;
                    // Without padding, output is exactly blockBytes. Otherwise TransformFinalBlock
                    // strips the padding, so plain.Length can be smaller than blockBytes, and a
                    // bad pad throws.
                    if (_algorithm.Padding == System.Security.Cryptography.PaddingMode.None)
                    {
                        written = decryptor.TransformBlock(input, inputOffset, blockBytes, output, outputOffset);
                    }
                    else
                    {
                        var plain = decryptor.TransformFinalBlock(input, inputOffset, blockBytes);
                        CommonUtils.CopyByteArrayTo(plain, 0, plain.Length, output, outputOffset);
                        written = plain.Length;
                    }
                }

                return written;
            }
            catch (CryptographicException e)
            {
                // An exception with this HResult is rethrown unchanged, and every other
                // CryptographicException becomes InvalidPaddingException. BouncyCastle's own
                // exceptions are not of this type and are not caught here.
                if (e.HResult == -2146893819)
                {
                    throw;
                }

                throw new InvalidPaddingException();
            }
        }

        /// <summary>
        /// Nothing to release here; the algorithm belongs to the static cache and other instances
        /// still use it.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// The casts carry the numeric enum value over, so the Fenvivia enum members have to line
        /// up with the System.Security.Cryptography ones. No key or IV is set, because those arrive
        /// with each CreateEncryptor or CreateDecryptor call.
        /// </summary>
        private static SymmetricAlgorithm CreateAlgorithm(IAesKey key, CipherMode cipherMode, PaddingMode paddingMode)
        {
            return new AesCryptoServiceProvider
            {
                KeySize = key.KeySize,
                Mode = (System.Security.Cryptography.CipherMode)cipherMode,
                Padding = (System.Security.Cryptography.PaddingMode)paddingMode,
                FeedbackSize = 128
            };
        }
    }
}
