/*
 * Reads, builds and writes the header that sits in front of encrypted file data. On disk the
 * header is a fixed-size raw part (lengths and a MAC), then a JSON core, then zero padding; the
 * JSON core holds the cipher settings, metadata and the file's AES key, encrypted once per key
 * holder. Create builds a header with a new or copied file key, Get parses one from a stream and
 * caches it, and Unlock recovers the AES key with a holder's RSA private key. Total header size is
 * rounded up to a multiple of a minimum length that grows with the file size. FileKey and RawPart
 * must be set before Write or before adding keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Rentevia.Common;
using Rentevia.Common.Tracing;
using Rentevia.Common.Types;
using Rentevia.Core;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IHeaders;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IUserManagment;
using Rentevia.Encryption.Keys;
using Newtonsoft.Json;

namespace Rentevia.Encryption.Headers
{
    /// <summary>
    /// The same fields are declared for data contract, XML and JSON serializers; the XML root
    /// element is named "rentevia".
    /// </summary>
    [XmlSerializerFormat]
    [DataContract]
    [XmlRoot("rentevia")]
    public class Header : IHeader
    {
        public Header()
        {
            // Only the key list is created here; FileKey, the IV and RawPart stay unset until
            // Initialize, Create or Get supply them.
            EncryptedFileKeys = new List<IEncryptedAesKeyWithKeyHolderAndType>();
        }

        /// <summary>
        /// Header lengths are rounded in steps of MinHeaderLength (4096); MaxHeaderLength (131072)
        /// is the step used for files of UpperHeaderLengthBarrier or more.
        /// </summary>
        public const int MinHeaderLength = 4096;
        public const int MaxHeaderLength = 131072;

        /// <summary>
        /// Between these two file sizes, the minimum header length is HeaderLengthRatio of the file
        /// length, rounded up to a multiple of 4096.
        /// </summary>
        public const int LowerHeaderLengthBarrier = 524288; //512KB
        public const int UpperHeaderLengthBarrier = 10485760; //10MB

        // maximum length: 16 bytes
        public const int MaxCipherPaddingLength = 16;

        /// <summary>
        /// Exact JSON core bytes as read by Get; Unlock checks the stored MAC against them, so the
        /// check uses the bytes on disk rather than a re-serialization.
        /// </summary>
        private byte[] _coreBytes;

        [DataMember(Order = 0, Name = "artifact")]
        [XmlAttribute("artifact")]
        public string Artifact = Strings.Artifact;

        [DataMember(Order = 1, Name = "version")]
        [XmlAttribute("version")]
        public int Version = 1;

        [DataMember(Order = 2, Name = "cipher")]
        [XmlElement("cipher")]
        public CipherParameters CipherParameters = CipherParameters.Default;

        [XmlElement("metadata")]
        [DataMember(Order = 2, Name = "metadata")]
        public MetadataParameters MetadataParameters = MetadataParameters.Default;

        /// <summary>
        /// Static and writable, so changing it affects the sizing of every header in the process.
        /// </summary>
        public static double HeaderLengthRatio = 0.01;

        [XmlIgnore]
        public IRawHeader RawPart { get; set; }

        /// <summary>
        /// The list holds an interface type, so the JSON converter maps each entry to the concrete
        /// EncryptedAesKeyWithKeyHolderAndType.
        /// </summary>
        [DataMember(Order = 4, Name = "encryptedFileKeys")]
        [JsonConverter(typeof(ConcreteListInterfaceTypeConverter<EncryptedAesKeyWithKeyHolderAndType, IEncryptedAesKeyWithKeyHolderAndType>))]
        [XmlArrayItem("encryptedFileKey")]
        [XmlArray("encryptedFileKeys")]
        public List<IEncryptedAesKeyWithKeyHolderAndType> EncryptedFileKeys { get; set; }

        [XmlIgnore]
        public int KeyLength
        {
            // KeySize is in bits, so 256 gives 32 bytes.
            get { return CipherParameters.KeySize / 8; }
        }

        /// <summary>
        ///     Gets or sets the file key of this header.
        /// </summary>
        [XmlIgnore]
        public IAesKey FileKey { get; set; }

        [XmlIgnore]
        public byte[] Iv
        {
            // The IV lives in the cipher parameters, so it is serialized with the JSON core.
            get { return CipherParameters.IvBytes; }
        }

        /// <summary>
        /// Key and IV come first because the key entry encrypts FileKey; RawPart is built last
        /// because the core length depends on that entry.
        /// </summary>
        public static Header Create(IKeyHolder currentUser)
        {
            var header = new Header();
            header.Initialize();

            header.EncryptedFileKeys.Add(new EncryptedAesKeyWithKeyHolderAndType(currentUser, Strings.AesKeyType, header.FileKey));

            // RawPart is still null when GetHeaderPaddingLength runs, so it pads to a multiple of
            // 4096: a 1500-byte data length gives 2596 bytes of padding.
            header.RawPart = new RawHeader(JsonHeaderParser.GetLength(header), header.GetHeaderPaddingLength());

            return header;
        }

        /// <summary>
        /// Linear search that returns the first holder with a matching Id.
        /// </summary>
        public static bool TryGetKeyHolder(string id, List<IKeyHolder> keyHolders, out IKeyHolder keyHolder)
        {
            foreach (var t in keyHolders)
            {
                if (t.Id == id)
                {
                    keyHolder = t;
                    return true;
                }
            }

            keyHolder = null;
            return false;
        }

        /// <summary>
        /// Only the file key, IV and key entries come from the template; artifact, version,
        /// metadata and the other cipher settings keep their defaults.
        /// </summary>
        public static Header Create(IHeader template, bool newFileKey, List<IKeyHolder> keyHolders, IKeyHolder currentUser, IUserService userService, AbstractKeyServer keyServer)
        {
            var header = new Header();

            if (template.FileKey == null)
            {
                // Throws CryptographicException when none of the given holders can decrypt the
                // template's key; this runs even when newFileKey is false, because the key is
                // copied.
                template.Unlock(keyHolders);
            }

            if (newFileKey)
            {
                header.Initialize();
            }
            else
            {
                header.FileKey = template.FileKey;
                header.CipherParameters.IvBytes = template.Iv;
            }

            foreach (var t in template.EncryptedFileKeys)
            {
                EncryptedAesKeyWithKeyHolderAndType encryptedKey = null;

                if (newFileKey)
                {
                    IKeyHolder keyHolder;
                    if (TryGetKeyHolder(t.KeyHolderId, keyHolders, out keyHolder))
                    {
                        // With a new key, each existing entry's holder must be found again, either
                        // in the list or through the user service, so the new key can be encrypted
                        // for that holder.
                        encryptedKey = new EncryptedAesKeyWithKeyHolderAndType(keyHolder, t.Type, header.FileKey);
                    }
                    else
                    {
                        try
                        {
                            var cancellationTokenSource = new CancellationTokenSource();
                            // The call blocks on the task, and the token is never cancelled. A
                            // failure arrives as an AggregateException, which the catch logs; it
                            // then rethrows the inner exception so the caller sees its original
                            // type.
                            keyHolder = userService.GetKeyholder(t.KeyHolderId, keyServer, cancellationTokenSource.Token, false).Result;
                            encryptedKey = new EncryptedAesKeyWithKeyHolderAndType(keyHolder, t.Type, header.FileKey);
                        }
                        catch (AggregateException e)
                        {
                            TraceConfig.Default.TraceWarning(e);
                            throw e.InnerException;
                        }
                    }
                }
                else
                {
                    // When the key is kept, the existing encrypted values stay valid and are
                    // copied as they are.
                    encryptedKey = new EncryptedAesKeyWithKeyHolderAndType(t.KeyHolderId, t.Type, t.Value);
                }

                header.EncryptedFileKeys.Add(encryptedKey);
            }

            // The raw part is sized only after every entry is added, because each entry lengthens
            // the JSON core.
            header.RawPart = new RawHeader(JsonHeaderParser.GetLength(header), header.GetHeaderPaddingLength());

            return header;
        }

        /// <summary>
        /// Replaces FileKey and the IV; entries already in EncryptedFileKeys are not re-encrypted.
        /// </summary>
        public void Initialize()
        {
            FileKey = AesKey.Create(CipherParameters.KeySize);

            var rngCrypto = new RNGCryptoServiceProvider();
            // The 16-byte IV matches the AES block size.
            CipherParameters.IvBytes = new byte[MaxCipherPaddingLength];

            rngCrypto.GetBytes(CipherParameters.IvBytes);
        }

        public static Header Get(List<IKeyHolder> keyHolders, string path, Stream stream, long length, bool resetPosition = true)
        {
            Header header = null;
            // On a cache miss the header is parsed from the stream; a cache hit skips all stream
            // access.
            if (!HeaderCache.TryGetHeader(path, out header, length))
            {
                var position = -1L;
                if (resetPosition && stream.CanSeek)
                {
                    position = stream.Position;
                    stream.Seek(0, SeekOrigin.Begin);
                }

                var rawHeader = new RawHeader(stream, false);
                // Rejects the stream when the lengths in the raw part add up to more than the
                // stream holds, as with corrupt length fields.
                if (GetOverhead(rawHeader) > stream.Length)
                {
                    throw new InvalidDataException();
                }

                if (stream.CanSeek)
                {
                    // The JSON core starts right after the fixed raw part.
                    stream.Seek(RawHeader.NumTotalBytes, SeekOrigin.Begin);
                }

                var headerCore = new byte[rawHeader.HeaderCoreLength];
                stream.Read(headerCore, 0, headerCore.Length);
                try
                {
                    header = JsonHeaderParser.Read(headerCore);
                }
                catch (JsonReaderException e)
                {
                    TraceConfig.Default.TraceException(Strings.CoreHeaderBytesFailed, e);
                    TraceConfig.Default.TraceVerbose("rawHeader.HeaderCoreLength: " + rawHeader.HeaderCoreLength);
                    TraceConfig.Default.TraceVerbose("rawHeader.HeaderPaddingLength: " + rawHeader.HeaderPaddingLength);
                    TraceConfig.Default.TraceVerbose("headerCore: " + Encoding.UTF8.GetString(headerCore));

                    // start at core length read
                    if (stream.CanSeek)
                    {
                        stream.Seek(RawHeader.NumTotalBytes, SeekOrigin.Begin);
                    }

                    // read whole header: core + padding
                    var bufferLength = rawHeader.HeaderCoreLength + rawHeader.HeaderPaddingLength;
                    var headerCoreAndPadding = new byte[bufferLength];
                    stream.Read(headerCoreAndPadding, 0, headerCoreAndPadding.Length);

                    var newHeaderCoreLength = 0u;
                    // Scans the whole buffer and keeps the position after the last non-zero byte.
                    // With a stored core of 900 and padding of 3000, but JSON really 950 bytes
                    // long, the buffer is 3900 and the result is 950. An all-zero buffer gives 0.
                    for (uint i = 0; i < headerCoreAndPadding.Length; i++)
                    {
                        if (headerCoreAndPadding[i] != 0)
                        {
                            newHeaderCoreLength = i + 1u;
                        }
                    }

                    // read header only
                    headerCore = headerCoreAndPadding.CopyByteArrayTo(0, (int)newHeaderCoreLength);
                    TraceConfig.Default.TraceVerbose("new rawHeader.HeaderCoreLength: " + newHeaderCoreLength);
                    TraceConfig.Default.TraceVerbose("new headerCore: " + Encoding.UTF8.GetString(headerCore));
                    // A second parse failure is not caught and reaches the caller.
                    header = JsonHeaderParser.Read(headerCore);

                    TraceConfig.Default.TraceVerbose("Fix end");

                    try
                    {
                        // try to update core header length, manipulate padding length
                        if (stream.CanWrite)
                        {
                            TraceConfig.Default.TraceVerbose("Try manipulate header length");
                            rawHeader.HeaderCoreLength = newHeaderCoreLength;
                            // Core plus padding keeps its old total, so the data offset after the
                            // header does not move; a failed write is only logged.
                            rawHeader.HeaderPaddingLength = bufferLength - newHeaderCoreLength;
                            rawHeader.Write(stream, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceConfig.Default.TraceException("Cannot update header core length.", ex);
                    }
                }

                // The raw part and exact core bytes are kept for the MAC check in Unlock.
                header.RawPart = rawHeader;
                header._coreBytes = headerCore;

                if (position >= 0)
                {
                    stream.Seek(position, SeekOrigin.Begin);
                }

                // The header is cached only after a successful parse.
                HeaderCache.AddHeader(path, header, length);
            }

            return header;
        }

        /// <summary>
        /// Tries each entry whose holder is in the list and RSA-decrypts its base64 value with that
        /// holder's private key. Decryption errors are swallowed, so the next entry gets a chance,
        /// and the first success wins.
        /// </summary>
        public void Unlock(List<IKeyHolder> keyHolders)
        {
            AesKey aesKey = null;

            foreach (var t in EncryptedFileKeys)
            {
                var arr = keyHolders.FirstOrDefault(keyHolder => keyHolder.Id == t.KeyHolderId);

                if (arr != null)
                {
                    try
                    {
                        var providerRsa = new SecRsaCryptoServiceProvider(arr.EncryptedPrivateKey);
                        var toDecrypt = Convert.FromBase64String(t.Value);
                        var key = providerRsa.Decrypt(toDecrypt, MacMode.BackwardCompatible);

                        aesKey = new AesKey(key);
                        break;
                    }
                    catch
                    {
                        // ignore
                    }
                }

                if (aesKey != null)
                {
                    break;
                }
            }

            if (aesKey == null)
            {
                // Reached when no listed holder has an entry or every decryption failed.
                throw new CryptographicException(Strings.UnlockKeyFailed);
            }

            if (Configuration.Instance.VerifyHeaderMac)
            {
                // The MAC of the core bytes is computed with the recovered key and compared with
                // the MAC in the raw part, so a wrong key or a changed core is rejected before
                // FileKey is set.
                var mac = new SecAesCryptoServiceProvider(aesKey, CipherMode.CBC, PaddingMode.PKCS7).VerifyMac(RawPart.HeaderCoreMacBytes, _coreBytes, MacMode.BackwardCompatible);
                if (!(mac))
                {
                    throw new CryptographicException(Strings.WrongMacException);
                }
            }

            FileKey = aesKey;
        }

        /// <summary>
        /// Does not decrypt anything: a true result only means an entry names one of the holders,
        /// not that Unlock will succeed.
        /// </summary>
        public bool HasAccess(List<IKeyHolder> keyHolders)
        {
            if (FileKey != null)
            {
                return true;
            }

            return EncryptedFileKeys.Any(t => keyHolders.Any(arg => arg.Id == t.KeyHolderId));
        }

        /// <summary>
        ///     Write the rentevia header to a stream. Resets the position of a stream, if possible.
        /// </summary>
        public void Write(FileStream stream)
        {
            Write(stream, true);
        }

        /// <summary>
        /// Writes the raw part with a fresh MAC of the re-serialized core, then the core, then zero
        /// padding. RawPart's lengths must already match this core, which UpdateRawHeader keeps in
        /// step.
        /// </summary>
        public void Write(FileStream stream, bool resetPosition)
        {
            var currentPosition = -1L;
            if (resetPosition && stream.CanSeek)
            {
                currentPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
            }

            var headerCoreBytes = JsonHeaderParser.GetBytes(this);
            var mac = new SecAesCryptoServiceProvider(FileKey, CipherMode.CBC, PaddingMode.PKCS7).GetMac256(headerCoreBytes);

            RawPart.Write(stream, mac, false);
            stream.Write(headerCoreBytes, 0, headerCoreBytes.Length);

            var headerPaddingBytes = new byte[RawPart.HeaderPaddingLength];
            stream.Write(headerPaddingBytes, 0, headerPaddingBytes.Length);
            // Flush(true) also flushes to disk, not only the stream buffers.
            stream.Flush(true);

            if (currentPosition >= 0)
            {
                stream.Seek(currentPosition, SeekOrigin.Begin);
            }
        }

        public int GetBlockSize()
        {
            return CipherParameters.BlockSize;
        }

        public int GetKeySize()
        {
            return CipherParameters.KeySize;
        }

        public CipherMode GetMode()
        {
            return CipherParameters.Mode;
        }

        public PaddingMode GetPadding()
        {
            return CipherParameters.Padding;
        }

        /// <summary>
        /// Sets the cipher padding for a plaintext length, for example 12 for length 100, since 100
        /// mod 16 is 4. A length of 0 gives 0.
        /// </summary>
        public void SetFileLength(FileStream stream, long length)
        {
            if (CipherParameters.Padding == PaddingMode.None)
            {
                return;
            }

            RawPart.CipherPaddingLength = 0;

            if (length > 0 && (length % CipherParameters.BlockSize) > 0)
            {
                RawPart.CipherPaddingLength = (uint)(16 - length % 16);
                if (RawPart.CipherPaddingLength == 0)
                {
                    RawPart.CipherPaddingLength = 16;
                }
            }

            if (stream == null)
            {
                return;
            }

            // Header padding is resized only while the stream holds just the header, so nothing
            // after it has to move; the new size uses the plaintext length to pick the minimum
            // header length.
            if (stream.Length == GetLength())
            {
                RawPart.HeaderPaddingLength = GetHeaderPaddingLength(CalculateMinHeaderLength(length));
            }

            RawPart.Write(stream, true);
        }

        public string GetFilename()
        {
            return MetadataParameters.NameParameters.Value;
        }

        /// <summary>
        /// The name may be stored encrypted, as shown by the flag and MAC stored beside it.
        /// </summary>
        public void SetFilename(bool encrypted, string filename, string mac)
        {
            MetadataParameters.NameParameters.Encrypted = encrypted;
            MetadataParameters.NameParameters.Value = filename;
            MetadataParameters.NameParameters.Mac = mac;

            UpdateRawHeader();
        }

        /// <summary>
        /// Padding is computed before the core length changes, so the current total header length
        /// is used as the step. A 4096-byte header whose data grows to 4200 becomes 8192 bytes,
        /// with 3992 of padding.
        /// </summary>
        public void UpdateRawHeader()
        {
            RawPart.HeaderPaddingLength = GetHeaderPaddingLength();
            RawPart.HeaderCoreLength = JsonHeaderParser.GetLength(this);
        }

        public void AddEncryptedKeys(List<IKeyHolder> toAdd)
        {
            AddAndRemoveEncryptedKeys(toAdd, new List<IEncryptedAesKeyWithKeyHolderAndType>());
        }

        public void RemoveEncryptedKeys(List<IEncryptedAesKeyWithKeyHolderAndType> toRemove)
        {
            AddAndRemoveEncryptedKeys(new List<IKeyHolder>(), toRemove);
        }

        /// <summary>
        /// Removal uses Contains, which compares entries with Equals. New entries encrypt the
        /// current FileKey, so the header must be unlocked; holders that already have an entry are
        /// not checked for.
        /// </summary>
        public void AddAndRemoveEncryptedKeys(List<IKeyHolder> keyHoldersToAdd, List<IEncryptedAesKeyWithKeyHolderAndType> encryptedKeysToRemove)
        {
            EncryptedFileKeys.RemoveAll(encryptedKeysToRemove.Contains);

            foreach (var t in keyHoldersToAdd)
            {
                EncryptedFileKeys.Add(new EncryptedAesKeyWithKeyHolderAndType(t, Strings.AesKeyType, FileKey));
            }

            UpdateRawHeader();
        }

        /// <summary>
        /// Entries whose holder is not in the given list.
        /// </summary>
        private List<IEncryptedAesKeyWithKeyHolderAndType> GetKeysToRemove(List<IKeyHolder> keyHolders)
        {
            return EncryptedFileKeys.Where(t => keyHolders.FirstOrDefault(keyHolder => t.KeyHolderId == keyHolder.Id) == null).ToList();
        }

        /// <summary>
        /// Holders that have no entry yet.
        /// </summary>
        private List<IKeyHolder> GetKeyHoldersToAdd(List<IKeyHolder> keyHolders)
        {
            return keyHolders.Where(t => (EncryptedFileKeys.FirstOrDefault(arg => arg.KeyHolderId == t.Id)) == null).ToList();
        }

        /// <summary>
        /// Reports whether SetKeyHolders would change anything, without changing the header.
        /// </summary>
        public bool SetKeyHoldersRequired(List<IKeyHolder> keyHolders)
        {
            var keyHoldersToAdd = GetKeyHoldersToAdd(keyHolders);
            var keysToRemove = GetKeysToRemove(keyHolders);

            return keyHoldersToAdd.Count > 0 || keysToRemove.Count > 0;
        }

        public void SetKeyHolders(List<IKeyHolder> keyHolders)
        {
            var keyHoldersToAdd = GetKeyHoldersToAdd(keyHolders);
            var keysToRemove = GetKeysToRemove(keyHolders);

            AddAndRemoveEncryptedKeys(keyHoldersToAdd, keysToRemove);
        }

        /// <summary>
        ///     Gets total length of Rentevia header.
        /// </summary>
        /// <returns>Length of Rentevia header</returns>
        public uint GetLength()
        {
            return GetLength(RawPart);
        }

        public uint GetOverhead()
        {
            return GetOverhead(RawPart);
        }

        public CipherParameters GetCipherParameters()
        {
            return CipherParameters;
        }

        /// <summary>
        /// Raw part plus the JSON core as it would serialize now, padding excluded; each call
        /// serializes the header.
        /// </summary>
        public uint GetDataLength()
        {
            return RawHeader.NumTotalBytes + JsonHeaderParser.GetLength(this);
        }

        public static uint GetLength(IRawHeader rawHeader)
        {
            return RawHeader.NumTotalBytes + rawHeader.HeaderCoreLength + rawHeader.HeaderPaddingLength;
        }

        /// <summary>
        /// Header length plus the cipher padding of the encrypted data.
        /// </summary>
        public static uint GetOverhead(IRawHeader lengths)
        {
            return GetLength(lengths) + lengths.CipherPaddingLength;
        }

        /// <summary>
        /// Examples: below 512 KB the result is 4096, and from 10 MB it is 131072. A 2097152-byte
        /// file gives 1% as 20971.52; divided by 4096 that is 5.12, rounded up to 6, so 24576.
        /// </summary>
        public double CalculateMinHeaderLength(long streamLength)
        {
            double minHeaderLength = MinHeaderLength;

            if (streamLength >= LowerHeaderLengthBarrier)
            {
                if (streamLength >= UpperHeaderLengthBarrier)
                {
                    minHeaderLength = MaxHeaderLength;
                }
                else
                {
                    minHeaderLength = (Math.Ceiling((streamLength * HeaderLengthRatio) / MinHeaderLength) * MinHeaderLength);
                }
            }

            return minHeaderLength;
        }

        public uint GetHeaderPaddingLength()
        {
            // With no raw part yet the step is 4096; otherwise the header's current total length
            // is the step, so the header keeps its size while the core still fits.
            if (RawPart == null)
            {
                return GetHeaderPaddingLength(MinHeaderLength);
            }
            return GetHeaderPaddingLength(GetLength(RawPart));
        }

        public uint GetHeaderPaddingLength(double minHeaderLength)
        {
            var payloadLength = GetDataLength();
            return GetHeaderPaddingLength(payloadLength, minHeaderLength);
        }

        /// <summary>
        /// Rounds the payload up to a whole multiple of minHeaderLength. Payload 5000 with step
        /// 4096 takes 2 steps and gives 3192 of padding; an exact multiple gives 0.
        /// </summary>
        public uint GetHeaderPaddingLength(uint payloadLength, double minHeaderLength)
        {
            var numberOfHeaders = (uint)Math.Ceiling(payloadLength / minHeaderLength);
            var headerPaddingLength = (uint)(minHeaderLength * numberOfHeaders - payloadLength);
            return headerPaddingLength;
        }

        /// <summary>
        /// Both serialization hooks are empty.
        /// </summary>
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
        }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context) { }
    }
}
