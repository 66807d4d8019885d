using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Dao;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.FileCache;
using Fenvivia.Common.Storage.Helper;
using Org.BouncyCastle.Security;
using FileMode = Fenvivia.Common.Storage.FileMode;
using FileAccess = Fenvivia.Common.Storage.FileAccess;
using FileShare = Fenvivia.Common.Storage.FileShare;
using FileOptions = Fenvivia.Common.Storage.FileOptions;
using FileAttributes = Fenvivia.Common.Storage.FileAttributes;


namespace Rentevia.EncryptedStorage
{
    /// <summary>
    /// Implements IStorageOperator by delegating to PlainOperator and adding encryption only where
    /// the methods below say so; entries whose raw names PlainOperator reports are treated as ids
    /// for the local and remote operations alike.
    /// </summary>
    public class EncryptedStorage : IStorageOperator
    {
        /// <summary>
        /// Appended to the stored name of every encrypted file; GetChildrenInfo recognises
        /// encrypted files by this ending and removes it from the names it returns.
        /// </summary>
        public const string CryptFileExtension = ".bc";
        public const string FolderHeaderExtension = ".bch";
        /// <summary>
        /// Name of the header file uploaded into each folder made by CreateDirectory;
        /// GetChildrenInfo matches listed names against it exactly, reads it and leaves it out of
        /// the result.
        /// </summary>
        public const string FolderHeaderFilename = "FolderKey.bch";

        /// <summary>
        /// Local paths are built by plain string concatenation, so this separator and the leading
        /// separators of the cache folder names are what split the segments.
        /// </summary>
        private const string FilePathSeperator = @"\";

        /// <summary>
        /// Folder names under the local storage root, each with a leading separator so they can be
        /// appended directly to RootId; the header folder receives folder header files and the
        /// upload folder holds encrypted copies before they are uploaded.
        /// </summary>
        public const string CacheDirHeader = @"\h";
        public const string CacheDirCrypt = @"\c";
        public const string CacheDirPlain = @"\p";
        public const string CacheDirUpload = @"\u";

        private readonly IEncryptionService _encryptionService;
        private readonly IUserManagementService _userManagementService;
        private readonly RenteviaSdk _bcSdk;
        private IFileCacheDao _downloadCache;
        private IFileCacheDao _presentationCache;
        /// <summary>
        /// Keys of entries known to be encrypted, formed as RootName + RootId + id; entries are
        /// appended without a duplicate check, and Contains scans the whole list.
        /// </summary>
        private static readonly List<String> EncryptedIds = new List<String>();
        /// <summary>
        /// Headers by the same key form; filled by ReadHeader, CreateDirectory and Download, and
        /// read by Upload and CreateDirectory to derive the header for a new child.
        /// </summary>
        private static readonly Dictionary<String, IHeader> HeaderCache = new Dictionary<String, IHeader>();

        /// <summary>
        /// downloadCache and presentationCache may be null, which Download treats as that cache
        /// being switched off.
        /// </summary>
        public EncryptedStorage(IStorageOperator plainOperator, RenteviaSdk bcSdk,
            IEncryptionService encryptionService, IUserManagementService userManagementService,
            IFileCacheDao downloadCache, IFileCacheDao presentationCache)
        {
            PlainOperator = plainOperator;
            _bcSdk = bcSdk;
            _encryptionService = encryptionService;
            _userManagementService = userManagementService;
            _downloadCache = downloadCache;
            _presentationCache = presentationCache;
        }

        public IStorageOperator PlainOperator { get; private set; }

