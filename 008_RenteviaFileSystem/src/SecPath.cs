/*
 * Resolves a virtual path seen by the CallbackFS file system into a physical path under one
 * configured root folder. On disk, directory and file names may be encrypted, and files may carry
 * a ".bc" suffix. The constructor stores the keys and encryption service and calls Initialize,
 * which splits the name into root folder, directory part and file name; PhysicalPath then walks
 * those parts. The walk uses FileCache for existence checks and listings, FilenameCache for known
 * virtual-to-physical mappings, and FilenameCipher to decode encrypted names, recording each
 * decoded name back into FilenameCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using Rentevia.Core;
using Rentevia.Core.ISessions;
using Rentevia.Core.IUserManagment;
using CallbackFS;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Handle info whose UserContext is a plain settable property.
    /// </summary>
    internal class SecCbFsHandleInfo : CbFsHandleInfo
    {
        public override IntPtr UserContext { get; set; }
    }

    internal class SecPath
    {
        public IRootFolder RootFolder;
        public string VirtualDirPath;
        public string VirtualFilename;
        private string _physicalFilepath;

        public IEncryptionService EncryptionService { get; set; }
        protected IKeyHolder CurrentUser { get; set; }
        protected List<IKeyHolder> KeyHolders { get; set; }

        public string PhysicalPath
        {
            get
            {
                // The field is cleared first, so each read recomputes the path.
                _physicalFilepath = null;
                if (_physicalFilepath == null)
                {
                    // Fast path: the virtual parts are tried unchanged as physical names. The
                    // ".bc" check comes second, so a suffixed file wins if both exist.
                    string sPath = Path.Combine(RootFolder.Path, VirtualDirPath, VirtualFilename);

                    if (FileCache.Current.Exists(sPath))
                        _physicalFilepath = sPath;

                    if(FileCache.Current.Exists(sPath + ".bc"))
                        _physicalFilepath = sPath + ".bc";

                    if (_physicalFilepath != null)
                        return _physicalFilepath;


                    string currentPathPhysical = RootFolder.Path;
                    // The virtual walk starts at the separator plus the root folder name, e.g.
                    // \Docs, matching the keys stored in FilenameCache.
                    string currentPathVirtual = String.Concat(Path.DirectorySeparatorChar, RootFolder.FolderName);
                    List<string> nameElements = VirtualDirPath.Length == 0 ? new List<string>() : new List<string>(VirtualDirPath.Split(Path.DirectorySeparatorChar));
                    nameElements.Add(VirtualFilename);

                    // Stops at the first empty name, so a bare root folder (VirtualFilename empty)
                    // resolves to RootFolder.Path.
                    for (int i = 0; i < nameElements.Count && !String.IsNullOrEmpty(nameElements[i]); i++)
                    {
                        // Once a physical directory is missing, the root path joined with all
                        // virtual names is returned without further lookup.
                        if (!FileCache.Current.DirectoryExists(currentPathPhysical))
                            return Path.Combine(RootFolder.Path, String.Join(Path.DirectorySeparatorChar.ToString(), nameElements));

                        string decryptedName = null;

                        if (FilenameCache.Current.TryGetPhysicalPath(Path.Combine(currentPathVirtual, nameElements[i]), out decryptedName))
                        {
                            // A cached mapping holds a full physical path; only its last segment
                            // is appended to the physical path built so far.
                            decryptedName = FileSystemUtils.GetFileName(decryptedName);
                            currentPathPhysical = Path.Combine(currentPathPhysical, decryptedName);
                            currentPathVirtual = Path.Combine(currentPathVirtual, nameElements[i]);
                            continue;
                        }

                        string directPath = Path.Combine(currentPathPhysical, nameElements[i]);

                        if (FileCache.Current.Exists(directPath))
                        {
                            currentPathPhysical = directPath;
                            currentPathVirtual = Path.Combine(currentPathVirtual, nameElements[i]);
                        }
                        else if (FileCache.Current.Exists(directPath + ".bc"))
                        {
                            currentPathPhysical = directPath + ".bc";
                            currentPathVirtual = Path.Combine(currentPathVirtual, nameElements[i]);
                        }
                        else if (_isCaseInsensitiveFilename || i + 1 != nameElements.Count) {
                            
                            // check all names and try to match with given name
                            bool matched = false;
                            // Scanning happens for every directory level, and for the last name
                            // only in case-insensitive mode; the comparison lower-cases both
                            // sides.
                            string test = nameElements[i].ToLower();
                            // With at least two names still after this one, only subdirectories
                            // are listed; otherwise files are included too.
                            var resultFiles = i + 2 < nameElements.Count ? FileCache.Current.GetDirectoryEntryInfos(currentPathPhysical) : FileCache.Current.GetFileSystemEntryInfos(currentPathPhysical);
                            foreach (var fileEntry in resultFiles)
                            {
                                // Entries that fail to decode are skipped silently and the scan
                                // goes on.
                                try
                                {
                                    decryptedName = FileSystemUtils.GetFileName(fileEntry.FullPath);
                                    if (FileSystemUtils.IsEncryptedFilename(decryptedName))
                                    {
                                        string path;
                                        // Directory names are decoded as they are; file names are
                                        // decoded after the ".bc" suffix is cut off.
                                        if (FileSystemUtils.IsDirectory(fileEntry.Attributes))
                                            path = FilenameCipher.DecodeName(decryptedName, this.KeyHolders, this.EncryptionService);
                                        else
                                            path = FilenameCipher.DecodeName(decryptedName.Substring(0, decryptedName.Length - ".bc".Length), this.KeyHolders, this.EncryptionService);

                                        string physicalPath = Path.Combine(currentPathVirtual, path);

                                        // Every decoded entry is cached, matching or not, under
                                        // its decoded virtual path (held in physicalPath), so
                                        // later walks hit the cache.
                                        FilenameCache.Current.AddPath(fileEntry.FullPath, physicalPath);

                                        if (path.ToLower() == test)
                                        {
                                            matched = true;
                                            // The name is replaced with its decoded spelling, so
                                            // the virtual path follows the stored case;
                                            // decryptedName still holds the physical name used
                                            // below.
                                            nameElements[i] = path;
                                            break;
                                        }
                                    }
                                }
                                catch (Exception) { }
                            }
                            if (matched == false)
                            {
                                // we didn't match the complete request, the rest of the path are new creations
                                var rest = new string[nameElements.Count - i];
                                // The unmatched name and all names after it are appended
                                // unchanged, e.g. physical R\X1 with remaining [new, f.txt] gives
                                // R\X1\new\f.txt.
                                nameElements.CopyTo(i, rest, 0, rest.Length);
                                var restPath = string.Join(Path.DirectorySeparatorChar.ToString(), rest);
                                _physicalFilepath = Path.Combine(currentPathPhysical, restPath);
                                return _physicalFilepath;
                            }
                            currentPathPhysical = Path.Combine(currentPathPhysical, decryptedName);
                            currentPathVirtual = Path.Combine(currentPathVirtual, nameElements[i]);
                        }
                        else
                        {
                            // new file in an existing folder: the given name is the physical one
                            currentPathPhysical = directPath;
                        }
                    }
                    _physicalFilepath = currentPathPhysical;
                }
                return _physicalFilepath; 
            }
        }

        private bool _isCaseInsensitiveFilename;

        public string PhysicalFilename
        {
            get { return FileSystemUtils.GetFileName(this.PhysicalPath); }
        }
        
        public SecPath(FileOperations fileOps, string filename, IEncryptionService encryptionService, List<IKeyHolder> keyHolders, IKeyHolder currentUser, bool isCaseInsensitiveFilename = true)
        {
            this.EncryptionService = encryptionService;
            this.KeyHolders = keyHolders;
            this.CurrentUser = currentUser;
            this.Initialize(fileOps, filename);
            // Set after Initialize, which does not read it; only PhysicalPath uses it.
            this._isCaseInsensitiveFilename = isCaseInsensitiveFilename;
        }
        
        public void Initialize(FileOperations fileOps, string filename)
        {
            // A leading backslash is dropped so the first split element is the root folder name.
            if (filename.StartsWith("\\"))
                filename = filename.Substring(1);

            string[] virtualLevels = filename.Split(Path.DirectorySeparatorChar);
            // Root folders match by the last segment of their Path, ignoring case; with no match,
            // RootFolder stays null.
            this.RootFolder = fileOps.Volume.RootFolderSettings.RootFolders.FirstOrDefault(rf => Path.GetFileName(rf.Path).Equals(virtualLevels[0], StringComparison.CurrentCultureIgnoreCase));
            // E.g. \Docs\a\b\c.txt splits into [Docs, a, b, c.txt], giving VirtualDirPath a\b and
            // VirtualFilename c.txt; Docs alone leaves both empty.
            switch (virtualLevels.Length)
            {
                case 1:
                    this.VirtualDirPath = "";
                    this.VirtualFilename = "";
                    break;
                case 2:
                    this.VirtualDirPath = "";
                    this.VirtualFilename = virtualLevels[1];
                    break;
                case 3:
                    this.VirtualDirPath = virtualLevels[1];
                    this.VirtualFilename = virtualLevels[2];
                    break;
                default:
                    this.VirtualDirPath = String.Join(Path.DirectorySeparatorChar.ToString(), virtualLevels, 1, virtualLevels.Length - 2);
                    this.VirtualFilename = virtualLevels[virtualLevels.Length - 1];
                    break;
            }
        }
    }
}
