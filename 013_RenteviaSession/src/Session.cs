/*
 * Holds one session's state (user, optional organization, key server and mounted volume) and runs
 * mounting, password, group, share, license and unlink operations through the injected services.
 * KeyHolders is rebuilt from the user's group memberships, plus organization users in admin mode,
 * on every read. UpdateKeyHolders pushes that list to a mounted volume and clears file system
 * caches after each change. Mounting starts a 15-second key server poll that replaces User unless
 * a counter raised by the session's own group edits is above zero. HandleError turns
 * account-related failures into HandleKeyServerInvalidation, which unmounts, stops polling and
 * raises SessionInvalidChanged; other errors are rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IUserManagment;
using Rentevia.Core.IFileSystem;
using Rentevia.Common.IO;
using GalaSoft.MvvmLight;
using System.Threading.Tasks;
using Rentevia.Core.Exceptions;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Core.ISessions;
using System.Threading;
using Rentevia.Common;
using Rentevia.Common.Types;
using Rentevia.Core;
using Rentevia.Core.Settings;
using Newtonsoft.Json;
using System.Diagnostics.Contracts;
using System.Security;
using System.Globalization;
using Rentevia.Resources.Exceptions;
using Rentevia.Common.Tracing;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Common.Encrypting;

namespace Rentevia.Session
{	
    /// <summary>
    /// Change notification comes from ObservableObject. Set in Volume, User and Organization raises
    /// PropertyChanged only when the new value differs. Computed properties such as IsMounted and
    /// KeyHolders are announced by explicit RaisePropertyChanged calls.
    /// </summary>
    public class Session : ObservableObject, ISession
	{
        #region properties

        #region public properties

        /// <summary>
        /// Raised only from HandleKeyServerInvalidation, after the volume is unmounted and polling
        /// is cancelled; the arguments carry the relogin, upgrade and user-deleted flags chosen by
        /// the caller.
        /// </summary>
        public event SessionInvalidChanged SessionInvalidChanged;

        /// <summary>
        /// Optional predicate over two strings. The volume reaches it through
        /// CanCreatePlainTextfile, so it can be set or replaced even after mounting; while it is
        /// null, creation is allowed.
        /// </summary>
        public Func<string, string, bool> PlainTextFileCreating { get; set; }

        /// <summary>
        /// Assigned by MountVolume and set to null by UnmountVolume; the path, encryption and share
        /// methods dereference it, so they need a mounted session.
        /// </summary>
        public AbstractVolume Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                Set(() => Volume, ref _volume, value);
            }
        }

        /// <summary>
        /// Replaced by the key server poll with the modified user and cleared by UnlinkDevice;
        /// password, group and share methods call into it directly, so a user must be set before
        /// them.
        /// </summary>
        public IUser User
        {
            get
            {
                return _user;
            }
            set
            {
                Set(() => User, ref _user, value);
            }
        }

        /// <summary>
        /// Non-null only while admin mode is on. Setting it raises PropertyChanged, which the
        /// constructor's handler turns into an IsInAdminMode notification, and it widens KeyHolders
        /// to the organization's users.
        /// </summary>
        public IOrganization Organization
        {
            get
            {
                return _organization;
            }
            set
            {
                Set(() => Organization, ref _organization, value);
            }
        }

        /// <summary>
        /// Computed on every read, so each access builds a new list and walks all memberships
        /// again; a method that reads it twice gets two separate lists. The order is the user's
        /// groups (depth first), then the user, then each organization user's groups and the user
        /// itself. Example: user U in group G1, with G1 itself a member of G2, gives [G1, G2, U].
        /// </summary>
        public List<IKeyHolder> KeyHolders 
        {
            get
            {
                if (User == null)
                {
                    // An empty list rather than null lets callers enumerate key holders before a
                    // user is set.
                    return new List<IKeyHolder>();
                }

                var result = this.GetRecurseGroupsAndOrganization(this.User);

                result.Add(this.User);

                if (Organization != null)
                {
                    foreach (var user in Organization.Users)
                    {
                        // An organization user's groups are merged only when their id is not yet
                        // in the result, so a group shared by several users appears once; the
                        // comparison is by Id, not by reference.
                        result.AddRange(this.GetRecurseGroupsAndOrganization(user).Where(r => !result.Select(s => s.Id).Contains(r.Id)));

                        // Skipping ids already present keeps the signed-in user from appearing
                        // twice when it is part of Organization.Users.
                        if (!result.Select(r => r.Id).Contains(user.Id))
                        {
                            result.Add(user);
                        }
                    }
                }

                return result;
            }
        }
            
        /// <summary>
        /// Has no change notification. It is passed to almost every service call, and
        /// HandleKeyServerInvalidation calls InvalidateCache on it.
        /// </summary>
        public AbstractKeyServer KeyServer
        {
            get
            {
                return this._keyServer;
            }
            set
            {
                this._keyServer = value;
            }
        }

        /// <summary>
        /// Derived from the volume, so it never announces its own changes; MountVolume and
        /// UnmountVolume raise it after calling Mount and Unmount.
        /// </summary>
        public bool IsMounted
        {
            get
            {
                return Volume != null && Volume.IsMounted;
            }
        }

        /// <summary>
        /// Relayed from the volume by OnFileSystemNotificationOccurred, which MountVolume
        /// subscribes and UnmountVolume unsubscribes, so it fires only while a volume is attached.
        /// </summary>
        public event FileSystemNotificationHandler FileSystemNotificationOccurred;

        /// <summary>
        /// raised, when we are connected to the file system and accessed from outside. E.g.
        /// when a user accessed to a mounted drive and is hopefully not doubleclicking upon it
        /// </summary>
        public event EventHandler OnMount;
        /// <summary>
        /// raised, when we are disconnected from the file system and will not be accessable
        /// from outside. E.g. when a user unmounts a mounted drive or a task disconnected us
        /// from the file system using an unmount command
        /// </summary>
        public event EventHandler OnUnmount;

        public IApplicationSettings ApplicationSettings
        {
            get
            {
                return _appSettings;
            }
            set
            {
                _appSettings = value;
            }
        }

        public IRootFolderSettings RootFolderSettings
        {
            get
            {
                return _rootFolderSettings;
            }
            set
            {
                _rootFolderSettings = value;
            }
        }

        /// <summary>
        /// Supplies the drive letter for favorites and virtual paths and is passed to CreateVolume;
        /// the key server poll may switch FileNameEncryptionEnabled according to the user's
        /// filename encryption policy.
        /// </summary>
        public IVolumeSettings VolumeSettings
        {
            get
            {
                return _volumeSettings;
            }
            set
            {
                _volumeSettings = value;
            }
        }

        /// <summary>
        /// True exactly when Organization is set. The setter ignores its value and only raises
        /// notification, so changing admin mode goes through EnableAdminMode and DisableAdminMode,
        /// which assign Organization.
        /// </summary>
        public bool IsInAdminMode
        {
            get
            {
                return this.Organization != null;
            }
            set
            {
                this.RaisePropertyChanged("IsInAdminMode");
                this.RaisePropertyChanged(() => IsInAdminMode);
            }
        }

        /// <summary>
        /// The four services are assigned once by the constructor; FileSystemService and
        /// KeyServerService are private, while UserService and EncryptionService can also be
        /// replaced from outside.
        /// </summary>
        public IUserService UserService
        {
            get
            {
                return _userService;
            }
            set
            {
                _userService = value;
            }
        }

        private IFileSystemService FileSystemService
        {
            get
            {
                return _fileSystemService;
            }
            set
            {
                _fileSystemService = value;
            }
        }

        private IKeyServerService KeyServerService
        {
            get
            {
                return _keyServerService;
            }
            set
            {
                _keyServerService = value;
            }
        }

        public IEncryptionService EncryptionService
        {
            get
            {
                return _encryptionService;
            }
            set
            {
                _encryptionService = value;
            }
        }

        #endregion

        #region private properties

        /// <summary>
        /// holds the mounted volume
        /// </summary>
        private AbstractVolume _volume;

        /// <summary>
        /// holds the user object
        /// </summary>
        private IUser _user;

        /// <summary>
        /// if this is set, we count down until we reload
        /// </summary>
        private int _surpressReloadUserCount;

        /// <summary>
        /// Source of the token given to key server polling. UnmountVolume and
        /// HandleKeyServerInvalidation cancel it, and because a cancelled source cannot be reset,
        /// MountVolume swaps in a new one before polling again.
        /// </summary>
        private CancellationTokenSource _pendingTaskCancellationTokenSource
            = new CancellationTokenSource();
                
        private bool _isOfflineMode = false;

        private IOrganization _organization;

        private AbstractKeyServer _keyServer;

        /// <summary>
        /// settings for application
        /// </summary>
        private IApplicationSettings _appSettings;
        /// <summary>
        /// settings for root folder
        /// </summary>
        private IRootFolderSettings _rootFolderSettings;
        /// <summary>
        /// settings for volume
        /// </summary>
        private IVolumeSettings _volumeSettings;

        private IUserService _userService;

        private IFileSystemService _fileSystemService;

        private IKeyServerService _keyServerService;

        private IEncryptionService _encryptionService;

        #endregion

        #endregion

        #region methods

        #region public methods

        /// <summary>
        /// Only the services are stored here; user, key server, settings and volume stay unset, so
        /// they must be assigned before mounting or calling the user operations.
        /// </summary>
        public Session(IUserService userService, IFileSystemService fileSystemService, IKeyServerService keyServerService, IEncryptionService encryptionService)
		{
            this.UserService   = userService;
            this.FileSystemService = fileSystemService;
            this.KeyServerService = keyServerService;
            this.EncryptionService = encryptionService;

			// IsInAdminMode is computed and Set only announces the property it assigns, so this
			// handler relays Organization changes as IsInAdminMode changes.
			this.PropertyChanged += (r, s) =>
			{
				if (s.PropertyName == GetPropertyName(() => Organization))
				{
					this.RaisePropertyChanged(() => IsInAdminMode);
				}
			};
		}

        /// <summary>
        /// Fetches the user's organization and unlocks it with the password on a pool thread, and
        /// only then assigns Organization. If fetching or unlocking throws, the awaits rethrow and
        /// admin mode stays off.
        /// </summary>
        public async Task EnableAdminMode(SecureString password, CancellationToken ctoken)
		{
            var organization = await UserService.GetOrganization(this.User, this.KeyServer, ctoken);
            await Task.Factory.StartNew(() => organization.Unlock(password, ctoken));

            this.Organization = organization;
            // Must follow the Organization assignment, because KeyHolders reads Organization to
            // add the organization's users and groups.
            this.UpdateKeyHolders();
		}

		/// <summary>
		/// Clearing Organization shrinks KeyHolders back to the user and its groups; the body never
		/// awaits, so the returned task is already complete.
		/// </summary>
		public async Task DisableAdminMode(CancellationToken ctoken)
		{
			this.Organization = null;
            this.UpdateKeyHolders();
		}

        public async Task InviteUser(string username, CancellationToken token)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                await this.KeyServer.InviteUser(username, token);
            }
        }

        /// <summary>
        /// Runs master key generation on a pool thread so a slow EncryptionService call does not
        /// block the caller.
        /// </summary>
        public async Task<string> GenerateMasterKey(SecureString password, CancellationToken token)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                return await Task<string>.Factory.StartNew(() => this.EncryptionService.GenerateMasterKey(password, token));
            }
        }

        /// <summary>
        /// saves new folder key
        /// </summary>
        /// <param name="path"></param>
        public void CreateFolderKey(string path)
        {
            // Translates the path to its physical form first, then hands it to the file system
            // service with the current key holders, user and key server.
            this.FileSystemService.CreateFolderKey(this.Volume.GetPath(path), this.KeyHolders, this.User, this.KeyServer);
        }

        public void EncryptItem(string path)
        {
            this.Volume.EncryptItem(path);

            // Reached only when EncryptItem returns, so a failed encryption does not mark the
            // tutorial step.
            Tutorial.MarkFileEncryptedAsDone();
        }

        /// <summary>
        /// Mirrors EncryptItem: the tutorial step is marked only after the volume decrypts without
        /// throwing.
        /// </summary>
        public void DecryptItem(string path)
        {
            this.Volume.DecryptItem(path);

            Tutorial.MarkFileDecryptedAsDone();
        }

        /// <summary>
        /// Needs a mounted volume; GetVirtualPath does the mapping in the opposite direction.
        /// </summary>
        public string GetPhysicalPath(string path)
        {
            return this.Volume.GetPath(path);
        }

        /// <summary>
        /// The scope is disposed as soon as the task is returned, so it covers starting the unlock,
        /// not its completion; callers await the task to see unlock failures.
        /// </summary>
        public Task Unlock(IAesKey passphraseKey)
        {
           using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                return Task.Factory.StartNew(() => this.User.Unlock(passphraseKey));
            }
        }

        /// <summary>
        /// Same pattern as the key-based overload, but unlocking with the passphrase and token.
        /// </summary>
        public Task Unlock(SecureString secureString, CancellationToken token)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                return Task.Factory.StartNew(() => this.User.Unlock(secureString, token));
            }
        }

        /// <summary>
        /// mounts the virtual drive
        /// </summary>
        public void MountVolume()
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Mounting is skipped while a mounted volume exists; a volume that exists but is
                // not mounted is replaced by a new one, not remounted.
                if (this.Volume == null || !this.Volume.IsMounted)
                {
                    // create backend
                    this.Volume = this.FileSystemService.CreateVolume(this.VolumeSettings, this.RootFolderSettings, this.KeyHolders, this.User, this.KeyServer);
                    // These lines add the delegates that OnMount and OnUnmount hold at this
                    // moment. Handlers attached to the session events later are not forwarded
                    // until the next mount, and with no handler attached the additions do nothing.
                    this.Volume.OnMount += this.OnMount;
                    this.Volume.OnUnmount += this.OnUnmount;

                    // map to drive
                    this.Volume.Mount();
                    // IsMounted is computed, so its change is announced by hand once Mount
                    // returns.
                    this.RaisePropertyChanged(() => IsMounted);
                    TraceConfig.Default.TraceInformation("Starting filesystem");

                    // hook up notification
                    this.Volume.FileSystemNotificationOccurred += this.OnFileSystemNotificationOccurred;
                    // The notification and plain-text hooks are attached after Mount, so
                    // notifications raised during Mount itself are not relayed.
                    this.Volume.PlainTextFileCreating = this.CanCreatePlainTextfile;

                    // start session refresh
                    if (_pendingTaskCancellationTokenSource.IsCancellationRequested)
                    {
                        // A source cancelled by an earlier unmount or invalidation is replaced; an
                        // uncancelled one is reused.
                        _pendingTaskCancellationTokenSource = new CancellationTokenSource();
                    }
                    // Polling runs until this source is cancelled by UnmountVolume or
                    // HandleKeyServerInvalidation.
                    this.StartKeyServerPolling(_pendingTaskCancellationTokenSource.Token);

                    // The favorite uses the configured drive letter and is removed again in
                    // UnmountVolume under the same configuration flag.
                    if (Configuration.Instance.CreateFavoritesLink)
                    {
                        FavoriteUtils.AddWindowsExplorerFavorite(this.VolumeSettings.DriveLetter);
                    }
                }
            }
        }

        /// <summary>
        /// Re-raises the volume's notification with the volume as sender; while nobody is
        /// subscribed, the null check makes it a no-op.
        /// </summary>
        public void OnFileSystemNotificationOccurred(object sender, FileSystemNotificationEventArgs args)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                if (this.FileSystemNotificationOccurred != null)
                {
                    this.FileSystemNotificationOccurred(sender, args);
                }
            }
        }

        /// <summary>
        /// unmounts the virtual drive
        /// </summary>
        public void UnmountVolume()
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Without a volume nothing happens, not even cancelling the polling;
                // HandleKeyServerInvalidation cancels separately for that case.
                if (this.Volume != null)
                {
                    if (Configuration.Instance.CreateFavoritesLink)
                    {
                        FavoriteUtils.RemoveWindowsExplorerFavorite();
                    }

                    this.Volume.Unmount();
                    // Raised while Volume is still set, so a handler that reads IsMounted at this
                    // point gets the volume's own mounted flag.
                    this.RaisePropertyChanged(() => IsMounted);

                    // Detaches the three handlers attached in MountVolume; this has to happen
                    // before Volume is cleared, while the old volume is still reachable.
                    this.Volume.FileSystemNotificationOccurred -= OnFileSystemNotificationOccurred;
                    this.Volume.OnMount -= this.OnMount;
                    this.Volume.OnUnmount -= this.OnUnmount;
                  
                    this.Volume = null;
                    // Cancelling stops key server polling until the next mount creates a new
                    // source.
                    this._pendingTaskCancellationTokenSource.Cancel();
                }
            }
        }

        /// <summary>
        /// checks if password for current user is valid
        /// </summary>
        /// <param name="oldPassword"></param>
        /// <returns></returns>
        public async Task<ValidationResult> CheckPassword(SecureString oldPassword)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // An empty password returns at once without consulting the user object; the body
                // never awaits, so the task completes synchronously.
                if (oldPassword.Length == 0)
                {
                    return new ValidationResult(Resources.Error.ValidationError_PasswordEmpty);
                }

                // A mismatch produces a single error, and a matching passphrase an empty, valid
                // result.
                if (!this.User.CheckPassphrase(oldPassword))
                {
                    return new ValidationResult(Resources.Error.ValidationError_WrongPassword);
                }
                return new ValidationResult();
            }
        }

        public async Task<ValidationResult> ChangePassword(SecureString newPassword, SecureString confirmation, SecureString oldPassword, CancellationToken token)
        {
            ValidationResult result;
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Errors are keyed by field: 0 for the new password, 1 for the confirmation, 2 for
                // the old one, and a field can collect several. Example: with an empty new
                // password and the confirmation "abc", field 0 gets the empty error plus the
                // minimum-length error when the minimum is above zero, and field 1 gets the
                // mismatch.
                result = new ValidationResult();
                if (newPassword.Length == 0)
                {
                    result.AddValidationError(0, Resources.Error.ValidationError_NewPasswordEmpty);
                }
                if (confirmation.Length == 0)
                {
                    result.AddValidationError(1, Resources.Error.ValidationError_ConfirmationPasswordEmpty);
                }
                if (oldPassword.Length == 0)
                {
                    result.AddValidationError(2, Resources.Error.ValidationError_PasswordEmpty);
                }
                // The two SecureStrings are compared through SecureStringUtils, without converting
                // them to managed strings here.
                if (!SecureStringUtils.SecureStringEqual(newPassword, confirmation))
                {
                    result.AddValidationError(1, Resources.Error.ValidationError_PasswordNotEqualConfirmation);
                }

                // Measured against the user's policy minimum; with a minimum of 8, a 7-character
                // password fails and 8 characters pass.
                if (newPassword.Length < User.PasswordLengthMin)
                {
                    result.AddValidationError(0, string.Format(Resources.Error.ValidationError_MinPasswordLength, User.PasswordLengthMin));
                }

                // Every check runs before this return, so the caller sees all problems at once and
                // the passphrase is left untouched.
                if (!result.Valid)
                {
                    return result;
                }

                // The local passphrase changes first, and the updated user is then sent to the
                // server; if that update fails, the change is reversed below.
                await Task.Factory.StartNew(() => this.User.ChangePassphrase(oldPassword, newPassword));
                Exception ex = null;

                try
                {
                    // let's try to update the user
                    await this.UserService.UpdateUser(this.User, newPassword, this.KeyServer, token);
                }
                catch (Exception e)
                {
                    // update the error in case we failed to update the user
                    ex = e;
                }

                if (ex != null)
                {
                    // The undo swaps the argument order and re-keys from the new password back to
                    // the old one before the error is classified.
                    await Task.Factory.StartNew(() => this.User.ChangePassphrase(newPassword, oldPassword));
                    // HandleError rethrows errors it does not classify; for the account errors it
                    // absorbs, the session is invalidated and the method still returns the
                    // validation result.
                    HandleError(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the service task through; the trace scope closes when the task is handed back,
        /// not when it completes.
        /// </summary>
        public Task<IKeyHolder> GetKeyholder(string keyholderId, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                return this.UserService.GetKeyholder(keyholderId, this.KeyServer, cancellationToken);
            }
        }

        /// <summary>
        /// adds new group and returns it
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<ValidationResult> AddRegularGroup(string groupName, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Only null or empty names are rejected here; RenameGroup also rejects
                // whitespace-only names.
                if (string.IsNullOrEmpty(groupName))
                {
                    return new ValidationResult(Resources.Error.ValidationError_GroupNameEmpty);
                }

                // Duplicates are checked against the regular groups in KeyHolders with
                // case-sensitive string equality, so "Team" and "team" can both exist.
                if (this.KeyHolders.OfType<IRegularGroup>().Select(r => r.Name).Contains(groupName))
                {
                    return new ValidationResult(Resources.Error.ValidationError_GroupAlreadyExists);
                }
            
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    // The new group's initial member list holds only the current user.
                    await this.UserService.CreateRegularGroup(this.User, new List<IKeyHolder> { this.User }, groupName, this.KeyServer, cancellationToken);
                    // Each increment makes one later poll in ObserveKeyServer decrement the
                    // counter instead of replacing User. Example: two group edits raise the count
                    // to 2, the next two polls keep the current user object, and the third
                    // replaces it.
                    this._surpressReloadUserCount++;

                    this.UpdateKeyHolders();
                }
                catch (Exception e)
                {
                    // Classified account errors invalidate the session and fall through to a valid
                    // result; anything else is rethrown by HandleError.
                    this.HandleError(e);
                }
            }
            return new ValidationResult();
        }

        /// <summary>
        /// adds new adhoc group
        /// </summary>
        /// <param name="keyholders"></param>
        public ValidationResult<IGroupMembership> AddAdHocGroup(List<IKeyHolder> keyHolders, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                IGroupMembership result = null;

                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    // Blocks on .Result, so the method is synchronous and failures arrive as
                    // AggregateException, which HandleError unwraps.
                    result = this.UserService.CreateAdHocGroup(this.User, keyHolders, this.KeyServer, cancellationToken).Result;
                    this._surpressReloadUserCount++;
                    // The membership is added to the local user at once, so KeyHolders, and with
                    // it GetNewAdHocGroup's hash lookup, contains the new group before the next
                    // poll.
                    this.User.GroupMemberships.Add(result);
                    this.UpdateKeyHolders();

                    return new ValidationResult<IGroupMembership>
                    {
                        ReturnValue = result
                    };
                }
                catch (Exception e)
                {
                    this.HandleError(e);
                }

                // Reached only after HandleError absorbed an error; ReturnValue is left unset.
                return new ValidationResult<IGroupMembership>();
            }
        }

        /// <summary>
        /// leaves group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<ValidationResult> Leavegroup(IRegularGroup group, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                Contract.Requires(this.User != null);

                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    // The user leaves by being removed through RemoveMembersFromGroup, which
                    // already routes its errors through HandleError before this catch sees them.
                    await this.RemoveMembersFromGroup(group, new List<IGroupMemberKeyHolder> { this.User }, cancellationToken); 
                    this.UpdateKeyHolders();
                }
                catch (Exception e)
                {
                    this.HandleError(e);
                }
                return new ValidationResult();
            }
        }

        /// <summary>
        /// renames a group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public async Task<ValidationResult> RenameGroup(IRegularGroup group, CancellationToken cancellationToken, string groupName)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                Contract.Requires(this.User != null);

                // Whitespace-only names count as empty here.
                if (string.IsNullOrWhiteSpace(groupName))
                {
                    return new ValidationResult(Resources.Error.ValidationError_GroupNameEmpty);
                }

                TraceConfig.Default.TraceVerbose("renaming group '{1}'", group.Id);

                // The server rename runs first; the local name, counter and key holders change
                // only after it succeeds, so a failure leaves the group object as it was.
                await this.UserService.RenameGroup(group, groupName, this.KeyServer, cancellationToken);
                this._surpressReloadUserCount++;
                group.Name = groupName;
                this.UpdateKeyHolders();

                return new ValidationResult();
            }
        }

        /// <summary>
        /// deletes a group
        /// </summary>
        /// <param name="regularGroup">group to be deleted</param>
        /// <param name="cancellationToken"></param>
        /// <returns>result</returns>
        public async Task<ValidationResult> DeleteGroup(IRegularGroup regularGroup, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                TraceConfig.Default.TraceVerbose("deleting group '{1}'", regularGroup.Id);

                await this.UserService.DeleteGroup(regularGroup, this.KeyServer, cancellationToken);
                // After the server delete, only the current user's membership in that group is
                // dropped locally, which removes the group from KeyHolders; the reload counter is
                // not raised here.
                this.User.GroupMemberships.RemoveAll(r => r.GroupId == regularGroup.Id && r.KeyHolderId == this.User.Id);
                this.UpdateKeyHolders();

                return new ValidationResult();
            }
        }

        public Task<List<IGroupMembership>> GetGroupMembers(IRegularGroup group, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // The trace scope ends when the service task is returned, not when it completes.
                TraceConfig.Default.TraceVerbose("get members for group '{1}'", group.Id);

                return this.UserService.GetGroupMembers(group, this.KeyServer, cancellationToken);
            }
        }

        /// <summary>
        /// returns whether a given path points to an encrypted file
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool IsEncryptedFile(string s)
        {
            // Needs a mounted volume; the volume decides using the current key holders and user.
            return this.Volume.IsEncryptedFile(s, this.KeyHolders, this.User);
        }

        public async Task<ValidationResult> ChangeLanguage(CultureInfo culture, CancellationToken token)
        {
            // Sends the IETF tag in underscore form, so "en-US" becomes "en_US".
            var abbreviation = culture.IetfLanguageTag.Replace('-', '_');
            await this.UserService.UpdateUser(this.User, abbreviation, this.KeyServer, token);
            return new ValidationResult();
        }

        /// <summary>
        /// returns virtual path for current session (may be different from physical path, when encrypting filenames)
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetVirtualPath(string path)
        {
            // A plain Exception is thrown when no volume is mounted.
            if(this.Volume == null)
            {
                throw new Exception("backend null");
            }

            // Prefixes the drive letter to the volume's virtual path: with DriveLetter "X:" and a
            // volume result of "\docs\a.txt", the result is "X:\docs\a.txt".
            return this.VolumeSettings.DriveLetter + this.Volume.GetVirtualPath(path);
        }

        /// <summary>
        /// add member to group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="newMemberEmail"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<ValidationResult> AddMemberToGroup(IRegularGroup group, string newMemberEmail, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Null, empty or malformed addresses are reported as a validation result rather
                // than an exception.
                if (string.IsNullOrEmpty(newMemberEmail) || !StringUtils.IsValidEmail(newMemberEmail))
                {
                    return new ValidationResult(Resources.Error.ValidationError_EmailInvalid);
                }

                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    var invitedUser = await UserService.GetKeyholderByEmail(newMemberEmail, this.KeyServer, cancellationToken);
                    // Duplicate membership is checked only when the group's member list is loaded,
                    // comparing key holder ids.
                    if (((IGroup)group).GroupMembers != null && ((IGroup)group).GroupMembers.Any(r => r.KeyHolderId == invitedUser.Id))
                    {
                        throw new UserAlreadyInGroupException(newMemberEmail);
                    }
                    // AddMembersToGroup runs HandleError and rethrows on failure, so its errors
                    // reach the catch blocks below as well.
                    await this.AddMembersToGroup(group, new List<IGroupMemberKeyHolder> { invitedUser }, cancellationToken);
                    this.UpdateKeyHolders();
                }
                catch (UserNotFoundException)
                {
                    // Rethrown before HandleError, which would read a UserNotFoundException as the
                    // signed-in user being deleted and invalidate the session, although here it
                    // concerns the invitee.
                    throw;
                }
                catch (KeyExpiredException)
                {
                    // Key expiry reaches the caller without any session invalidation.
                    throw;
                }
                catch (Exception e)
                {
                    this.HandleError(e);
                    // Errors always propagate: HandleError rethrows unknown ones, and this throw
                    // covers the ones it absorbs after invalidating the session.
                    throw;
                }
                // Checked again after the member was added, so a late cancel surfaces as
                // OperationCanceledException even though the server change already happened.
                cancellationToken.ThrowIfCancellationRequested();

                return new ValidationResult();
            }
        }

        /// <summary>
        /// set membership owner
        /// </summary>
        /// <param name="group"></param>
        /// <param name="memberId"></param>
        /// <param name="ctoken"></param>
        /// <returns></returns>
        public async Task<ValidationResult> SetGroupMembershipOwner(IRegularGroup group, string memberId, CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                var members = await this.UserService.GetGroupMembers(group, this.KeyServer, ctoken);
                // Single throws if the fetched members hold no entry, or more than one, for this
                // group and member id.
                var member = members.Single(r => r.GroupId == group.Id && r.KeyHolderId == memberId);

                await this.UserService.SetGroupMembershipOwner(member, this.KeyServer, ctoken);
                this.UpdateKeyHolders();

                // If the service call throws, neither the key holder update nor the reload
                // suppression happens.
                this._surpressReloadUserCount++;

                return new ValidationResult();
            }
        }

        /// <summary>
        /// remove membership owner
        /// </summary>
        /// <param name="group"></param>
        /// <param name="memberId"></param>
        /// <param name="ctoken"></param>
        /// <returns></returns>
        public async Task<ValidationResult> UnsetGroupMembershipOwner(IRegularGroup group, string memberId, CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                var members = await this.UserService.GetGroupMembers(group, this.KeyServer, ctoken);
                var member = members.Single(r => r.GroupId == group.Id && r.KeyHolderId == memberId);

                await this.UserService.UnsetGroupMembershipOwner(member, this.KeyServer, ctoken);

                this.UpdateKeyHolders();

                if (memberId == this.User.Id)
                {
                    // When the caller drops its own ownership, the local group object is updated
                    // as well; Single throws if the user holds no membership with that id.
                    this.User.GroupMemberships.Single(r => r.Id == member.Id).Group.IsOwnedByCurrentKeyHolder = false;
                }

                this._surpressReloadUserCount++;

                return new ValidationResult();
            }
        }

        /// <summary>
        /// adds members to group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="membersToAdd"></param>
        /// <returns></returns>
        public async Task<ValidationResult> AddMembersToGroup(IRegularGroup group, List<IGroupMemberKeyHolder> membersToAdd, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    await this.UserService.AddMembersToGroup(group, membersToAdd, this.KeyServer, cancellationToken);
                    this.UpdateKeyHolders();

                    this._surpressReloadUserCount++;
                }
                catch (Exception e)
                {
                    this.HandleError(e);
                    // Errors are rethrown even after HandleError has absorbed them, so callers
                    // always see the failure.
                    throw;
                }
                return new ValidationResult();
            }
        }

        /// <summary>
        /// remove members from group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="membersToRemove"></param>
        /// <returns></returns>
        public async Task<ValidationResult> RemoveMembersFromGroup(IRegularGroup group, List<IGroupMemberKeyHolder> membersToRemove, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    await this.UserService.RemoveMembersFromGroup(group, membersToRemove, this.KeyServer, cancellationToken);
                    this.UpdateKeyHolders();
                }
                catch (Exception e)
                {
                    // Absorbed account errors fall through to a valid result; other errors are
                    // rethrown by HandleError.
                    this.HandleError(e);
                }
                return new ValidationResult();
            }
        }

        /// <summary>
        /// share file with group
        /// </summary>
        /// <param name="path"></param>
        /// <param name="currentSharedMembers"></param>
        /// <param name="keyHolder"></param>
        public async Task<ValidationResult> AddShareGroup(string path, List<IKeyHolder> currentShareMembers, IRegularGroup group, bool applyToSubs, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, Action<FileOperationProgress> reportProgress, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // A group already among the share members is rejected by id before any file work
                // starts.
                if (currentShareMembers.Select(r => r.Id).Contains(group.Id))
                {
                    return new ValidationResult(Resources.Error.ValidationError_FileAlreadySharedWithGroup);
                }

                try
                {
                    // AddShare appends the group to currentShareMembers, so the caller's list
                    // includes the new share afterwards.
                    await this.AddShare(path, currentShareMembers, group, applyToSubs, onError, reportProgress, cancellationToken);
                    // hack: wait until everything is done
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception)
                {
                    throw;
                }
                return new ValidationResult();
            }
        }

        public async Task SetLicense(string license, CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                List<IKeyServerPolicy> policies;
                string plan;

                // The key server service parses the license and returns the policies and plan,
                // which are written into the existing user object.
                this.KeyServerService.SetFileKeyServerLicense(license, this.KeyServer, out policies, out plan);
                this.UserService.UpdatePoliciesAndAccountType(this.User, policies, plan);
                // User and KeyHolders are changed in place, not reassigned, so Set would not
                // notify; their changes are raised explicitly.
                this.RaisePropertyChanged(() => User);
                this.RaisePropertyChanged(() => KeyHolders);
            }
        }

        /// <summary>
        /// returns a list of shares for this path
        /// </summary>
        /// <param name="path"></param>
        public List<string> GetShares(string path, bool verifyAccess)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Share ids are read at the physical location of the path; verifyAccess is passed
                // to the volume unchanged.
                var physicalPath = this.Volume.GetPath(path);
                return this.Volume.GetShareIds(physicalPath, this.KeyHolders, this.User, verifyAccess);
            }
        }

        /// <summary>
        /// share file with single user
        /// </summary>
        /// <param name="path"></param>
        /// <param name="currentShareMembers"></param>
        /// <param name="email"></param>
        public async Task<ValidationResult> AddShareMember(string path, List<IKeyHolder> currentShareMembers, string email, bool applyToSubs, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, Action<FileOperationProgress> reportProgress, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                try
                {
                    var keyholder = await this.UserService.GetUserByEmail(email, this.KeyServer, cancellationToken);

                    // An id that is already present throws UserAlreadyInShareException, unlike
                    // AddShareGroup, which returns an invalid result.
                    if (currentShareMembers.Select(r => r.Id).Contains(keyholder.Id))
                    {
                        throw new UserAlreadyInShareException(keyholder);
                    }

                    await this.AddShare(path, currentShareMembers, keyholder, applyToSubs, onError, reportProgress, cancellationToken);
                    // ReturnValue carries the key holder that was added.
                    return new ValidationResult()
                    {
                        ReturnValue = keyholder
                    };
                }
                catch (UserAlreadyInShareException)
                {
                    throw;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// removes a user or group from the shares of a file
        /// </summary>
        /// <param name="path"></param>
        /// <param name="currentShareMembers"></param>
        /// <param name="keyHolderId">id of the keyholder to be removed</param>
        public async Task<ValidationResult> RemoveShare(string path, List<IKeyHolder> currentShareMembers, string keyHolderId, bool applyToSubs, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, Action<FileOperationProgress> reportProgress, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // The work is created unstarted and started below; it changes currentShareMembers
                // in place, so the caller's list loses the removed key holder.
                var task = new Task<Exception>(() =>
                {
                    int creationCounter = 0;
                    var currentPhysicalPath = this.Volume.GetPath(path);
                    IKeyHolder originalAdHocGroup = null;

                    // in case of encrypted filenames, the folder owner might be an adhoc group
                    if (this.Volume.IsFileNameEncrypted(path))
                    {
                        // With encrypted file names, the original owner is resolved from the
                        // previous member set, and the removed id is added back in case the
                        // caller's list already lacks it. Example: members [A, B] and removing C
                        // gives original ids [A, B, C].
                        var originalKeyHolderIds = currentShareMembers.Select(r => r.Id).ToList();

                        if (currentShareMembers.All(r => r.Id != keyHolderId))
                        {
                            originalKeyHolderIds.Add(keyHolderId);
                        }

                        // One original id resolves to that key holder itself; several resolve to
                        // an existing ad-hoc group by hash.
                        originalAdHocGroup = this.GetOrCreateAdHocGroup(originalKeyHolderIds);
                    }

                    currentShareMembers.RemoveAll(r => r.Id == keyHolderId);

                    if (this.Volume.IsFileNameEncrypted(path))
                    {
                        // A single remaining member needs no ad-hoc group, so null is used.
                        // Example: [A, B] minus B leaves [A], giving null, which differs from the
                        // [A, B] group, so true is passed.
                        var newAdHocGroup = currentShareMembers.Count > 1 ? this.GetNewAdHocGroup(currentShareMembers, cancellationToken) : null;

                        // Whether the old and new owners differ, compared by reference, becomes
                        // the volume's flag; without encrypted names the flag is always false.
                        this.Volume.SetShareMembers(path, currentPhysicalPath, currentShareMembers, this.KeyHolders, this.User, originalAdHocGroup != newAdHocGroup, applyToSubs, onError, reportProgress, cancellationToken, ref creationCounter);
                    }
                    else
                    {
                        this.Volume.SetShareMembers(path, currentPhysicalPath, currentShareMembers, this.KeyHolders, this.User, false, applyToSubs, onError, reportProgress, cancellationToken, ref creationCounter);
                    }
                    return null;
                });

                try
                {
                    task.Start();
                    // An exception thrown inside the lambda faults the task and is rethrown by
                    // this await, so it reaches HandleError the same way as a returned one.
                    var exception = await task;

                    if (exception != null)
                    {
                        throw exception;
                    }
                }
                catch (Exception e)
                {
                    this.HandleError(e);
                }
                return new ValidationResult();
            }
        }

        /// <summary>
        /// share file with user or group
        /// </summary>
        /// <param name="path"></param>
        /// <param name="currentSharedMembers"></param>
        /// <param name="keyholder"></param>
        private async Task AddShare(string path, List<IKeyHolder> currentShareMembers, IKeyHolder keyholder, bool applyToSubs, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, Action<FileOperationProgress> reportProgress, CancellationToken cancellationToken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // The lambda catches everything and returns it, so the awaited result is either
                // null or the failure, which is then thrown on the awaiting side.
                var task = new Task<Exception>(() =>
                {
                    try
                    {
                        int creationCounter = 0;
                        var currentPhysicalPath = this.Volume.GetPath(path);
                        IKeyHolder originalAdHocGroup = null;

                        // in case of encrypted filenames, the folder owner might be an adhoc group
                        if (this.Volume.IsFileNameEncrypted(path))
                        {
                            // The current owner is resolved before the new member is appended; for
                            // several members, GetOrCreateAdHocGroup throws if no matching ad-hoc
                            // group exists.
                            originalAdHocGroup = this.GetOrCreateAdHocGroup(currentShareMembers.Select(r => r.Id).ToList());
                        }

                        // Appends to the caller's list, so callers of AddShareGroup and
                        // AddShareMember see the added member afterwards.
                        currentShareMembers.Add(keyholder);

                        if (this.Volume.IsFileNameEncrypted(path))
                        {
                            // Finds or creates the ad-hoc group for the enlarged member set;
                            // unlike RemoveShare, it is called even when the list holds a single
                            // member.
                            var newAdHocGroup = this.GetNewAdHocGroup(currentShareMembers, cancellationToken);

                            this.Volume.SetShareMembers(path, currentPhysicalPath, currentShareMembers, this.KeyHolders, this.User, originalAdHocGroup != newAdHocGroup, applyToSubs, onError, reportProgress, cancellationToken, ref creationCounter);
                        }
                        else
                        {
                            this.Volume.SetShareMembers(path, currentPhysicalPath, currentShareMembers, this.KeyHolders, this.User, false, applyToSubs, onError, reportProgress, cancellationToken, ref creationCounter);
                        }
                        return null;
                    }
                    catch (Exception e)
                    {
                        return e;
                    }
                });

                task.Start();
                var exception = await task;

                if (exception != null)
                {
                    throw exception;
                }
            }
        }


        /// <summary>
        /// update shares for a given directory
        /// </summary>
        /// <param name="path">the directory path</param>
        /// <param name="keyHolders">the shared members</param>
        public void SetShareMembers(string path, List<IKeyHolder> keyHolders, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, Action<FileOperationProgress> reportProgress, CancellationToken ctoken)
        {
            // With more than one key holder, the ad-hoc group is ensured first. The result is
            // discarded because creation already adds the membership to User, and KeyHolders then
            // includes it.
            if (keyHolders.Count > 1)
            {
                // reload user (new groups could be created inside the shared group)
                this.GetNewAdHocGroup(keyHolders.ToList(), ctoken);
            }

            int curCreationCounter = 0;

            var curPhysicalPath = this.Volume.GetPath(path);

            try
            {
                // Works on a copy of keyHolders, with both flags true. Aborts and cancellations
                // from the volume end the operation quietly; other exceptions propagate.
                this.Volume.SetShareMembers(path, curPhysicalPath, keyHolders.ToList(), this.KeyHolders, this.User, true, true, onError, reportProgress, ctoken, ref curCreationCounter);
            }
            catch (FileOperationAbortException) { }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// parses and verifies license; if this fails, it returns an invalid result
        /// </summary>
        /// <param name="license"></param>
        /// <returns></returns>
        public ValidationResult<IFileKeyServerLicense> ParseAndVerifyLicense(string license)
        {
            // Any parse or verification exception becomes the generic invalid-license result, and
            // the original exception is not kept.
            try
            {
                return new ValidationResult<IFileKeyServerLicense>()
                {
                    ReturnValue = this.KeyServerService.ParseAndVerifyLicense(license)
                };
            }
            catch (Exception)
            {
            }

            return new ValidationResult<IFileKeyServerLicense>(Resources.Error.ValidationError_InvalidLicense);
        }

        /// <summary>
        /// unlinks device and cleans cached data
        /// </summary>
        /// <returns></returns>
        public Task<ValidationResult> UnlinkDevice(CancellationToken token)
	    {
            var returnValue = new ValidationResult();
		    var ct = token;

            // Unlinking runs on a pool thread; a server-side failure is only traced, and local
            // state is cleared regardless.
            return Task<ValidationResult>.Factory.StartNew(() =>
            {
                using (new TraceLogicalOperationScope(TraceConfig.Default))
                {
                    try
                    {
                        this.UserService.UnlinkDevice(User.Id, KeyServer, ct).Wait();
                    }
                    catch (Exception e)
                    {
                        TraceConfig.Default.TraceWarning(e);
                    }

                    // Set raises PropertyChanged for User on this pool thread.
                    User = null;
                    this.ApplicationSettings.UserEmail = null;
                    this.ApplicationSettings.UserId = "";
                    // Clears the saved e-mail, user id and passphrase key from the application
                    // settings.
                    this.ApplicationSettings.UnsetPassphraseKey();

                    this.FileSystemService.InvalidateCaches();

                    // All three flags are set, so SessionInvalidChanged subscribers see relogin,
                    // upgrade and user-deleted together, after the volume is unmounted.
                    HandleKeyServerInvalidation(true, true, true);

                    return returnValue;
                }
            });
        } 

        #endregion

        #region private methods

        /// <summary>
        /// reads out all groups recursively
        /// </summary>
        /// <param name="keyholder">start keyholder</param>
        /// <returns></returns>
        private List<IKeyHolder> GetRecurseGroupsAndOrganization(IKeyHolder keyholder)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                TraceConfig.Default.TraceVerbose("read groups for '{1}'", keyholder.Id);
                var result = new List<IKeyHolder>();

                // Only group-member key holders have memberships; any other key holder yields an
                // empty list.
                var regularGroupmember = keyholder as IGroupMemberKeyHolder;

                if (regularGroupmember != null)
                {
                    // Depth first: each group is added before the groups it belongs to, so
                    // membership in G1, with G1 in G2, yields [G1, G2].
                    foreach (var groupmemberships in regularGroupmember.GroupMemberships)
                    {
                        result.Add(groupmemberships.Group);
                        result.AddRange(this.GetRecurseGroupsAndOrganization(groupmemberships.Group));
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// refreshes user object if theres a new key for whatever is needed
        /// </summary>
        private void ObserveKeyServer(CancellationToken cancellationToken)
        {
            try
            {
                // Blocks on the service task, so its failures arrive wrapped in
                // AggregateException.
                var newKeyHolder = this.UserService.GetModifiedUser(this.KeyServer, this.User, cancellationToken).Result;

                // A zero count accepts the fetched user; otherwise the fetched object is dropped
                // and the count goes down by one.
                if (this._surpressReloadUserCount == 0)
                {
                    User = newKeyHolder;

                    this.UpdateKeyHolders();

                    // The policy is applied in this order, so "required" wins: a user with
                    // encryption not allowed but required ends with FileNameEncryptionEnabled
                    // true.
                    if (!newKeyHolder.FilenameEncryptionAllowed)
                    {
                        VolumeSettings.FileNameEncryptionEnabled = false;
                    }

                    if (newKeyHolder.FilenameEncryptionRequired)
                    {
                        VolumeSettings.FileNameEncryptionEnabled = true;
                    }
                }
                else
                {
                    // A not-modified reply throws before reaching this branch, so it does not use
                    // up a suppression.
                    this._surpressReloadUserCount--;
                }
            }
            catch (AggregateException e)
            {
                // check whether this is a resource not modified exception; if so, ignore
                // all other exceptions may be important and should be handled

                if (!(e.InnerException is ResourceNotModifedException))
                {
                    // Only the not-modified case stays silent; every other inner exception is
                    // traced and classified.
                    TraceConfig.Default.TraceWarning(e);
                    this.HandleError(e);
                }
            }
            catch (Exception e)
            {
                TraceConfig.Default.TraceWarning(e);
                this.HandleError(e);
            }
        }

        private IKeyHolder GetOrCreateAdHocGroup(List<string> keyHolders)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // A single id returns the existing key holder itself, not an ad-hoc group; Single
                // throws if it is not in KeyHolders.
                if (keyHolders.Count == 1)
                {
                    return this.KeyHolders.Single(r => r.Id == keyHolders.First());
                }

                var hash = this.UserService.CalculateAdHocGroupHash(keyHolders);

                // Several ids are hashed by the user service and matched against the ad-hoc groups
                // in KeyHolders; First throws InvalidOperationException when none matches, since
                // this method never creates a group.
                var result = this.KeyHolders.OfType<IAdhocGroup>().First(r => r.Hash == hash);
                
                return result;
            }
        }

        public IAdhocGroup GetNewAdHocGroup(List<IKeyHolder> keyHolders, CancellationToken cancellationToken)
        {
            // The hash of the key holders' ids identifies their ad-hoc group.
            var newKeyHolderIds = this.UserService.CalculateAdHocGroupHash(keyHolders.Select(r => r.Id).ToList());

            if (this.KeyHolders.OfType<IAdhocGroup>().Any(r => r.Hash == newKeyHolderIds))
            {
                return this.KeyHolders.OfType<IAdhocGroup>().First(r => r.Hash == newKeyHolderIds);
            }

            // With no matching group, AddAdHocGroup blocks on creation and adds the new membership
            // to User.
            return (IAdhocGroup)this.AddAdHocGroup(keyHolders, cancellationToken).ReturnValue.Group;
        }

        private void HandleError(Exception e)
        {
            // Tracing comes first, so every error passed here is logged, including those that are
            // rethrown.
            TraceConfig.Default.TraceWarning(e);

            // Only one level is unwrapped, through InnerException, so the first inner exception
            // decides the handling and is what gets rethrown.
            if (e is AggregateException)
            {
                e = ((AggregateException)e).InnerException;
            }
                        
            // InvalidGrantException asks for a relogin but does not return, so after the session
            // is invalidated it still reaches the final throw.
            if (e is InvalidGrantException)
            {
                HandleKeyServerInvalidation(true, false, false);
            }

            // Classified errors return after invalidation: user not found sets user-deleted,
            // expired, locked or disabled accounts set upgrade, and an expired password sets
            // relogin.
            if (e is UserNotFoundException)
            {
                this.HandleKeyServerInvalidation(false, false, true);
                return;
            }

            if (e is AccountExpiredException || e is AccountLockedException || e is AccountDisabledException)
            {
                this.HandleKeyServerInvalidation(false, true, false);
                return;
            }

            if (e is PasswordExpiredException)
            {
                this.HandleKeyServerInvalidation(true, false, false);
                return;
            }

            // Any other exception is rethrown; for an AggregateException, the inner exception is
            // thrown rather than the aggregate.
            throw e;
        }

        private void StartKeyServerPolling(CancellationToken ctoken)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Hands ObserveKeyServer, a 15-second interval and the token to Repeat.Interval;
                // cancelling the token's source stops the polling.
                Repeat.Interval(TimeSpan.FromSeconds(15), this.ObserveKeyServer, ctoken);
            }
        }

        private void HandleKeyServerInvalidation(bool relogin = false, bool upgrade = false, bool userdeleted = false)
        {
            using (new TraceLogicalOperationScope(TraceConfig.Default))
            {
                // Unmounting first detaches the volume and removes the favorite before subscribers
                // hear about the invalidation.
                this.UnmountVolume();
                // MountVolume replaces a cancelled source, so later polling started there gets a
                // fresh token.
                this._pendingTaskCancellationTokenSource.Cancel();

                // Needs a key server; the event is raised last, after the cached key server data
                // is dropped.
                this.KeyServer.InvalidateCache();

                if (this.SessionInvalidChanged != null)
                {
                    this.SessionInvalidChanged(this, new SessionInvalidEventArgs(relogin, upgrade, userdeleted));
                }
            }
        }

        private void UpdateKeyHolders()
        {
            // Without a mounted volume nothing is updated, not even the KeyHolders notification.
            if (this.Volume != null)
            {
                // Each read of KeyHolders builds a new list, so the volume gets its own list and
                // bindings reading after the notification get another.
                this.Volume.KeyHolders = this.KeyHolders;
                this.RaisePropertyChanged(() => this.KeyHolders);
                this.FileSystemService.InvalidateCaches();
            }
        }

        private void MountVolume_OnNewDataLoaded(object r, PropertyChangedEventArgs s)
        {
			if (s.PropertyName == GetPropertyName(() => Organization))
			{
				this.RaisePropertyChanged(() => IsInAdminMode);
			}
        }

        /// <summary>
        /// validates whether the given plain text file can be created (due to acl), in a certain folder
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <returns></returns>
        private bool CanCreatePlainTextfile(string arg1, string arg2)
        {
            // Reads PlainTextFileCreating at call time, so the volume, which holds this method,
            // follows later reassignments; with no handler set, creation is allowed.
            if (this.PlainTextFileCreating != null)
            {
                return this.PlainTextFileCreating(arg1, arg2);
            }

            return true;
        }
        #endregion
        #endregion
    }
}