        /// <summary>
        /// Only the getter works; the setter throws NotImplementedException.
        /// </summary>
        public IStorageAuthenticator Authenticator
        {
            get { return PlainOperator.Authenticator; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Only the getter works; the setter throws NotImplementedException.
        /// </summary>
        public String RootId
        {
            get { return PlainOperator.RootId; }
            set { throw new NotImplementedException(); }
        }

        public String RootName
        {
            get { return PlainOperator.RootName; }
        }

        public Boolean IsOperationAllowed(StorageOperations operation)
        {
            return PlainOperator.IsOperationAllowed(operation);
        }

        /// <summary>
        /// Encrypts the file at fileToUploadPath into the local upload folder, uploads that
        /// encrypted copy through PlainOperator and then deletes the copy; the same progress
        /// reporter sees encryption progress first and then whatever PlainOperator reports.
        /// </summary>
        public void Upload(String existingId, String parentId, String fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            IStorageOperator localStorageOperator = StorageService.GetLocalStorage();
            IHeader header = null;

            // An existing file's own header, cached by an earlier Download, is preferred so a
            // replaced file keeps its keys; otherwise the parent folder's cached header serves as
            // the template.
            if (existingId != null)
            {
                HeaderCache.TryGetValue(PlainOperator.RootName + PlainOperator.RootId + existingId, out header);
            }

            if (header == null)
            {
                HeaderCache.TryGetValue(PlainOperator.RootName + PlainOperator.RootId + parentId, out header);
            }


            // With a template the new header is derived from it together with the current user's
            // key holders and key server; without one a fresh header is created for the current
            // user alone.
            if (header != null)
            {
                header = _encryptionService.CreateHeader(header, false, _bcSdk.RenteviaCore.CurrentUser.KeyHolders, _bcSdk.RenteviaCore.CurrentUser, _userManagementService, _bcSdk.RenteviaCore.KeyServer);
            }
            else
            {
                header = _encryptionService.CreateHeader(_bcSdk.RenteviaCore.CurrentUser);
            }

            // check access
            if (!header.HasAccess(_bcSdk.RenteviaCore.CurrentUser.KeyHolders))
            {
                throw new FilenameAccessDeniedException();
            }

            // The stored name is the encoded name (when filename encryption is on) plus the .bc
            // extension, and the header records that final name.
            String fileName = Fenvivia.Common.Storage.Helper.Path.GetFileName(fileToUploadPath);
            fileName = EncryptFileName(fileName, header, false);

            if (!localStorageOperator.DirectoryExists(localStorageOperator.RootId + CacheDirUpload, cancellationToken))
            {
                localStorageOperator.CreateDirectory(localStorageOperator.RootId, CacheDirUpload, cancellationToken);
            }

            // EncryptFile reads the output stream's length to decide where the content ends, so a
            // leftover file of the same name would corrupt the result and is removed first.
            if (localStorageOperator.FileExists(localStorageOperator.RootId + @"\u" + FilePathSeperator + fileName, cancellationToken))
            {
                localStorageOperator.DeleteFile(localStorageOperator.RootId + @"\u" + FilePathSeperator + fileName, cancellationToken);
            }

            // EncryptFile disposes both streams itself; these using blocks only cover the case
            // where it throws before doing so.
            using (Stream plainStream = localStorageOperator.Open(fileToUploadPath, FileMode.Open))
            {
                using (Stream encryptedFileStream = localStorageOperator.Open(localStorageOperator.RootId + @"\u" + FilePathSeperator + fileName, FileMode.OpenOrCreate))
                {
                    EncryptFile(header, plainStream, encryptedFileStream, progress, cancellationToken);
                }
            }

            // The provider receives the encrypted copy, so its stored name is the encrypted name
            // built above, not the original file name.
            PlainOperator.Upload(existingId, parentId, localStorageOperator.RootId + @"\u" + FilePathSeperator + fileName, progress, cancellationToken);

            // delete cached file
            localStorageOperator.DeleteFile(localStorageOperator.RootId + @"\u" + FilePathSeperator + fileName, cancellationToken);
        }

        /// <summary>
        /// Builds the stored name and records it in the header. Example: "a.txt" for a file with
        /// filename encryption off becomes "a.txt.bc"; with it on, the encoded name plus ".bc";
        /// directories never get the extension.
        /// </summary>
        private string EncryptFileName(string fileName, IHeader header, bool isDirectory)
        {
            if (DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled)
            {
                fileName = _encryptionService.EncodeName(fileName, !isDirectory, header, _bcSdk.RenteviaCore.CurrentUser,_bcSdk.RenteviaCore.CurrentUser.KeyHolders, _userManagementService, _bcSdk.RenteviaCore.KeyServer);
            }

            if (!isDirectory)
            {
                fileName += CryptFileExtension;
            }

            header.SetFilename(DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled, fileName, null);
            return fileName;
        }

        /// <summary>
        /// Writes the header first, fixes the plaintext length in it, then encrypts the input in
        /// 4096-byte chunks through WriteFile at increasing plaintext offsets; progress reports the
        /// cumulative plaintext bytes. Both streams are disposed on return.
        /// </summary>
        private void EncryptFile(IHeader headerTemplate, Stream inputStream, Stream outputStream, IProgress<long> progress, CancellationToken cancellationToken)
        {
            using (inputStream)
            {
                using (outputStream)
                {
                    // Write Header
                    headerTemplate.Write(outputStream);

                    // set file length for CTR mode in order to avoid the removal of padding blocks when they are passed to the decryption buffer.
                    SetEndOfFile(headerTemplate, outputStream, inputStream.Length);

                    // WriteFile splits each chunk into cipher blocks itself, so the chunk size
                    // need not match the block size.
                    var buffer = new byte[4096];
                    long totalWritten = 0;
                    int read;
                    while ((read = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        WriteFile(headerTemplate, outputStream, totalWritten, buffer, read);
                        totalWritten += read;

                        if (progress != null)
                        {
                            progress.Report(totalWritten);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Parses the header from the start of the local encrypted file, unlocks it with the
        /// current user's key holders and checks access before writing anything; it then decrypts
        /// in 4096-byte chunks through ReadFile and returns the header so Download can cache it.
        /// </summary>
        private IHeader DecryptFile(string inFilePath, string outFilePath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            IStorageOperator localStorage = StorageService.GetLocalStorage();
            using (Stream inputStream = localStorage.Open(inFilePath, FileMode.Open))
            {
                // Parse Header
                IHeader header = _encryptionService.GetHeader(_bcSdk.RenteviaCore.CurrentUser.KeyHolders, inFilePath, inputStream, inputStream.Length);
                
                // unlock headers
                header.Unlock(_bcSdk.RenteviaCore.CurrentUser.KeyHolders);

                // check access
                if (!header.HasAccess(_bcSdk.RenteviaCore.CurrentUser.KeyHolders))
                {
                    throw new FilenameAccessDeniedException();
                }

                // Opening with OpenOrCreate would keep trailing bytes of a longer earlier file, so
                // any existing output is deleted first.
                if (localStorage.FileExists(outFilePath, cancellationToken))
                {
                    localStorage.DeleteFile(outFilePath, cancellationToken);
                }

                using (Stream outputStream = localStorage.Open(outFilePath, FileMode.OpenOrCreate))
                {
                    var buffer = new byte[4096];
                    long totalRead = 0;
                    int read;
                    // The plaintext offset passed to ReadFile is the running total, so each call
                    // continues where the previous one ended; the loop stops when ReadFile returns
                    // zero or less.
                    while ((read = ReadFile(header, inputStream, totalRead, buffer, buffer.Length)) > 0)
                    {
                        outputStream.Write(buffer, 0, read);
                        totalRead += read;

                        if (progress != null)
                        {
                            progress.Report(totalRead);
                        }
                    }
                }

                return header;
            }
        }

        /// <summary>
        /// Fetches the raw file into the local download-cache location held by decryptedFilePath,
        /// then either decrypts it or copies it to targetPath, and finally records targetPath in
        /// the presentation cache when that cache exists.
        /// </summary>
        public void Download(StorageEntryInfo file, String targetPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            IStorageOperator localStorageOperator = StorageService.GetLocalStorage();
            String cacheId = FileCacheHelper.CalculateCacheId(GetAuthenticator().Id, file);
            String decryptedFilePath = FileCacheHelper.CalculateDownloadCacheLocalId(Authenticator.Id, file);

            // download from provider if not cached
            if (_downloadCache == null || String.IsNullOrEmpty(_downloadCache.GetFilePath(cacheId)))
            {
                PlainOperator.Download(file, decryptedFilePath, progress, cancellationToken);

                // add to download cache only if caching is enabled
                if (_downloadCache != null)
                {
                    using (Stream readStream = localStorageOperator.Open(decryptedFilePath, FileMode.Open))
                    {
                        _downloadCache.Insert(cacheId, decryptedFilePath, readStream.Length);
                    }
                }
            }
            
            // we don't need to decrypt it if it is already in the presentation cache
            String fileCacheLocalId = FileCacheHelper.CalculatePresentationCacheLocalId(Authenticator.Id, file);

            // The shortcut applies only when the target is the presentation cache location itself
            // and that cache already holds the entry; any other targetPath is always written
            // again.
            if (_presentationCache != null && fileCacheLocalId.Equals(targetPath) && !String.IsNullOrEmpty(_presentationCache.GetFilePath(cacheId)))
            {
                return;
            }

            // Only the last folder level above the presentation cache location is created; the
            // level above it must already exist.
            String parentId = Fenvivia.Common.Storage.Helper.Path.GetParent(fileCacheLocalId);
            if (!localStorageOperator.DirectoryExists(parentId, cancellationToken))
            {
                localStorageOperator.CreateDirectory(Fenvivia.Common.Storage.Helper.Path.GetParent(parentId), Fenvivia.Common.Storage.Helper.Path.GetFileName(parentId), cancellationToken);
            }

            // The Encrypted flag set by GetChildrenInfo (for .bc files and folders with encoded
            // names) decides between decrypting and a plain copy.
            if ((file.Attributes & FileAttributes.Encrypted) == FileAttributes.Encrypted)
            {
                try
                {
                    

                    // decrypt file to target path
                    IHeader header = DecryptFile(decryptedFilePath, targetPath, progress, cancellationToken);
                    // Caching the header under the file's id lets a later Upload with this id as
                    // existingId reuse the same keys.
                    HeaderCache[PlainOperator.RootName + PlainOperator.RootId + file.Id] = header;
                }
                catch (AccessDeniedException)
                {
                    throw new AccessDeniedException();
                }
                catch (HeaderException e)
                {
                    throw new CloudStorageException(e.Message);
                }
                catch (EncryptionException e)
                {
                    throw new CloudStorageException(e.Message);
                }
            }
            else
            {
                // no need to decrypt
                localStorageOperator.CopyFile(decryptedFilePath, Fenvivia.Common.Storage.Helper.Path.GetParent(targetPath), Fenvivia.Common.Storage.Helper.Path.GetFileName(targetPath), cancellationToken);
            }

            // add to presentation cache
            if (_presentationCache != null)
            {
                using (Stream readStream = localStorageOperator.Open(targetPath, FileMode.Open))
                {
                    _presentationCache.Insert(cacheId, targetPath, readStream.Length);
                }
            }
        }

        /// <summary>
        /// Returns the same object as the Authenticator property.
        /// </summary>
        private IStorageAuthenticator GetAuthenticator()
        {
            return PlainOperator.Authenticator;
        }

        /// <summary>
        /// This and the following pass-through members hand ids, streams and structure to
        /// PlainOperator unchanged, so opened streams carry the raw stored bytes, header included.
        /// </summary>
        public Stream Open(String id, FileMode mode, FileAccess access, FileShare share, FileOptions options)
        {
            return PlainOperator.Open(id, mode, access, share, options);
        }

        public Stream Open(String id, FileMode mode)
        {
            return PlainOperator.Open(id, mode);
        }

        public CountingOutputStream Open(String id, IProgress<long> progress, CancellationToken cancellationToken)
        {
            return PlainOperator.Open(id, progress, cancellationToken);
        }

        public Boolean FileExists(String id, CancellationToken cancellationToken)
        {
            return PlainOperator.FileExists(id, cancellationToken);
        }

        public Boolean DirectoryExists(String id, CancellationToken cancellationToken)
        {
            return PlainOperator.DirectoryExists(id, cancellationToken);
        }

        public void CopyFile(String id, String targetParentId, CancellationToken cancellationToken)
        {
            PlainOperator.CopyFile(id, targetParentId, cancellationToken);
        }

        public void CopyFile(String id, String targetParentId, String desiredNewName, CancellationToken cancellationToken)
        {
            PlainOperator.CopyFile(id, targetParentId, desiredNewName, cancellationToken);
        }

        public void CopyDirectory(String id, String targetParentId, CancellationToken cancellationToken)
        {
            PlainOperator.CopyDirectory(id, targetParentId, cancellationToken);
        }

        public void MoveFile(String id, String targetParentId, CancellationToken cancellationToken)
        {
            PlainOperator.MoveFile(id, targetParentId, cancellationToken);
        }

        public void MoveDirectory(String id, String targetParentId, CancellationToken cancellationToken)
        {
            PlainOperator.MoveDirectory(id, targetParentId, cancellationToken);
        }

        /// <summary>
        /// For ids recorded in EncryptedIds the new name is encoded when filename encryption is on,
        /// and .bc is appended whether or not it is on, matching the form EncryptFileName produces;
        /// other ids are renamed verbatim. Example: "b.txt" for a known encrypted file with
        /// encryption off becomes "b.txt.bc".
        /// </summary>
        public void RenameFile(String id, String name, CancellationToken cancellationToken)
        {
            if (EncryptedIds.Contains(PlainOperator.RootName + PlainOperator.RootId + id) && DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled)
            {
                // Unlike EncryptFileName, this encoding gets only the current user, not the file's
                // header.
                name = _encryptionService.EncodeName(name, true, _bcSdk.RenteviaCore.CurrentUser);
            }

            if (EncryptedIds.Contains(PlainOperator.RootName + PlainOperator.RootId + id))
            {
                name += CryptFileExtension;
            }

            cancellationToken.ThrowIfCancellationRequested();

            PlainOperator.RenameFile(id, name, cancellationToken);
        }

        /// <summary>
        /// Same as RenameFile except that directory names never get the .bc extension.
        /// </summary>
        public void RenameDirectory(String id, String name, CancellationToken cancellationToken)
        {
            if (EncryptedIds.Contains(PlainOperator.RootName + PlainOperator.RootId + id) && DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled)
            {
                name = _encryptionService.EncodeName(name, false, _bcSdk.RenteviaCore.CurrentUser);
            }

            cancellationToken.ThrowIfCancellationRequested();
            PlainOperator.RenameDirectory(id, name, cancellationToken);
        }

        public void DeleteFile(String id, CancellationToken cancellationToken)
        {
            PlainOperator.DeleteFile(id, cancellationToken);
        }

        public void DeleteDirectory(String id, CancellationToken cancellationToken)
        {
            PlainOperator.DeleteDirectory(id, cancellationToken);
        }

        public void SetAttributes(String id, FileAttributes newAttributes)
        {
            PlainOperator.SetAttributes(id, newAttributes);
        }

        /// <summary>
        /// A known encrypted id returns the Encrypted flag alone, so any other attribute
        /// PlainOperator would report for it is not returned.
        /// </summary>
        public FileAttributes GetAttributes(String id)
        {
            if (EncryptedIds.Contains(PlainOperator.RootName + PlainOperator.RootId + id))
            {
                return FileAttributes.Encrypted;
            }
            return PlainOperator.GetAttributes(id);
        }

        /// <summary>
        /// Creates an encrypted folder: encodes the name when enabled, derives a folder header from
        /// the parent's cached header or makes a fresh one, writes it to a local file, creates the
        /// folder through PlainOperator and uploads the header file into it, then records the new
        /// folder as encrypted with its header cached.
        /// </summary>
        public String CreateDirectory(String parentId, String name, CancellationToken cancellationToken)
        {
            if (DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled)
            {
                name = _encryptionService.EncodeName(name, false, _bcSdk.RenteviaCore.CurrentUser);
            }

            cancellationToken.ThrowIfCancellationRequested();

            IHeader folderKey;
            HeaderCache.TryGetValue(PlainOperator.RootName + PlainOperator.RootId + parentId, out folderKey);

            // check if we are creating a sub folder
            if (folderKey != null)
            {
                folderKey = _encryptionService.CreateHeader(folderKey, false, _bcSdk.RenteviaCore.CurrentUser.KeyHolders, _bcSdk.RenteviaCore.CurrentUser, _userManagementService, _bcSdk.RenteviaCore.KeyServer);
            }
            else
            {
                folderKey = _encryptionService.CreateHeader(_bcSdk.RenteviaCore.CurrentUser);
            }

            // The header records the final folder name before the access check, so a header the
            // current user cannot open stops the call before anything is created remotely.
            folderKey.SetFilename(DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled, name, null);
            if (!folderKey.HasAccess(_bcSdk.RenteviaCore.CurrentUser.KeyHolders))
            {
                throw new FilenameAccessDeniedException();
            }

            cancellationToken.ThrowIfCancellationRequested();

            IStorageOperator localStorage = StorageService.GetLocalStorage();
            // The local header file path is the same for every call, so it is deleted and
            // rewritten each time; its name is what the uploaded file is called and what
            // GetChildrenInfo looks for.
            String headerFileLocal = localStorage.RootId + CacheDirHeader + @"\" + FolderHeaderFilename;

            if (!localStorage.DirectoryExists(localStorage.RootId + CacheDirHeader, cancellationToken))
            {
                // Removing the separator turns the header folder name into a single segment to
                // create directly under the local root.
                localStorage.CreateDirectory(localStorage.RootId, CacheDirHeader.Replace(FilePathSeperator, ""), cancellationToken);
            }

            if (localStorage.FileExists(headerFileLocal, cancellationToken))
            {
                localStorage.DeleteFile(headerFileLocal, cancellationToken);
            }

            using (Stream destStream = StorageService.GetLocalStorage().Open(headerFileLocal, FileMode.OpenOrCreate))
            {
                folderKey.Write(destStream);
            }

            String folderId = PlainOperator.CreateDirectory(parentId, name, cancellationToken);
            // The header file is uploaded into the new folder as a new file, without progress
            // reporting.
            PlainOperator.Upload(null, folderId, headerFileLocal, null, cancellationToken);

            EncryptedIds.Add(PlainOperator.RootName + PlainOperator.RootId + folderId);
            // Dictionary.Add throws ArgumentException if this key is already present.
            HeaderCache.Add(PlainOperator.RootName + PlainOperator.RootId + folderId, folderKey);

            return folderId;
        }

        /// <summary>
        /// Stores the file under an encoded name (when enabled) with .bc appended and returns
        /// PlainOperator's stream for it; the id recorded in EncryptedIds is parentId combined with
        /// that stored name rather than an id reported by the provider.
        /// </summary>
        public Stream CreateFile(String parentId, String name, CancellationToken cancellationToken)
        {
            if (DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled)
            {
                name = _encryptionService.EncodeName(name, true, _bcSdk.RenteviaCore.CurrentUser);
            }

            name += CryptFileExtension;
            cancellationToken.ThrowIfCancellationRequested();

            Stream outputStream = PlainOperator.CreateFile(parentId, name, cancellationToken);
            EncryptedIds.Add(PlainOperator.RootName + PlainOperator.RootId + Fenvivia.Common.Storage.Helper.Path.Combine(parentId, name));

            return outputStream;
        }

        /// <summary>
        /// Lists a folder through PlainOperator, turning raw entries into the names and attributes
        /// shown to the user: the folder header file is read and left out, encrypted names are
        /// decoded and marked, and the result is written to the storage entry info cache for this
        /// location.
        /// </summary>
        public List<StorageEntryInfo> GetChildrenInfo(String parentId, CancellationToken cancellationToken)
        {
            try
            {
                // Refreshing the user first keeps the key holders used for decoding current; a
                // failure is only logged so the listing still proceeds.
                _bcSdk.RenteviaCore.UserManagementService.RefreshUser(null);
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("Refresh user failed ({0}).", e.Message);
                Log.FileSystem.Error(e);
            }
            

            List<StorageEntryInfo> children = PlainOperator.GetChildrenInfo(parentId, cancellationToken);
            var entryList = new List<StorageEntryInfo>();

            foreach (StorageEntryInfo childInfo in children)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The header file marks the parent folder as encrypted and puts its header in
                // HeaderCache, which later uploads and folder creations inside it use as their
                // template.
                if (childInfo.Name.Equals(FolderHeaderFilename))
                {
                    // ReadHeader throws FilenameAccessDeniedException when the user has no access,
                    // which aborts the whole listing.
                    ReadHeader(parentId, childInfo, cancellationToken);
                    EncryptedIds.Add(PlainOperator.RootName + PlainOperator.RootId + parentId);
                }
                else
                {
                    if (childInfo.IsDirectory)
                    {
                        // A folder counts as encrypted when its name is an encoded string or when
                        // its id was recorded earlier, as for folders made by CreateDirectory with
                        // filename encryption off.
                        if (_encryptionService.IsEncryptedString(childInfo.Name))
                        {
                            DecodeName(childInfo);
                            childInfo.Attributes |= FileAttributes.Encrypted;
                            EncryptedIds.Add(PlainOperator.RootName + PlainOperator.RootId + childInfo.Id);
                        }
                        else if (EncryptedIds.Contains(PlainOperator.RootName + PlainOperator.RootId + childInfo.Id))
                        {
                            childInfo.Attributes |= FileAttributes.Encrypted;
                        }

                    }
                    else if (childInfo.Name.EndsWith(CryptFileExtension))
                    {
                        childInfo.Name = Util.RemoveRenteviaFileExtension(childInfo);
                        if (_encryptionService.IsEncryptedString(childInfo.Name))
                        {
                            DecodeName(childInfo);
                        }
                        childInfo.Attributes |= FileAttributes.Encrypted;
                        EncryptedIds.Add(PlainOperator.RootName + PlainOperator.RootId + childInfo.Id);
                    }

                    // The dot check runs on the decoded name, so an encoded name that decodes to
                    // ".x" is hidden when the setting is on.
                    if (_bcSdk.RenteviaCore.RenteviaSettings.VolumeSettings.HideDotFilesAndFolders && childInfo.Name.StartsWith("."))
                    {
                        childInfo.Attributes |= FileAttributes.Hidden;
                    }

                    entryList.Add(childInfo);
                }
            }

            IMobileLocation mobileLocation = DaoFactory.MobileLocationDao.GetMobileLocation(PlainOperator.Authenticator.Id);
            DaoFactory.StorageEntryInfoCacheDao.UpdateStorageEntryInfos(entryList, parentId, mobileLocation);
            return entryList;
        }

        /// <summary>
        /// When decoding fails the entry keeps its encoded name and the exception is swallowed; the
        /// entry is hidden only if the volume setting asks for it.
        /// </summary>
        private void DecodeName(StorageEntryInfo info)
        {
            try
            {
                info.Name = _encryptionService.DecodeName(info.Name, _bcSdk.RenteviaCore.CurrentUser.KeyHolders);
            }
            catch(Exception)
            {
                if (_bcSdk.RenteviaCore.RenteviaSettings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames)
                {
                    info.Attributes |= FileAttributes.Hidden;
                }
            }
        }

        public StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            return PlainOperator.GetAccountInfo(cancellationToken);
        }

        public StorageEntryInfo GetSpecialFolder(SpecialFolder folder)
        {
            return PlainOperator.GetSpecialFolder(folder);
        }

        /// <summary>
        /// Downloads a folder's header file to a temporary local file, parses it with the current
        /// user's key holders, stores it in HeaderCache under the parent folder's key (replacing
        /// any earlier one), deletes the temporary file and then checks access, so the header stays
        /// cached even when access is denied.
        /// </summary>
        private void ReadHeader(String parentId, StorageEntryInfo headerInfo, CancellationToken cancellationToken)
        {
            IStorageOperator localFileSystem = StorageService.GetLocalStorage();

            if (!localFileSystem.DirectoryExists(localFileSystem.RootId + CacheDirHeader, cancellationToken))
            {
                localFileSystem.CreateDirectory(localFileSystem.RootId, CacheDirHeader.Replace(FilePathSeperator, ""), cancellationToken);
            }


            String headerDirectory = localFileSystem.RootId + CacheDirHeader;
            // The temporary name is the string hash of the header file's id plus .bch inside the
            // header folder, for example RootId + "\h\" + hash + ".bch".
            String tmpHeaderFile = headerDirectory + FilePathSeperator + headerInfo.Id.GetHashCode() +
                                   FolderHeaderExtension;

            PlainOperator.Download(headerInfo, tmpHeaderFile, null, cancellationToken);

            using (Stream headerStream = StorageService.GetLocalStorage().Open(tmpHeaderFile, FileMode.Open))
            {
                IHeader folderKey = _encryptionService.GetHeader(_bcSdk.RenteviaCore.CurrentUser.KeyHolders, parentId, headerStream, headerStream.Length);
                

                if (HeaderCache.ContainsKey(PlainOperator.RootName + PlainOperator.RootId + parentId))
                {
                    HeaderCache[PlainOperator.RootName + PlainOperator.RootId + parentId] = folderKey;
                }
                else
                {
                    HeaderCache.Add(PlainOperator.RootName + PlainOperator.RootId + parentId, folderKey);
                }
                localFileSystem.DeleteFile(tmpHeaderFile, cancellationToken);
                if (!folderKey.HasAccess(_bcSdk.RenteviaCore.CurrentUser.KeyHolders))
                {
                    throw new FilenameAccessDeniedException();
                }
            }
        }

        /// <summary>
        /// Encrypts or decrypts up to one block: the IV is derived from the header IV and the block
        /// number, so any block can be processed on its own; a new AES provider is obtained on
        /// every call and the returned count is what it produced.
        /// </summary>
        private int CryptBlock(IHeader header, byte[] input, int inputOffset, byte[] output, int outputOffset, int count, long blockNum,
                              CryptoStreamMode streamMode)
        {
            // build block ivec
            Byte[] blockIVec = HashUtils.SetIVec(header.Iv, (ulong)blockNum, header.FileKey.ForEncryption);

            // Example with a 16-byte block size: a count of 16 uses no padding, a count of 5 uses
            // the header's padding mode.
            PaddingMode padding = count == header.GetBlockSize() ? PaddingMode.NoPadding : header.GetPadding();

            ISecAesCryptoServiceProvider aes = _encryptionService.GetAesCryptoProvider(header.FileKey, blockIVec,
                                                                                      header.GetMode(), padding);
            return aes.Crypt(input, inputOffset, output, outputOffset, count, streamMode);
        }

        /// <summary>
        /// Decrypts plaintext bytes offset..offset+bytesToRead-1 into buffer by reading and
        /// decrypting whole blocks. Example with 16-byte blocks and 40 bytes of ciphertext after
        /// the header, offset 0, bytesToRead 4096: cipherEnd is clamped to 40, blocks 0 to 2 are
        /// read (48 bytes requested), block 2 decrypts only its 8 bytes, and 40 is returned.
        /// </summary>
        private int ReadFile(IHeader header, Stream stream, long offset, byte[] buffer, int bytesToRead)
        {
            int blockSize = header.GetBlockSize();

            long cipherEndReal = stream.Length - header.GetLength();
            long cipherEnd = offset + bytesToRead - 1;

            // When the requested end falls in the same block as the real end, the padding length
            // is added so the final block is read whole.
            if(cipherEndReal / blockSize == cipherEnd / blockSize)
            {
                cipherEnd += header.RawPart.CipherPaddingLength;
            }

            if(cipherEnd > cipherEndReal)
            {
                cipherEnd = cipherEndReal;
            }

            int startOffsetInBlock = (int) (offset % blockSize);

            long startBlock = offset / blockSize;
            long endBlock = cipherEnd / blockSize;

            int needReadBytes = (int) (endBlock - startBlock + 1)*blockSize;

            var tmpCipherBuffer = new byte[needReadBytes];
            // Decrypts straight into the caller's buffer only when the read starts on a block
            // boundary and the buffer can take all the blocks; otherwise a temporary buffer is
            // used and the part from startOffsetInBlock onward is copied afterwards.
            byte[] tmpOutputBuffer = (bytesToRead >= needReadBytes) && startOffsetInBlock == 0 ? buffer : new byte[needReadBytes];

            // Ciphertext begins right after the header, block by block, so block n starts at
            // header length + n * blockSize.
            stream.Seek(header.GetLength() + startBlock*blockSize, SeekOrigin.Begin);
            //Read cipher file
            stream.Read(tmpCipherBuffer, 0, needReadBytes);
        
            int totalCount = 0;

            for (long o = startBlock; o <= endBlock; o++)
            {
                int length = (int) (blockSize*(o - startBlock));

                totalCount += ReadOneBlock(header, stream, tmpCipherBuffer, length, tmpOutputBuffer, length, o);
            }

            if (tmpOutputBuffer != buffer)
            {
                CommonUtils.CopyByteArrayTo(tmpOutputBuffer, startOffsetInBlock, totalCount - startOffsetInBlock, buffer, 0);
            }

            // The result is the decrypted byte count minus the skipped lead-in, capped at
            // bytesToRead.
            if (totalCount < startOffsetInBlock + bytesToRead)
            {
                totalCount -= startOffsetInBlock;
            }
            else
            {
                totalCount = bytesToRead;
            }

            return totalCount;
        }


        /// <summary>
        /// Decrypts one block; the block at index cipherLength / blockSize decrypts only the
        /// cipherLength % blockSize bytes that remain, every other block a full block. Example: 40
        /// bytes of ciphertext with 16-byte blocks gives 16, 16 and 8 bytes for blocks 0, 1 and 2;
        /// with 32 bytes, block 2 gets a length of zero.
        /// </summary>
        private int ReadOneBlock(IHeader header, Stream stream, byte[] input, int inputOffset, byte[] output,
                                     int outputOffset, long blockNum)
        {
            int blockSize = header.GetBlockSize();

            long cipherStartReal = header.GetLength();
            long cipherLenReal = stream.Length - cipherStartReal;

            int skipLen;
            int readed;

            // do not crypt padding bytes if it's the last block in the file
            long lastCompleteBlockIndex = cipherLenReal/blockSize;
            long lastCompleteBlockLen = lastCompleteBlockIndex*blockSize;

            if (blockNum == lastCompleteBlockIndex)
            {
                skipLen = (int) (cipherLenReal - lastCompleteBlockLen);
            }
            else
            {
                skipLen = blockSize;
            }

            try
            {
                // decrypt data
                readed = CryptBlock(header, input, inputOffset, output, outputOffset, skipLen, blockNum,
                                      CryptoStreamMode.Read);
            }
            catch (InvalidPaddingException)
            {
                // On invalid padding the block's output is filled with zero bytes of the same
                // length instead of failing the read.
                var tmpBuffer = new byte[skipLen];
                Array.Copy(tmpBuffer, 0, output, outputOffset, skipLen);
                readed = skipLen;
            }
            
            return readed;
        }

        /// <summary>
        /// Encrypts bytesToWrite plaintext bytes at plaintext offset into the blocks they touch,
        /// merging with existing content in partly covered blocks, collects the encrypted blocks in
        /// memory and writes them in one piece at header length + firstBlock * blockSize. It always
        /// returns bytesToWrite.
        /// </summary>
        private int WriteFile(IHeader header, Stream stream, long offset, byte[] input, int bytesToWrite)
        {
            int blockSize = header.GetBlockSize();

            long firstBlock = offset / blockSize;
            long lastBlock = ( offset  + bytesToWrite - 1) / blockSize;
           
            // Index of the block holding the last current content byte; writing that starts beyond
            // it first moves the end of file through SetEndOfFile.
            long filecontentLen = (stream.Length - (long) header.GetOverhead() - 1) / blockSize;
            
            if(firstBlock > filecontentLen) // end of file has to be newly set
            {
                SetEndOfFile(header, stream, offset + bytesToWrite);
            }

            int lastLen = (int)(lastBlock - firstBlock + 1) * blockSize;
            
            //we need aligned firstBlock to write at positin BlockPart
            int lengtOfBlockPart = (int) (offset % blockSize);
            // Receives one encrypted block at a time before it is appended to the memory stream.
            var tmpInput = new byte[blockSize];

            using (var tmpStream = new MemoryStream(lastLen))
            {
                // Example with 16-byte blocks, offset 10 and 30 bytes: block 0 takes input 0..5 at
                // position 10, block 1 takes input 6..21, block 2 takes input 22..29, which
                // accounts for all 30 bytes.
                for (long o = firstBlock; o <= lastBlock; o++)
                {
                    int inputOffset = 0;
                    int count = bytesToWrite;
                    int blockOffset = 0;

                    if (o == firstBlock)
                    {
                        blockOffset = lengtOfBlockPart;

                        if (blockOffset + bytesToWrite > blockSize)
                        {
                            count = blockSize - blockOffset;
                        }
                    }
                    else
                    {
                        if (lengtOfBlockPart > 0)
                        {
                            inputOffset = (int)(blockSize - lengtOfBlockPart + blockSize * (o - firstBlock - 1));
                        }
                        else
                        {
                            inputOffset = (int)(blockSize * (o - firstBlock));
                        }

                        if (bytesToWrite - inputOffset < blockSize)
                        {
                            count = bytesToWrite - inputOffset;
                        }
                        else
                        {
                            count = blockSize;
                        }
                    }

                    
                    int writed = WriteOneBlock(header, stream, input, inputOffset, tmpInput, 0, o, blockOffset, count);

                    tmpStream.Write(tmpInput, 0, writed);
                }

                long streamoffset = header.GetLength() + firstBlock * blockSize;
                stream.Seek(streamoffset, SeekOrigin.Begin);

                stream.Write(tmpStream.ToArray(), 0, (int)tmpStream.Length);
            }

            return bytesToWrite;
        }


        /// <summary>
        /// Encrypts one block whose new bytes occupy positions blockOffset..blockOffset+count-1.
        /// When existing plaintext lies before them, or after them without the write reaching the
        /// content end, the current block is decrypted through ReadFile and the new bytes are
        /// spliced in, so the whole block is re-encrypted with its old surroundings.
        /// </summary>
        private int WriteOneBlock(IHeader header, Stream stream, byte[] input, int inputOffset, byte[] output,
                                      int outputOffset, long blockNum, int blockOffset, int count)
        {
            int blockSize = header.GetBlockSize();

            long cipherEndReal = stream.Length - (long)(ulong)header.GetOverhead();

            // The write counts as reaching the content end when its last byte lands at or past the
            // current ciphertext length, in which case no old tail is kept.
            bool isContentAfter = blockNum * blockSize + blockOffset + count >= cipherEndReal;
            bool headContainsFileContent = blockOffset > 0;
            bool tailContainsFileContent = !isContentAfter && (blockOffset + count < blockSize);

            byte[] tmpIn;
            int inOffset;

            //If the buffer must be filling with old content
            if (headContainsFileContent || tailContainsFileContent)
            {
              var tmp = new MemoryStream();
    
              var tmpBuffer = new byte[blockSize];
              int readedBlockSize = ReadFile(header, stream, blockNum * blockSize, tmpBuffer, blockSize);
    
              if(headContainsFileContent)
              {
                tmp.Write(tmpBuffer, 0, blockOffset);
              }
    
              tmp.Write(input, inputOffset, count);
    
              // The tail is re-evaluated against the bytes actually decrypted, so a short final
              // block contributes only what it really holds.
              tailContainsFileContent = (blockOffset + count < readedBlockSize);
    
              if(tailContainsFileContent)
              {
                int tailOffset = blockOffset + count;
                int tailLength = readedBlockSize - tailOffset;
    
                
                tmp.Write(tmpBuffer, tailOffset, tailLength);
              }
    
                tmpIn = tmp.ToArray();
                inOffset = 0;
                count = tmpIn.Length;
            }
            else
            {
                tmpIn = input;
                inOffset = inputOffset;
            }
    
            return CryptBlock(header, tmpIn, inOffset, output, outputOffset, count, blockNum, CryptoStreamMode.Write);
        }

        /// <summary>
        /// Changes the plaintext length recorded in the header and moves the stream to the new end,
        /// re-encrypting the one block whose filled length changes. The plaintext of that block is
        /// read before the header changes and written back afterwards. Nothing happens when the
        /// length is already correct.
        /// </summary>
        private void SetEndOfFile(IHeader header, Stream stream, long length)
        {
            int blockSize = header.GetBlockSize();

            long filecontentLen = stream.Length - (long)header.GetOverhead();

            if (length == filecontentLen)
            {
                return;
            }

            long lastBlockNum = filecontentLen / blockSize;
            long newBlockNum = length / blockSize;

            bool truncateBlockPart = filecontentLen % blockSize > 0;
            bool setBlockPart = length % blockSize > 0;

            long minBlockNum = 0;
            int blockContentLength = 0;

            // shrinking file
            var blockContent = new byte[blockSize];

            // Example with 16-byte blocks shrinking from 40 to 20: 20 % 16 = 4, so the first 4
            // bytes of block 1 (offsets 16..19) are kept and rewritten; shrinking to 32 keeps no
            // block because the new end is block-aligned.
            if (length < filecontentLen)
            {
                // if new length truncate block
                if (setBlockPart)
                {
                    minBlockNum = newBlockNum;
                    blockContentLength = (int)(length % blockSize);
                }
            }

            // expanding file
            else
            {
                // if old length contains truncated block -> get content
                if (truncateBlockPart)
                {
                    minBlockNum = lastBlockNum;

                    if ((lastBlockNum + 1) * blockSize <= length)
                    {
                        blockContentLength = blockSize;
                    }
                    else
                    {
                        blockContentLength = (int)(length % blockSize);
                    }
                }
            }

            if (blockContentLength > 0)
            {
                ReadFile(header, stream, minBlockNum * blockSize, blockContent, blockSize);
            }

            header.SetFileLength(stream, length);

            // The stream is positioned at overhead + length so a following write starts at the new
            // end.
            long streamOffset = (long)header.GetOverhead() + length;
            stream.Seek(streamOffset, SeekOrigin.Begin);

            if (blockContentLength > 0)
            {
                WriteFile(header, stream, minBlockNum * blockSize, blockContent, blockContentLength);
            }
        }
    }
}
