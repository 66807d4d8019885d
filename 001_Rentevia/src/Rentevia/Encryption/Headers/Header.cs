/*
 * Builds, reads, pads and writes the header of an encrypted file, laid out as a raw part of
 * RawHeader.NumTotalBytes bytes, then a JSON core serialized from this object, then zero padding,
 * with the content cipher after it. Create makes a header with a fresh AES file key wrapped for
 * one key holder, or copies one from a template header. Get reads the raw part and JSON core from
 * a stream, repairs a wrong core length when it can, and caches the result in HeaderCache by path
 * and stream length. Unlock recovers FileKey through the user's key holders and can check the core
 * MAC against CoreBytes. GetHeaderBytes MACs the serialized core with FileKey, so FileKey must be
 * set before Write or WriteWithContentCipher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rentevia.Core;
using Rentevia.Encryption.Keys;
using Rentevia.Encryption.Streams;
using Rentevia.UI.WPF;
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Encryption.Headers
{
    public class Header : IHeader, ICopyable
    {
        /// <summary>
        /// Unit that header lengths are rounded up to when there is no raw part yet, and the fixed
        /// minimum for advanced headers in CalculateMinHeaderLength.
        /// </summary>
        public const int MinHeaderLength = 4096;

        public const int MaxHeaderLength = 131072;

        /// <summary>
        /// Stream lengths from this value up to UpperHeaderLengthBarrier get a minimum header
        /// length that scales with HeaderLengthRatio; from the upper barrier on, MaxHeaderLength is
        /// used.
        /// </summary>
        public const int LowerHeaderLengthBarrier = 524288;

        public const int UpperHeaderLengthBarrier = 10485760;

        public const int SecurePublicLinkIdLength = 7;

        /// <summary>
        /// Also used as the IV length in Initialize, so new headers get a 16-byte IV.
        /// </summary>
        public const int MaxCipherPaddingLength = 16;

        public const double HeaderLengthRatio = 0.01;

        /// <summary>
        /// Resolved when the header is constructed; it picks the single key holder for
        /// SetKeyHoldersRequired and SetKeyHolders.
        /// </summary>
        private readonly IEncryptionService _encryptionService = BCApp.ServicesHolder.EncryptionService;

        #region Member

        [JsonProperty("artifact")]
        public string Artifact = Id.AdvancedRsaOaep256HmacSha512;

        [JsonProperty("cipher")]
        public CipherParameters CipherParameters = CipherParameters.Default;

        [JsonProperty("metadata")]
        public MetadataParameters MetadataParameters = MetadataParameters.Default;

        [JsonProperty("version")]
        public int Version = 1;

        #endregion Member

        public Header()
        {
            // Starts empty so Create can add key entries without a null check.
            EncryptedFileKeys = new List<IEncryptedAesKeyWithKeyHolderAndType>();
        }

        #region Implementation of IHeader

        [JsonIgnore]
        public byte[] CoreBytes { get; private set; }

        [JsonIgnore]
        public int KeyLength => CipherParameters.KeySize / 8;

        [JsonIgnore]
        public IRawHeader RawPart { get; set; }

        [JsonConverter(typeof(ConcreteListInterfaceTypeConverter<EncryptedAesKeyWithKeyHolderAndType, IEncryptedAesKeyWithKeyHolderAndType>))]
        [JsonProperty("encryptedFileKeys")]
        public List<IEncryptedAesKeyWithKeyHolderAndType> EncryptedFileKeys { get; set; }

        [JsonIgnore]
        public IAesKey FileKey { get; set; }

        [JsonIgnore]
        public byte[] Iv => CipherParameters.IvBytes;

        /// <summary>
        /// Tries the encrypted file keys in list order, skipping entries whose key holder the user
        /// lacks and unlocking locked key holders first. The first entry whose base64 value
        /// RSA-decrypts wins; a failed decryption is logged and the next entry is tried. If no
        /// entry works, SecCryptoException is thrown and FileKey stays unchanged.
        /// </summary>
        public void Unlock(IUser user)
        {
            IAesKey fileKey = null;
            foreach (var feyWithKeyHolderAndType in EncryptedFileKeys)
            {
                var keyHolder = user.FindKeyHolder(feyWithKeyHolderAndType.KeyHolderId);
                if (keyHolder == null)
                {
                    continue;
                }

                if (!keyHolder.Unlocked)
                {
                    user.UnlockKeyHolder(keyHolder, System.Threading.CancellationToken.None);
                }

                try
                {
                    var rsa = CryptoServiceProviderFactory.Create(keyHolder.EncryptedPrivateKey);

                    var fileKeyValue = System.Convert.FromBase64String(feyWithKeyHolderAndType.Value);
                    fileKey = new AesKey(rsa.DecryptAuthenticated(fileKeyValue));
                    break;
                }
                catch (System.Exception e)
                {
                    Log.FileSystem.Warn("Unable to decrypt file key with key holder: " + keyHolder.Id, e);
                }

                if (fileKey != null)
                {
                    break;
                }
            }

            if (fileKey == null)
            {
                throw new SecCryptoException("Unable to unlock file key.");
            }

            // FileKey is assigned only after this check passes, so a MAC mismatch leaves the
            // header locked. The check uses CoreBytes, so it needs a header that came from Get.
            if (Configuration.VerifyHeaderMac)
            {
                var fileKeyHmac = CryptoServiceProviderFactory.Create(fileKey, CipherMode.CBC, PaddingMode.PKCS7);
                if (!fileKeyHmac.VerifyMac(RawPart.HeaderCoreMacBytes, CoreBytes))
                {
                    throw new SecCryptoException("Validating key integrity failed.");
                }
            }

            FileKey = fileKey;
        }

        /// <summary>
        /// Only compares ids: true if a file key is already present or any user key holder id
        /// matches an entry's KeyHolderId. No decryption is attempted, so a true result does not
        /// guarantee Unlock will succeed.
        /// </summary>
        public bool HasAccess(IUser user)
        {
            if (FileKey != null)
            {
                return true;
            }

            var keyHolders = user.KeyHolders;
            foreach (var encryptedAesKeyWithKeyHolderAndType in EncryptedFileKeys)
            {
                if (keyHolders.Any(o => o.Id == encryptedAesKeyWithKeyHolderAndType.KeyHolderId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the full header at offset 0 and restores the old position on seekable streams; a
        /// non-seekable stream is written at its current position. Flush errors are logged, not
        /// thrown.
        /// </summary>
        public void Write(FileStream stream)
        {
            long oldStreamPosition = -1;

            try
            {
                if (stream.CanSeek)
                {
                    oldStreamPosition = stream.Position;
                    stream.Seek(0, SeekOrigin.Begin);
                }

                var bytes = GetHeaderBytes();
                stream.Write(bytes, 0, bytes.Length);
                try
                {
                    stream.Flush();
                }
                catch (System.Exception e)
                {
                    Log.FileSystem.Error("Error flushing header.", e);
                }
            }
            finally
            {
                if (oldStreamPosition >= 0)
                {
                    stream.Seek(oldStreamPosition, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// The order matters: the core is serialized and MACed with FileKey, then UpdateRawHeader
        /// fits the core length and padding to that serialization before the raw part, which
        /// carries the MAC, is built. The result is raw part, core, then zero padding.
        /// </summary>
        private byte[] GetHeaderBytes()
        {
            var coreConfig = JsonHeaderParser.GetBytes(this);

            var fileKeyHmac = CryptoServiceProviderFactory.Create(FileKey, CipherMode.CBC, PaddingMode.PKCS7);
            var coreConfigMac = fileKeyHmac.GetMac(coreConfig);

            UpdateRawHeader();
            var rawHeaderBytes = RawPart.GetBytes(coreConfigMac);

            var headerPaddingFiller = new byte[RawPart.HeaderPaddingLength];

            using (var headerBytes = new MemoryStream())
            {
                headerBytes.Write(rawHeaderBytes, 0, rawHeaderBytes.Length);
                headerBytes.Write(coreConfig, 0, coreConfig.Length);
                headerBytes.Write(headerPaddingFiller, 0, headerPaddingFiller.Length);

                return headerBytes.ToArray();
            }
        }

        /// <summary>
        /// Writes at the stream's current position, so the caller must position it. Padding is
        /// recomputed from the stored core length with a 4096 minimum, and the stored CoreBytes are
        /// written back instead of reserializing this object.
        /// </summary>
        public void Repair(FileStream stream)
        {
            var dataLength = GetDataLength(RawPart);
            var headerPaddingLength = GetHeaderPaddingLength(dataLength, MinHeaderLength);

            RawPart.HeaderPaddingLength = headerPaddingLength;

            RawPart.Write(stream, false);
            var coreBytes = CoreBytes;
            stream.Write(coreBytes, 0, coreBytes.Length);

            var headerPaddingFiller = new byte[headerPaddingLength];
            stream.Write(headerPaddingFiller, 0, headerPaddingFiller.Length);

            try
            {
                stream.Flush();
            }
            catch (System.Exception e)
            {
                Log.FileSystem.Error("Error flushing header during repair.", e);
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
        /// Does nothing for PaddingMode.None. For a positive length that is not a block multiple,
        /// CipherPaddingLength becomes the bytes to the next multiple of 16, e.g. length 100 gives
        /// 16 - 4 = 12.
        /// </summary>
        public void SetFileLength(FileStream stream, long length)
        {
            if (CipherParameters.Padding == PaddingMode.None)
            {
                return;
            }

            RawPart.CipherPaddingLength = 0;
            if (length > 0 && length % CipherParameters.BlockSize > 0)
            {
                RawPart.CipherPaddingLength = (uint)GetRemainder(length);
            }

            var stream_ = stream;
            if (stream_ != null)
            {
                // Equal lengths mean the file holds only the header, so the header padding can
                // still be resized to fit the content length given.
                if (stream.Length == GetLength())
                {
                    var headerCoreLength = GetDataLength(RawPart);
                    RawPart.HeaderPaddingLength = GetHeaderPaddingLength(headerCoreLength, CalculateMinHeaderLength(length));
                }

                RawPart.Write(stream, true);
            }
        }

        public string GetFilename()
        {
            return MetadataParameters.NameParameters.Value;
        }

        public bool IsFilenameEncrypted()
        {
            return MetadataParameters.NameParameters.Encrypted;
        }

        /// <summary>
        /// UpdateRawHeader keeps the raw core length and padding in step with the changed JSON.
        /// </summary>
        public void SetFilename(bool encrypted, string filename, string mac = null)
        {
            MetadataParameters.NameParameters.Encrypted = encrypted;
            MetadataParameters.NameParameters.Value = filename;
            MetadataParameters.NameParameters.Mac = mac;
            UpdateRawHeader();
        }

        /// <summary>
        /// Reports whether SetKeyHolders would change anything. It returns false when the ids in
        /// the list match the key entries exactly, and true when there are several entries, since
        /// SetKeyHolders collapses them to one. Otherwise it checks whether the single entry
        /// belongs to the key holder the service would pick.
        /// </summary>
        public bool SetKeyHoldersRequired(List<IKeyHolder> keyHolders, IUser user)
        {
            var required = GetKeyHoldersRequired(keyHolders);
            var toRemove = GetKeyHoldersToRemove(keyHolders);

            if (required.Count == 0 && toRemove.Count == 0)
            {
                return false;
            }

            if (EncryptedFileKeys.Count > 1)
            {
                return true;
            }

            var keyHolder = _encryptionService.GetSingleKeyHolder(user, keyHolders);
            return !EncryptedFileKeys[0].KeyHolderId.Equals(keyHolder.Id);
        }

        /// <summary>
        /// Replaces all entries with one that wraps FileKey for the chosen key holder, so FileKey
        /// must already be unlocked.
        /// </summary>
        public void SetKeyHolders(List<IKeyHolder> keyHolders, IUser user)
        {
            var keyHolder = _encryptionService.GetSingleKeyHolder(user, keyHolders);

            EncryptedFileKeys.Clear();

            EncryptedFileKeys.Add(new EncryptedAesKeyWithKeyHolderAndType(keyHolder, Id.AdvancedRsaOaep256HmacSha512, FileKey));

            UpdateRawHeader();
        }

        public uint GetLength()
        {
            return GetLength(RawPart);
        }

        /// <summary>
        /// Measures the header length from the raw part stored at offset 0 of the stream, not from
        /// this object's RawPart, then reads everything after it. Read is looped because it may
        /// return fewer bytes than asked, and an early end throws EndOfStreamException.
        /// </summary>
        public byte[] GetContentCipher(FileStream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            var storedHeaderLength = GetLength(new RawHeader(stream, false));

            var contentCipher = new byte[stream.Length - storedHeaderLength];
            stream.Seek(storedHeaderLength, SeekOrigin.Begin);
            var read = 0;
            while (read < contentCipher.Length)
            {
                var count = stream.Read(contentCipher, read, contentCipher.Length - read);
                if (count <= 0)
                {
                    throw new System.IO.EndOfStreamException();
                }
                read += count;
            }

            return contentCipher;
        }

        /// <summary>
        /// Pads the header by a random length of at least minLength bytes beyond what its core
        /// needs.
        /// </summary>
        public void SetRandomPadding(int minLength)
        {
            // For example, a computed padding of 1000, minLength 16 and a random byte of 200 give
            // 1216. The random byte adds 0 to 255 bytes.
            RawPart.HeaderPaddingLength = GetHeaderPaddingLength() + (uint)minLength + (uint)Fenvivia.Common.Cryptography.Random.GetBytes(1)[0];
        }

        public void SetPadding(int length)
        {
            RawPart.CipherPaddingLength = (uint)length;
        }

        /// <summary>
        /// Rewrites the file from offset 0 as header, content cipher, then trailing padding. Unlike
        /// Write, it neither restores the position nor catches flush errors.
        /// </summary>
        public void WriteWithContentCipher(FileStream stream, byte[] contentCipher, byte[] padding)
        {
            var bytes = GetHeaderBytes();
            stream.Seek(0, SeekOrigin.Begin);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(contentCipher, 0, contentCipher.Length);
            stream.Write(padding, 0, padding.Length);
            stream.Flush();
        }

        public uint GetOverhead()
        {
            return GetOverhead(RawPart);
        }

        public bool AreOverlappingBytesSupported()
        {
            return RawPart.Id == Id.AdvancedRsaOaep256HmacSha512;
        }

        #endregion Implementation of IHeader

        /// <summary>
        /// Initialize must run first so a FileKey exists to wrap. The user is cast to IKeyHolder
        /// and becomes the only key entry. RawPart is built after the entry is added so the core
        /// length includes it; while RawPart is still null, the padding rounds the header up to a
        /// multiple of 4096.
        /// </summary>
        public static Header Create(IUser user)
        {
            var header = new Header();
            header.Initialize();
            header.EncryptedFileKeys.Add(new EncryptedAesKeyWithKeyHolderAndType((IKeyHolder)user, Id.AdvancedRsaOaep256HmacSha512, header.FileKey));

            header.RawPart = new RawHeader(GetPreferredId(), JsonHeaderParser.GetLength(header), header.GetHeaderPaddingLength(), 0);
            return header;
        }

        /// <summary>
        /// The template is unlocked if needed, which can throw. With newFileKey, a new key and IV
        /// are wrapped for the template's chosen key holder, and any template entry of another type
        /// is rejected. Otherwise the template's key, IV and encrypted entries are copied. The raw
        /// id always comes from the template.
        /// </summary>
        public static Header Create(IUser user, IHeader template, bool newFileKey)
        {
            var header = new Header();

            if (template.FileKey == null)
            {
                template.Unlock(user);
            }

            string artifact;

            if (newFileKey)
            {
                header.Initialize();

                var keyHolder = BCApp.ServicesHolder.EncryptionService.GetSingleKeyHolder(user, template.EncryptedFileKeys);
                if (keyHolder == null)
                {
                    Log.FileSystem.Error("Initial keyholder not found in template header. User: " + string.Join(", ", template.EncryptedFileKeys.Select(x => x.KeyHolderId)));
                    throw new KeyHolderNotFoundException();
                }

                if (template.EncryptedFileKeys.Any(o => o.Type != Id.AdvancedRsaOaep256HmacSha512))
                {
                    throw new System.IO.InvalidDataException();
                }

                header.EncryptedFileKeys.Add(new EncryptedAesKeyWithKeyHolderAndType(keyHolder, Id.AdvancedRsaOaep256HmacSha512, header.FileKey));
            }
            else
            {
                header.FileKey = template.FileKey;
                header.CipherParameters.IvBytes = template.Iv;
                foreach (var encryptedAesKeyWithKeyHolderAndType in template.EncryptedFileKeys)
                {
                    header.EncryptedFileKeys.Add(new EncryptedAesKeyWithKeyHolderAndType(
                        encryptedAesKeyWithKeyHolderAndType.KeyHolderId,
                        encryptedAesKeyWithKeyHolderAndType.Type,
                        encryptedAesKeyWithKeyHolderAndType.Value));
                }
            }

            artifact = GetId(template);
            if (artifact == Id.AdvancedRsaOaep256HmacSha512 && header.EncryptedFileKeys.Count > 1)
            {
                throw new System.IO.InvalidDataException("Max 1 AES key allowed per advanced encrypted file!");
            }

            header.RawPart = new RawHeader(artifact, JsonHeaderParser.GetLength(header), header.GetHeaderPaddingLength(), 0);
            return header;
        }

        public void Initialize()
        {
            // A fresh random key sized by KeySize and a 16-byte random IV.
            FileKey = AesKey.Create(CipherParameters.KeySize);
            CipherParameters.IvBytes = Fenvivia.Common.Cryptography.Random.GetBytes(MaxCipherPaddingLength);
        }

        /// <summary>
        /// A cache hit needs the same path and the current stream length, and it returns the cached
        /// instance itself, so changes to it are seen by later callers. On a miss, the header is
        /// read from offset 0 only when resetPosition is set and the stream can seek; otherwise it
        /// is read from the current position.
        /// </summary>
        public static Header Get(string path, FileStream stream, bool resetPosition = true)
        {
            Header header;
            if (!HeaderCache.Current.TryGetHeader(path, stream.Length, out header))
            {
                long oldStreamPosition = -1;
                if (resetPosition && stream.CanSeek)
                {
                    oldStreamPosition = stream.Position;
                    stream.Seek(0, SeekOrigin.Begin);
                }

                var rawHeaderPart = new RawHeader(stream, false);

                // The cast makes the sum long, so large uint lengths cannot wrap around before
                // they are compared with the stream length.
                if (GetOverhead(rawHeaderPart) > stream.Length ||
                    (long)RawHeader.NumTotalBytes + rawHeaderPart.HeaderCoreLength + rawHeaderPart.HeaderPaddingLength > stream.Length)
                {
                    throw new System.IO.InvalidDataException();
                }

                if (stream.CanSeek)
                {
                    stream.Seek(RawHeader.NumTotalBytes, SeekOrigin.Begin);
                }

                var bytes = new byte[rawHeaderPart.HeaderCoreLength];
                stream.Read(bytes, 0, bytes.Length);

                try
                {
                    // check if the properties are wrongly full '\0'

                    if (bytes[bytes.Length - 1] == 0)
                    {
                        throw new JsonReaderException("Application must provide a JSON end tag, such as } or ]");
                    }

                    header = JsonHeaderParser.Read(bytes);
                }
                catch (JsonReaderException e)
                {
                    Log.FileSystem.Error("Error reading JSON header.", e);
                    Log.FileSystem.Info("JSONErrorDetection: header length: " + rawHeaderPart.HeaderCoreLength);
                    Log.FileSystem.Info("JSONErrorDetection: padding length: " + rawHeaderPart.HeaderPaddingLength);
                    Log.FileSystem.Info("JSONErrorDetection: partially collected json string: " + Encoding.UTF8.GetString(bytes, 0, bytes.Length));
                    // find the right portion of bytes the json has been saved at and parse
                    // it again.
                    if (stream.CanSeek)
                    {
                        stream.Seek(RawHeader.NumTotalBytes, SeekOrigin.Begin);
                    }

                    // Recovery reads the core and padding together and treats everything up to the
                    // last nonzero byte as the core. For example, a recorded core of 300 with 3796
                    // padding, where the JSON really ends at byte 350, becomes a core of 350 with
                    // 3746 padding, keeping the total at 4096. If this second parse fails, its
                    // exception propagates.
                    var length = rawHeaderPart.HeaderCoreLength + rawHeaderPart.HeaderPaddingLength;
                    var bytesAll = new byte[length];
                    stream.Read(bytesAll, 0, bytesAll.Length);
                    // we search for the last char that is no '\0'
                    // and store the end position as the new core length.

                    uint newHeaderCoreLength = 0;
                    for (uint i = 0; i < bytesAll.Length; ++i)
                    {
                        if (bytesAll[i] != 0)
                        {
                            newHeaderCoreLength = i + 1;
                        }
                    }

                    bytes = CommonUtils.CopyByteArrayTo(bytesAll, 0, (int)newHeaderCoreLength);
                    Log.FileSystem.Info("JSONErrorDetection: new header length detected: " + newHeaderCoreLength);
                    Log.FileSystem.Info("JSONErrorDetection: new json bytes: " + Encoding.UTF8.GetString(bytes, 0, bytes.Length));

                    // try to parse it again. if no exception this parsing was successful
                    header = JsonHeaderParser.Read(bytes);

                    Log.FileSystem.Info("JSONErrorDetection: json parsed correctly.");

                    // we are prepared, now try to update the raw part
                    // and override the file with the new raw content....
                    try
                    {
                        // The corrected lengths are written back only when the stream is writable,
                        // and a failed write is just logged, so the header is still returned.
                        if (stream.CanWrite)
                        {
                            // those information are currently stored in the raw header. we can re-use it
                            Log.FileSystem.Info("JSONErrorDetection: try to update raw part (rewrite it)");
                            rawHeaderPart.HeaderCoreLength = newHeaderCoreLength;
                            rawHeaderPart.HeaderPaddingLength = length - newHeaderCoreLength;
                            rawHeaderPart.Write(stream, true);
                        }
                    }
                    catch (System.Exception ioException)
                    {
                        // this was unexpected, just log it.
                        Log.FileSystem.Error("JSONErrorDetection: error on update rewrite header.", ioException);
                    }
                }

                header.RawPart = rawHeaderPart;
                header.CoreBytes = bytes;

                // Validated after parsing; an invalid header throws and is not cached.
                if (!header.CipherParameters.IsValid())
                {
                    Log.FileSystem.Error("Invalid cipher parameters.", header.CipherParameters);
                    throw new System.IO.InvalidDataException("Artifact contains invalid cipher parameters.");
                }

                if (oldStreamPosition >= 0)
                {
                    stream.Seek(oldStreamPosition, SeekOrigin.Begin);
                }

                HeaderCache.Current.AddOrUpdateHeader(path, stream.Length, header);
            }

            return header;
        }

        /// <summary>
        /// Padding is computed before the core length changes, so the minimum is the old total
        /// header length. For example, an old total of 4096 with a new payload of 3000 gives
        /// padding 1096 and a total still of 4096. A payload of 5000 gives padding 3192 and a total
        /// of 8192.
        /// </summary>
        public void UpdateRawHeader()
        {
            RawPart.HeaderPaddingLength = GetHeaderPaddingLength();
            RawPart.HeaderCoreLength = JsonHeaderParser.GetLength(this);
        }

        /// <summary>
        /// Key entries whose key holder id is not in the list.
        /// </summary>
        private List<IEncryptedAesKeyWithKeyHolderAndType> GetKeyHoldersToRemove(List<IKeyHolder> keyHolders)
        {
            var list = new List<IEncryptedAesKeyWithKeyHolderAndType>();

            foreach (var encryptedAesKeyWithKeyHolderAndType in EncryptedFileKeys)
            {
                var keyHolder = keyHolders.FirstOrDefault(o => o.Id == encryptedAesKeyWithKeyHolderAndType.KeyHolderId);
                if (keyHolder == null)
                {
                    list.Add(encryptedAesKeyWithKeyHolderAndType);
                }
            }

            return list;
        }

        /// <summary>
        /// Key holders in the list that have no key entry yet.
        /// </summary>
        private List<IKeyHolder> GetKeyHoldersRequired(List<IKeyHolder> keyHolders)
        {
            var list = new List<IKeyHolder>();

            foreach (var keyHolder in keyHolders)
            {
                var encryptedAesKeyWithKeyHolder = EncryptedFileKeys.FirstOrDefault(o => o.KeyHolderId == keyHolder.Id);
                if (encryptedAesKeyWithKeyHolder == null)
                {
                    list.Add(keyHolder);
                }
            }

            return list;
        }

        /// <summary>
        /// cipher parameters.
        /// </summary>
        /// <returns>the cipher parameters of the header.</returns>
        public CipherParameters GetCipherParameters()
        {
            return CipherParameters;
        }

        /// <summary>
        /// Uses the current serialization; the overload below uses the stored core length instead.
        /// </summary>
        public uint GetDataLength()
        {
            return RawHeader.NumTotalBytes + JsonHeaderParser.GetLength(this);
        }

        public uint GetDataLength(IRawHeader rawHeader)
        {
            return RawHeader.NumTotalBytes + rawHeader.HeaderCoreLength;
        }

        public static uint GetLength(IRawHeader rawHeader)
        {
            return RawHeader.NumTotalBytes + rawHeader.HeaderCoreLength + rawHeader.HeaderPaddingLength;
        }

        /// <summary>
        /// Header length plus cipher padding. For advanced headers, a padding of 16 adds nothing
        /// more, and any other padding is added again, e.g. a padding of 12 gives header + 24.
        /// </summary>
        public static uint GetOverhead(IRawHeader rawHeader)
        {
            var overhead = GetLength(rawHeader) + rawHeader.CipherPaddingLength;
            if (rawHeader.Id == Id.AdvancedRsaOaep256HmacSha512)
            {
                overhead += GetRemainder(rawHeader.CipherPaddingLength);
            }

            return overhead;
        }

        /// <summary>
        /// Bytes to the next multiple of 16, returning 16 rather than 0 for exact multiples: 100
        /// gives 12, 96 gives 16.
        /// </summary>
        private static uint GetRemainder(long x)
        {
            return (uint)(16 - x % 16);
        }

        /// <summary>
        /// Maps 16 to 0 and leaves other values unchanged.
        /// </summary>
        private static uint GetRemainder(uint x)
        {
            return x == 16 ? 0 : x;
        }

        /// <summary>
        /// get overlapping bytes length for a certain file length.
        /// </summary>
        /// <param name="fileLength">the length of the file.</param>
        /// <returns>the bytes that are overlapped when appending at the end (without overlap: zero).</returns>
        public static uint GetOverlappingBytesLengthForFileLength(long fileLength)
        {
            // For example, 100 gives 12 and 96 gives 16, which becomes 0.
            return GetRemainder(GetRemainder(fileLength));
        }

        /// <summary>
        /// A length of 4096 returns 4096. Otherwise x = length % 16, so 4100 gives 4096 + 8 = 4104,
        /// and a multiple of 16 gives null.
        /// </summary>
        public static int? GetOverhead(long fileLength)
        {
            if (fileLength == MinHeaderLength)
            {
                return MinHeaderLength;
            }

            var x = (int)(fileLength % 16);

            return x > 0 ? MinHeaderLength + 2 * x : (int?)null;
        }

        /// <summary>
        /// get estimated overhead for a certain file length when using crypt file stream.
        /// </summary>
        /// <param name="fileLength">the file length to evaluate the overhead for.</param>
        /// <returns>the estimated overhead for the file length.</returns>
        public static int GetEstimatedOverhead(long fileLength)
        {
            var overhead = GetOverhead(fileLength);
            return overhead ?? MinHeaderLength;
        }

        /// <summary>
        /// Advanced headers always use 4096. Other headers use 4096 below 512 KiB and
        /// MaxHeaderLength from 10 MiB on.
        /// </summary>
        public double CalculateMinHeaderLength(long streamLength)
        {
            if (RawPart.Id == Id.AdvancedRsaOaep256HmacSha512)
            {
                return MinHeaderLength;
            }

            var minHeaderLength = (double)MinHeaderLength;
            if (streamLength >= LowerHeaderLengthBarrier)
            {
                if (streamLength >= UpperHeaderLengthBarrier)
                {
                    minHeaderLength = MaxHeaderLength;
                }
                else
                {
                    // For example, 1048576 * 0.01 = 10485.76, and 10485.76 / 4096 = 2.56, which
                    // rounds up to 3, giving 12288.
                    minHeaderLength = System.Math.Ceiling(streamLength * HeaderLengthRatio / MinHeaderLength) * MinHeaderLength;
                }
            }

            return minHeaderLength;
        }

        /// <summary>
        /// Without a raw part the unit is 4096; with one, it is the current total header length, so
        /// a header never shrinks below its present size.
        /// </summary>
        public uint GetHeaderPaddingLength()
        {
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
        /// For example, a payload of 5000 with a minimum of 4096 gives factor 2 and padding 3192; a
        /// payload of exactly 4096 gives 0.
        /// </summary>
        public uint GetHeaderPaddingLength(uint payloadLength, double minHeaderLength)
        {
            var factor = (uint)System.Math.Ceiling(payloadLength / minHeaderLength);
            return (uint)(minHeaderLength * factor - payloadLength);
        }

        /// <summary>
        /// FileKey and RawPart must be non-null, since DeepCopy is called on them. Other fields are
        /// copied as MemberwiseClone copies them, and the result is null if T is not compatible
        /// with Header.
        /// </summary>
        public T DeepCopy<T>() where T : class
        {
            var header = (Header)MemberwiseClone();

            header.EncryptedFileKeys = EncryptedFileKeys.Select(a => ((ICopyable)a).DeepCopy<IEncryptedAesKeyWithKeyHolderAndType>()).ToList();
            header.FileKey = ((ICopyable)FileKey).DeepCopy<IAesKey>();
            header.RawPart = ((ICopyable)RawPart).DeepCopy<IRawHeader>();

            return header as T;
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// High performance mode selects the advanced id, which allows overlapping bytes and a
        /// fixed 4096 minimum header length.
        /// </summary>
        private static string GetPreferredId()
        {
            if (DefaultRenteviaSettings.Instance.VolumeSettings.IsHighPerformanceModeEnabled)
            {
                return Id.AdvancedRsaOaep256HmacSha512;
            }

            return Id.ObfuscatedFilename;
        }

        private static string GetId(IHeader a)
        {
            return a.RawPart.Id;
        }
    }
}
