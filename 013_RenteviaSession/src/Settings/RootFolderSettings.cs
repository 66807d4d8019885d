/*
 * Keeps the persisted root folder settings as two serialized lists: provider entries keyed by
 * loader id, and custom entries keyed by path. On first read it builds a cached list of live root
 * folder objects from those lists. Adding, removing or toggling a folder edits the stored lists,
 * calls Save, drops or updates the cache and raises the matching event. The constructor wires
 * those events to recompute CombinedDriveType, whose change is raised again as
 * CombinedDriveTypeChanged. RefreshAndRootFolders reconciles the stored lists with installed
 * provider loaders and existing directories, and caps the enabled count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Common.Tracing;
using Rentevia.Common.Types;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Core.Exceptions;
using Rentevia.Session.ProviderLoader;
using Newtonsoft.Json;
using Rentevia.Session.RootFolders;
using Rentevia.Core.ISessions;
using Rentevia.Session.Support;

namespace Rentevia.Session.Settings
{
    public class RootFolderSettings : ObservablePersitanceObject<RootFolderSettings>, IRootFolderSettings
    {
        /// <summary>
        /// Cache filled lazily by RootFolders; setting it to null makes the next read rebuild it
        /// from the stored lists.
        /// </summary>
        private List<IRootFolder> _rootFolders;

        public RootFolderSettings()
        {
            // Every add, remove, enable or disable recomputes the combined drive type through the
            // Set-based setter, whose PropertyChanged notification is turned into
            // CombinedDriveTypeChanged below.
            RootFolderAdded += (sender, args) => CombinedDriveType = GetStorageType();
            RootFolderRemoved += (sender, args) => CombinedDriveType = GetStorageType();
            RootFolderEnabled += (sender, args) => CombinedDriveType = GetStorageType();
            RootFolderDisabled += (sender, args) => CombinedDriveType = GetStorageType();
            PropertyChanged += (sender, args) =>
            {
                // Passes the backing field's current value, which Set has already assigned when
                // the notification arrives.
                if (args.PropertyName == GetPropertyName(() => CombinedDriveType))
                {
                    OnCombinedDriveTypeChanged(combinedDriveType);
                }
            };
        }

        /// <summary>
        /// Returns Cloud as soon as any enabled folder is on a network drive, otherwise Normal. For
        /// example, one enabled local folder plus one disabled network folder gives Normal. Reading
        /// RootFolders here builds the cache if it is empty.
        /// </summary>
        public CombinedDriveType GetStorageType()
        {
            if (RootFolders.Any(rootFolder => rootFolder.Enabled && rootFolder.DriveType == DriveType.Network))
            {
                return CombinedDriveType.Cloud;
            }

            return CombinedDriveType.Normal;
        }

        /// <summary>
        /// Holds only id and enabled flag; name, path and icon are taken from the matching loader
        /// when RootFolders is built.
        /// </summary>
        [JsonProperty("providerRootFolder")]
        public List<SerializableProviderFolder> StoredProviderRootFolders { get; set; }

        /// <summary>
        /// Path is the key used to find an entry again when a folder is toggled or removed.
        /// </summary>
        [JsonProperty("customRootFolder")]
        public List<SerializableCustomRootFolder> StoredCustomRootFolder { get; set; }

        private CombinedDriveType combinedDriveType;
        /// <summary>
        /// Assigned by the constructor's event handlers after each folder change rather than by
        /// callers.
        /// </summary>
        public CombinedDriveType CombinedDriveType {
            get { return combinedDriveType; }
            set { Set(() => CombinedDriveType, ref combinedDriveType, value); }
        }

        /// <summary>
        /// Not serialized; rebuilt from the two stored lists instead.
        /// </summary>
        [JsonIgnore]
        public List<IRootFolder> RootFolders
        {
            get
            {
                // Provider folders are added first and custom folders after them, each in stored
                // order. Code that changes the stored lists clears this cache so the rebuild picks
                // the change up.
                if (_rootFolders == null)
                {
                    _rootFolders = new List<IRootFolder>();

                    if (StoredProviderRootFolders != null)
                    {
                        foreach (var serializableProviderRootFolder in StoredProviderRootFolders)
                        {
                            // A stored id with no matching loader is skipped, and its stored entry stays.
                            var loader = AbstractProviderLoader.Implementations.FirstOrDefault(r => r.ID == serializableProviderRootFolder.Id);
                            if (loader == null) continue;

                            // A failure while reading a loader's name, path or icon, or while
                            // building the folder, is traced as a warning and only that entry is
                            // left out.
                            try
                            {
                                var rootFolder = new RootFolders.RootFolder(loader.GetName(), loader.GetPath(), loader.GetIcon(), loader.ID, serializableProviderRootFolder.Enabled);
                                // Subscribing keeps the stored Enabled flag in step when the live
                                // folder is toggled; see RootFolderOnPropertyChanged.
                                rootFolder.PropertyChanged += RootFolderOnPropertyChanged;
                                _rootFolders.Add(rootFolder);
                            }
                            catch (Exception x)
                            {
                                TraceConfig.Default.TraceWarning(x);
                            }
                        }
                    }

                    if (StoredCustomRootFolder != null)
                    {
                        foreach (var storedCustomRootFolder in StoredCustomRootFolder)
                        {
                            // Custom folders need no loader; path and enabled flag are used as
                            // stored.
                            var rootFolder = new RootFolders.RootFolder(storedCustomRootFolder.Path,storedCustomRootFolder.Enabled);
                            rootFolder.PropertyChanged += RootFolderOnPropertyChanged;
                            _rootFolders.Add(rootFolder);
                        }
                    }

                    TraceConfig.Default.TraceVerbose("==========ROOTFOLDERS========");
                    foreach (var rootFolder in _rootFolders)
                    {
                        TraceConfig.Default.TraceVerbose("{0} - PROVIDER({1}): {2} , {3}", rootFolder.Name, rootFolder.IsProviderFolder, rootFolder.Enabled, rootFolder.Path);
                    }
                }

                return _rootFolders;
            }
        }

        [JsonIgnore]
        public List<IRootFolder> ValidRootFolders
        {
            // Computed on every read as a new list holding only the folders whose path currently
            // exists.
            get { return RootFolders == null ? new List<IRootFolder>() : RootFolders.Where(r => r.PathExists).ToList(); }
        }

        /// <summary>
        /// Handler when a root folder property is changed
        /// </summary>
        /// <param name="sender">The RootFolder object</param>
        /// <param name="propertyChangedEventArgs">Change args</param>
        private void RootFolderOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only Enabled changes are persisted; other property changes are ignored.
            if (propertyChangedEventArgs.PropertyName == "Enabled")
            {
                var rootFolder = sender as RootFolders.RootFolder;

                if (rootFolder != null)
                {
                    // Provider folders are matched to stored entries by ProviderID and custom
                    // folders by Path. First throws InvalidOperationException if no entry matches.
                    // Each branch saves right after copying the flag.
                    if (rootFolder.IsProviderFolder)
                    {
                        //Update the state of the RootFolder in the SerializableRootFolderList
                        var providerRootFolder = StoredProviderRootFolders.First(r => r.Id == rootFolder.ProviderID);
                        providerRootFolder.Enabled = rootFolder.Enabled;
                        Save();
                    }
                    else
                    {
                        var storedCustomRootFolder = StoredCustomRootFolder.First(r => r.Path == rootFolder.Path);
                        storedCustomRootFolder.Enabled = rootFolder.Enabled;
                        Save();
                    }

                    // Raised after saving, so handlers see the persisted state; the constructor's
                    // handlers also recompute CombinedDriveType here.
                    if (rootFolder.Enabled)
                    {
                        OnRootFolderEnabled(rootFolder);
                    }
                    else
                    {
                        OnRootFolderDisabled(rootFolder);
                    }
                }
            }
        }

        /// <summary>
        /// This functions adds a new root folder (which is not corresponding to provider) as encrypted folder to the root folder list
        /// </summary>
        /// <param name="path">Path of the new root folder</param>
        /// <param name="enableRootFolder">Whether the new root folder is enabled</param>
        /// <exception cref="FolderNotFoundException">If parentFolderPath to be added has not been found</exception>
        /// <exception cref="FolderAlreadyExistsException">If it is already added to the root folders</exception>
        /// <exception cref="FolderIsParentFolderOfExistingException">If it is a parent folder of an already added root folder</exception>
        /// <exception cref="FolderIsSubFolderOfExistingException">If it is a subfolder of an already added root folder</exception>
        public async Task AddRootFolder(string path, bool enableRootFolder)
        {
            //Check if the directory exists
            if (!Directory.Exists(path))
            {
                // The existence check runs before any list is touched, so a missing directory
                // leaves the settings unchanged.
                throw new FolderNotFoundException(path);
            }

            //Check if the folder has already been added
            if (RootFolders.Select(r => r.Path).Contains(path))
            {
                throw new FolderAlreadyExistsException(path);
            }

            //Check if the new folder is parent or subfolder of an existing one
            var newRoot = path.EndsWith(@"\") ? path : path + @"\";
            // Both paths get a trailing backslash, so the prefix tests compare whole segments.
            // C:\Data\ is not a prefix of C:\Database\, but it is a prefix of C:\Data\Sub\.
            foreach (var rootFolder in RootFolders)
            {
                var root = rootFolder.Path.EndsWith(@"\") ? rootFolder.Path : rootFolder.Path + @"\";
                // Compared ignoring case, unlike the exact duplicate check above. With existing
                // C:\Data\Sub and new C:\Data, C:\Data\Sub\ starts with C:\Data\, so the new
                // folder is a parent.
                if (root.StartsWith(newRoot, StringComparison.OrdinalIgnoreCase))
                {
                    throw new FolderIsParentFolderOfExistingException(path, rootFolder);
                }

                // The reverse case: existing C:\Data and new C:\Data\Sub make the new folder a
                // subfolder.
                if (newRoot.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    throw new FolderIsSubFolderOfExistingException(path, rootFolder);
                }
            }

            // The stored list can be null when nothing was deserialized; it is created on the
            // first add.
            StoredCustomRootFolder = StoredCustomRootFolder ?? new List<SerializableCustomRootFolder>();
            StoredCustomRootFolder.Add(new SerializableCustomRootFolder { Enabled = enableRootFolder, Path = path });

            // Clearing the cache makes the next RootFolders read include the new entry, with its
            // own change subscription.
            _rootFolders = null;
            RaisePropertyChanged(GetPropertyName(() => RootFolders));
            Save();

            // Looked up by exact path in the rebuilt list; if nothing matches, no RootFolderAdded
            // event is raised.
            var rootFolderObject = RootFolders.SingleOrDefault(r => r.Path == path);

            if(rootFolderObject != null) OnRootFolderAdded(rootFolderObject);
        }

        /// <summary>
        /// This function removes a rootFolder form the rootFolders List
        /// </summary>
        /// <param name="rootFolder">The root folder to be removed</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>Whether the operation succeeded</returns>
        public async Task<ValidationResult> RemoveRootFolder(IRootFolder rootFolder, CancellationToken token)
        {
            // A null or provider folder leaves everything unchanged; an empty ValidationResult is
            // returned in every case.
            if (rootFolder != null)
            {
                if (!rootFolder.IsProviderFolder)
                {
                    //Remove the root folder from the rootFolder list
                    StoredCustomRootFolder.RemoveAll(r => r.Path == rootFolder.Path);

                    // Saved before the cache is cleared and the event raised, so handlers observe
                    // the persisted list.
                    Save();

                    _rootFolders = null;
                    RaisePropertyChanged(GetPropertyName(() => RootFolders));

                    // The caller's object is passed on; it is no longer present in the rebuilt
                    // RootFolders.
                    OnRootFolderRemoved(rootFolder);
                }
            }

            return new ValidationResult();
        }

        /// <summary>
        /// Reconciles the stored lists with the file system and the loaders, caps enabled entries
        /// at maxAllowed and saves once. The RootFolders cache is not cleared and no folder events
        /// are raised.
        /// </summary>
        public void RefreshAndRootFolders(int maxAllowed)
        {
            if (StoredProviderRootFolders == null)
            {
                StoredProviderRootFolders = new List<SerializableProviderFolder>();
            }

            if (StoredCustomRootFolder == null)
            {
                StoredCustomRootFolder = new List<SerializableCustomRootFolder>();
            }

            // Runs before counting, so folders whose path is gone are disabled first and do not
            // count toward maxAllowed.
            DisablePathNotFoundCustomRootFolders();

            RemoveUninstalledProviderLoaders();

            var loaders = AbstractProviderLoader.Implementations;

            // Counting enabled root folders
            var count = StoredProviderRootFolders.Count(rf => rf.Enabled) + StoredCustomRootFolder.Count(rf => rf.Enabled);
            bool customFirst = StoredCustomRootFolder.Any(rf => rf.Enabled);
            // With maxAllowed 2, custom A and B enabled and provider P enabled: count is 3 and
            // customFirst is true, so B, the last enabled custom entry, is disabled. P is still
            // enabled, so customFirst turns false and count becomes 2, ending the loop. While both
            // lists have enabled entries, the branches alternate.
            while (count > maxAllowed)
            {
                //First disable CustomRootFolder eg Dropbox as long as possible
                //To remove Providers as last
                if (customFirst)
                {
                    if (StoredCustomRootFolder.Any(rf => rf.Enabled))
                    {
                        StoredCustomRootFolder.Last(rf => rf.Enabled).Enabled = false;
                        customFirst = !StoredProviderRootFolders.Any(rf => rf.Enabled);
                        count--;
                        continue;
                    }
                }
                if (!customFirst)
                {
                    if (StoredProviderRootFolders.Any(rf => rf.Enabled))
                    {
                        StoredProviderRootFolders.Last(rf => rf.Enabled).Enabled = false;
                        customFirst = StoredCustomRootFolder.Any(rf => rf.Enabled);
                        count--;
                        continue;
                    }
                }

                // Reached when the chosen branch finds nothing left to disable; the decrement
                // still moves count toward maxAllowed so the loop ends.
                count--;
            }


            //Add available providers that are not stored yet
            count = StoredProviderRootFolders.Count(rf => rf.Enabled) + StoredCustomRootFolder.Count(rf => rf.Enabled);
            var addedProviders = StoredProviderRootFolders.Select(s => s.Id);
            if (loaders.Any(r => !addedProviders.Contains(r.ID) && r.IsAvailable()))
            {
                foreach (var newLoader in loaders.Where(r => !addedProviders.Contains(r.ID) && r.IsAvailable()))
                {
                    bool enable = count < maxAllowed;
                    if (enable)
                    {
                        count++;
                    }
                    // Loaders whose path does not exist are not stored; they stay unstored and are
                    // considered again on a later refresh.
                    if(Directory.Exists(newLoader.GetPath()))
                    { 
                        StoredProviderRootFolders.Add(new SerializableProviderFolder { Enabled = enable, Id = newLoader.ID });
                    }
                }
            }

            // The cached RootFolders is not rebuilt here, so it reflects these changes only after
            // something clears it.
            Save();
        }

        /// <summary>
        /// Builds an enabled custom folder that is neither stored nor subscribed to, so toggling it
        /// persists nothing.
        /// </summary>
        public IRootFolder CreateRootFolderObject(string path)
        {
            return new RootFolders.RootFolder(path, true);
        }

        /// <summary>
        /// Matches the first path segment against FolderName, ignoring case. With backslash as
        /// separator, \Docs\a.txt loses its leading separator, splits into Docs and a.txt, and
        /// matches a folder named Docs. Returns null when nothing matches.
        /// </summary>
        public IRootFolder GetRootFolderObject(string virtualPath)
        {
            if (virtualPath.StartsWith("" + Path.DirectorySeparatorChar))
                virtualPath = virtualPath.Substring(1);

            var nameAndPath = virtualPath.Split(Path.DirectorySeparatorChar);

            return RootFolders.FirstOrDefault(r => r.FolderName.Equals(nameAndPath[0], StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Removes stored provider root folders whose provider is no longer available or whose path no longer exists
        /// </summary>
        private void RemoveUninstalledProviderLoaders()
        {
            // The Any checks use SingleOrDefault, which throws if two loaders share an id; the
            // RemoveAll calls use FirstOrDefault.
            var loaders = AbstractProviderLoader.Implementations;

            //Delete removed providers
            if (StoredProviderRootFolders.Any(r => { var loader = loaders.SingleOrDefault(by => by.ID == r.Id); return loader != null && !loader.IsAvailable(); }))
            {
                // Ids with no matching loader are passed over here, as in the Any check above.
                StoredProviderRootFolders.RemoveAll(r => { var loader = loaders.FirstOrDefault(@by => @by.ID == r.Id); return loader != null && !loader.IsAvailable(); });
            }

            //Delete providers that have no connection details
            if (StoredProviderRootFolders.Any(r => { var loader = loaders.SingleOrDefault(by => by.ID == r.Id); return loader != null && !Directory.Exists(loader.GetPath()); }))
            {
                // The loader path is checked again for each entry, so an entry removed here can
                // come back in RefreshAndRootFolders once the path exists and the loader is
                // available.
                StoredProviderRootFolders.RemoveAll(r => { var rr = r; var loader = loaders.FirstOrDefault(@by => @by.ID == rr.Id); return loader != null && !Directory.Exists(loader.GetPath()); });
            }
        }

        /// <summary>
        /// Only clears the flag: entries with a missing path stay stored and can be enabled again.
        /// Nothing is saved here; RefreshAndRootFolders saves afterwards.
        /// </summary>
        private void DisablePathNotFoundCustomRootFolders()
        {
            foreach (var storedCustomRootFolder in StoredCustomRootFolder)
            {
                if (storedCustomRootFolder.Enabled && !Directory.Exists(storedCustomRootFolder.Path))
                {
                    storedCustomRootFolder.Enabled = false;
                }
            }

        }


#region RootFolderChangeEvent
        /// <summary>
        /// Raised after the stored lists are saved; the constructor also subscribes to these to
        /// keep CombinedDriveType current.
        /// </summary>
        public event EventHandler<RootFolderEventArgs> RootFolderAdded;
        public event EventHandler<RootFolderEventArgs> RootFolderRemoved;
        public event EventHandler<RootFolderEventArgs> RootFolderEnabled;
        public event EventHandler<RootFolderEventArgs> RootFolderDisabled;

        public event EventHandler<DriveTypeChangedEventArgs> CombinedDriveTypeChanged;
        /// <summary>
        /// Returns early when nobody has subscribed.
        /// </summary>
        private void OnCombinedDriveTypeChanged(CombinedDriveType combinedDriveType)
        {
            var handler = CombinedDriveTypeChanged;
            if (handler == null)
                return;

            CombinedDriveTypeChanged(this, new DriveTypeChangedEventArgs(combinedDriveType));
        }

        public void OnRootFolderAdded(IRootFolder rootFolder)
        {
            OnRootFolderEvent(rootFolder, RootFolderAdded);
        }

        public void OnRootFolderRemoved(IRootFolder rootFolder)
        {
            OnRootFolderEvent(rootFolder, RootFolderRemoved);
        }

        public void OnRootFolderEnabled(IRootFolder rootFolder)
        {
            OnRootFolderEvent(rootFolder, RootFolderEnabled);
        }

        public void OnRootFolderDisabled(IRootFolder rootFolder)
        {
            OnRootFolderEvent(rootFolder, RootFolderDisabled);
        }

        /// <summary>
        /// Each public On method routes here with its own event's delegate. The args carry the
        /// folder's Name, FolderName and Enabled as they are when raised.
        /// </summary>
        public void OnRootFolderEvent(IRootFolder rootFolder, EventHandler<RootFolderEventArgs> handler)
        {
            if (handler == null)
                return;

           
            handler(this, new RootFolderEventArgs(rootFolder.Name, rootFolder.FolderName, rootFolder.Enabled));
        }
#endregion
    }
}
