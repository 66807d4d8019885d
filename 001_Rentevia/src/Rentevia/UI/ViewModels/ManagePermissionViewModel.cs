/*
 * Drives a screen for viewing and editing who may access one storage entry. It keeps an observable
 * list of key holders (users and groups) in step with the permissions read from LocationService.
 * Navigating in builds a StorageEntryInfo from the virtual path, fills Groups from the current
 * user's regular groups and calls UpdateValues, which reloads permissions, records the loaded ids
 * in KeyHolderIds and derives the access flags. Adding and removing only change the local list,
 * and IsDataModified compares that list with KeyHolderIds to enable Apply. Apply writes the list
 * back, either through a bulk operation dialog for directories or a direct SetPermissions call for
 * files, and reloads afterwards; SharedCancellationTokenSource is shared by these loads and is
 * cancelled on leaving the page.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Desktop.BulkOperation;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.ViewModels
{
    public partial class ManagePermissionViewModel : UserInvitableBaseViewModelWithDialogs<ManagePermissionDialog>
    {
        /// <summary>
        /// Created only by Apply for directories, just before the ApplyToDirectory dialog is shown.
        /// </summary>
        private BulkOperationViewModel<StorageEntryInfoWithRootItem> bulkOperationViewModel;
        private ObservableCollection<RegularGroupViewModel> groups = new ObservableCollection<RegularGroupViewModel>();
        /// <summary>
        /// Ids from the last UpdateValues, with ad hoc and MsTeamsGroup groups expanded to their
        /// member ids; stays null until the first load finishes, which keeps IsDataModified false.
        /// </summary>
        private List<string> KeyHolderIds;
        private bool isModificationAllowed;
        private StorageEntryInfo storageEntryInfo;
        private bool hasCurrentUserAccess;
        private bool isCurrentUserAllowed;
        private KeyHolderViewModel selectedKeyHolder;
        private bool isAccessDeniedDueToAccountReset;
        private bool isAccessDeniedDueToWrongAccount;
        private bool hasMsTeamsGroup;
        /// <summary>
        /// Set by UpdateValues to whether any loaded key holder is an AdHocGroup, and read back
        /// through IsInCorrectAccount.
        /// </summary>
        private bool isInWrongAccount;
        private ObservableCollection<KeyHolderViewModel> permissionKeyHolders;

        public ManagePermissionViewModel()
        {
            PermissionKeyHolders = new ObservableCollection<KeyHolderViewModel>();
            // Each add or remove re-queries command availability, since most CanExecute checks
            // depend on this list.
            PermissionKeyHolders.CollectionChanged += PermissionKeyHoldersCollectionChanged;
            AddGroupPermissionCommand = CreateRelayCommand<RegularGroupViewModel>(AddGroupPermission, CanAddGroupPermission);
            AddUserPermissionCommand = CreateRelayCommand<string>(AddUserPermission, CanAddUserPermission);
            RemoveSelectedKeyHolderCommand = CreateRelayCommand(RemoveSelectedKeyHolder, CanRemoveKeyHolder);
            ApplyCommand = CreateRelayCommand(Apply, CanApply);
            CheckPermissionsCommand = CreateRelayCommand(CheckPermissions, CanCheckPermissions);

            PropertyChanged += OnPermissionStateChanged;
            PermissionKeyHolders.CollectionChanged += OnPermissionStateChanged;
        }

        public ObservableCollection<RegularGroupViewModel> Groups { get => groups; set => groups = value; }

        private bool CanAddGroupPermission(RegularGroupViewModel selectedGroup)
        {
            // A null group counts as addable. Because && binds tighter than ||, this reads null ||
            // (Groups not empty && id not already listed). If PermissionKeyHolders were null, ?.
            // yields null and the == false test fails, so nothing is addable.
            return selectedGroup == null
                || Groups.Any()
                && PermissionKeyHolders?.Select(keyHolder => keyHolder.KeyHolder?.Id).Contains(selectedGroup.KeyHolder?.Id) == false;
        }

        public BulkOperationViewModel<StorageEntryInfoWithRootItem> BulkOperationViewModel
        {
            get => bulkOperationViewModel;
            set => Set(() => BulkOperationViewModel, ref bulkOperationViewModel, value);
        }

        /// <summary>
        /// Reports a change when the count differs from KeyHolderIds or an entry's id is missing
        /// there. Example: loaded [a, b] and list [a, c] have equal counts, but c is missing, so
        /// true. The count check runs before the loading check, so a count difference reads as
        /// modified even while entries are still loading.
        /// </summary>
        private bool IsDataModified
        {
            get
            {
                if (KeyHolderIds == null)
                {
                    return false;
                }
                else if (KeyHolderIds.Count != PermissionKeyHolders.Count)
                {
                    return true;
                }

                foreach (var keyHolder in PermissionKeyHolders)
                {
                    if (keyHolder.IsLoading)
                    {
                        return false;
                    }

                    // Entries without a KeyHolderId are matched by GroupMembershipId instead.
                    var id = keyHolder.KeyHolderId ?? keyHolder.GroupMembershipId;

                    if (!KeyHolderIds.Contains(id))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public string CurrentUserEmail => UserManagementService.CurrentUser.Email;

        /// <summary>
        /// Returns the flag stored by SetPropertyValueIsInCorrectAccount; CanApply,
        /// CanCheckPermissions and the access flags in UpdateValues all depend on it.
        /// </summary>
        private bool IsInCorrectAccount()
        {
            return isInWrongAccount;
        }

        private void SetPropertyValueIsInCorrectAccount(bool value)
        {
            isInWrongAccount = value;
        }

        public bool IsCurrentUserAllowed
        {
            get => isCurrentUserAllowed;
            private set => Set(() => IsCurrentUserAllowed, ref isCurrentUserAllowed, value);
        }

        public bool HasCurrentUserAccess
        {
            get => hasCurrentUserAccess;
            private set => Set(() => HasCurrentUserAccess, ref hasCurrentUserAccess, value);
        }

        public bool IsAccessDeniedDueToAccountReset
        {
            get => isAccessDeniedDueToAccountReset;
            private set => Set(() => IsAccessDeniedDueToAccountReset, ref isAccessDeniedDueToAccountReset, value);
        }

        public bool IsAccessDeniedDueToWrongAccount
        {
            get => isAccessDeniedDueToWrongAccount;
            private set => Set(() => IsAccessDeniedDueToWrongAccount, ref isAccessDeniedDueToWrongAccount, value);
        }

        public bool HasMsTeamsGroup
        {
            get => hasMsTeamsGroup;
            private set => Set(() => HasMsTeamsGroup, ref hasMsTeamsGroup, value);
        }

        public StorageEntryInfo StorageEntryInfo
        {
            get => storageEntryInfo;
            private set => Set(() => StorageEntryInfo, ref storageEntryInfo, value);
        }

        public ObservableCollection<KeyHolderViewModel> PermissionKeyHolders
        {
            get => permissionKeyHolders;
            set => permissionKeyHolders = value;
        }

        public KeyHolderViewModel SelectedKeyHolder
        {
            get => selectedKeyHolder;
            set => Set(() => SelectedKeyHolder, ref selectedKeyHolder, value);
        }

        public bool IsModificationAllowed { get => isModificationAllowed; set => Set(() => IsModificationAllowed, ref isModificationAllowed, value); }

        /// <summary>
        /// False while any entry still lacks its KeyHolder object; also gates the add dialogs,
        /// removal and both apply and check.
        /// </summary>
        private bool CanAdd => !PermissionKeyHolders.Any(keyHolder => keyHolder.KeyHolder == null);

        /// <summary>
        /// Requires every entry to have a KeyHolder and none to be loading; an empty list counts as
        /// loaded.
        /// </summary>
        private bool AreKeyHoldersLoaded()
        {
            if (CanAdd)
            {
                return PermissionKeyHolders.All(keyHolder => !keyHolder.IsLoading);
            }
            return false;
        }

        /// <summary>
        /// Looks the trimmed e-mail up as a key holder. If none exists, the handler clears the
        /// error state and opens the InviteUser dialog with that address instead. On success, a new
        /// view model is initialised before it is added, then subscribed so its later property
        /// changes trigger a reload.
        /// </summary>
        private async void AddUserPermission(string email)
        {
            email = email.TrimIfNotNull();

            var inviteKeyHolder = await new AsyncDialogFunc<IKeyHolder>(this, _ => UserManagementService.GetKeyHolder(email, SharedCancellationTokenSource.Token), SecStrings.MSG_UserCouldNotBeAdded)
            {
                ExceptionHandler = (exception) =>
                {
                    if (exception is KeyHolderNotFoundException)
                    {
                        DefaultSuccessHandler();
                        EmailToInvite = email;
                        ShowDialog(ManagePermissionDialog.InviteUser);
                    }
                    else
                    {
                        DefaultExceptionHandler(SecStrings.MSG_UserCouldNotBeAdded, exception);
                    }
                }
            }.Run();

            // Null means the lookup failed or led to the invite dialog, so nothing is added.
            if (inviteKeyHolder != null)
            {
                var keyHolder = new KeyHolderViewModel(inviteKeyHolder.Id, null);
                await keyHolder.Init(UserManagementService, SharedCancellationTokenSource.Token);

                keyHolder.PropertyChanged += PropertyPermissionChanged;
                PermissionKeyHolders.Add(keyHolder);
            }
        }

        private void AddGroupPermission(RegularGroupViewModel selectedGroup)
        {
            // Detaching first ensures the handler is attached exactly once, even if this group
            // view model was already subscribed.
            selectedGroup.PropertyChanged -= PropertyPermissionChanged;
            PermissionKeyHolders.Add(selectedGroup);
            selectedGroup.PropertyChanged += PropertyPermissionChanged;

            DefaultSuccessHandler();
        }

        /// <summary>
        /// Users are matched by e-mail here, while groups are matched by comparing KeyHolderId with
        /// the group's ModelId.
        /// </summary>
        public bool HasPermission(string email) => PermissionKeyHolders.Select(x => x.KeyHolderEmail).Contains(email);

        public bool HasPermission(RegularGroupViewModel selectedGroup) => PermissionKeyHolders.Select(x => x.KeyHolderId).Contains(selectedGroup.ModelId);

        /// <summary>
        /// With a null e-mail, Contains(null) is true only when some entry has a null e-mail.
        /// </summary>
        private bool CanAddUserPermission(string email) => !PermissionKeyHolders.Select(x => x.KeyHolderEmail).Contains(email);

        private void RemoveSelectedKeyHolder()
        {
            // CanRemoveKeyHolder has already ensured SelectedKeyHolder is not null.
            SelectedKeyHolder.PropertyChanged -= PropertyPermissionChanged;
            PermissionKeyHolders.Remove(SelectedKeyHolder);
        }

        private bool CanRemoveKeyHolder()
        {
            if (SelectedKeyHolder == null || !CanAdd)
            {
                return false;
            }

            // Removal is allowed only if, after excluding the selection, some remaining entry is
            // the current user or a regular group the user belongs to, so the user keeps a route
            // to access. Example: with [me, groupX] and me not in groupX, selecting me leaves only
            // groupX, giving false; selecting groupX leaves me, giving true. CanAdd above
            // guarantees that every KeyHolder read here is non-null.
            return PermissionKeyHolders.Where(a => a.KeyHolder.Id != SelectedKeyHolder.KeyHolder.Id).Any(a => a.KeyHolder.Id == UserManagementService.CurrentUser.Id
            || (a.Type == KeyHolderViewModel.KeyHolderViewModelType.RegularGroup
            && UserManagementService.CurrentUser.GroupMemberships.Any(b => b.Group.Id == a.KeyHolder.Id)));
        }

        private async void Apply()
        {
            // The key holders are snapshotted once, so both branches write the same list.
            var keyHolders = PermissionKeyHolders.Select(x => x.KeyHolder).ToList();

            if (StorageEntryInfo.IsDirectory)
            {
                // Directories go through a bulk operation whose Finished event is routed to
                // ChangePermissionsBulkOperation_Finished.
                var bulkOperation = new ChangePermissionsBulkOperation(StorageEntryInfo.Id, keyHolders);
                bulkOperation.Finished += ChangePermissionsBulkOperation_Finished;

                BulkOperationViewModel = new BulkOperationViewModel<StorageEntryInfoWithRootItem>(bulkOperation, StorageEntryInfo.Id);
                ShowDialog(ManagePermissionDialog.ApplyToDirectory);
            }
            else
            {
                try
                {
                    IsRunningTask = true;
                    // A fresh token source replaces the shared one, so one cancelled earlier does
                    // not cancel this write; later loads use it too.
                    SharedCancellationTokenSource = new CancellationTokenSource();

                    // SetPermissions is called synchronously, so it runs off the UI thread.
                    await Task.Factory.StartNew(() =>
                    {
                        LocationService.SetPermissions(StorageEntryInfo.Id, keyHolders, SharedCancellationTokenSource.Token);
                    });

                    OnSuccess();
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception e)
                {
                    // Cancellation is swallowed silently; any other failure is reported with the
                    // permission-change message.
                    OnException(SecStrings.MSG_FailedToChangePermissions, e);
                }
                finally
                {
                    // Reloading in every outcome makes the list and KeyHolderIds reflect the
                    // stored permissions, which also clears IsDataModified after a successful
                    // write.
                    await UpdateValues();
                    IsRunningTask = false;
                }
            }
        }

        private void PropertyPermissionChanged(object sender, EventArgs e)
        {
            // Any property change on a subscribed key holder triggers a full reload on the UI
            // thread, with IsRunningTask set around it.
            DispatcherHelper.CheckBeginInvokeOnUI(async () =>
            {
                IsRunningTask = true;
                await UpdateValues();
                IsRunningTask = false;
            });
        }

        private void PermissionKeyHoldersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        protected override void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            // Invalidated contexts are ignored; otherwise groups and permissions are refreshed
            // before the base handler runs, all on the UI thread.
            if (context.Invalidated)
            {
                return;
            }

            DispatcherHelper.CheckBeginInvokeOnUI(async () =>
            {
                IsRunningTask = true;
                CheckUserGroups();
                await UpdateValues();
                base.OnCurrentUserChanged(sender, context);
                IsRunningTask = false;
            });
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            // Groups is replaced with an empty collection on each navigation, and CheckUserGroups
            // refills it.
            Groups = new ObservableCollection<RegularGroupViewModel>();

            base.OnNavigatedTo(args);
            // The cast throws InvalidCastException if the arguments are of any other type.
            OnNavigatedTo((ManagePermissionNavigationArgs)args);
        }

        public void OnNavigatedTo(ManagePermissionNavigationArgs args)
        {
            // Size is 0 and all three timestamps are the current time. Whether the entry is a
            // directory comes from Directory.Exists on the virtual path, and that decides which
            // branch Apply takes.
            StorageEntryInfo = new StorageEntryInfo(string.Empty, args.VirtualPath, Path.GetFileName(args.VirtualPath), 0, DateTime.Now, DateTime.Now, DateTime.Now, Directory.Exists(args.VirtualPath), FileAttributes.Normal);

            // Each visit gets a new token source, which OnNavigatedFrom cancels.
            SharedCancellationTokenSource = new CancellationTokenSource();

            DispatcherHelper.CheckBeginInvokeOnUI(async () =>
            {
                IsRunningTask = true;

                CheckUserGroups();
                await UpdateValues();

                IsRunningTask = false;
            });
        }

        public override bool Back()
        {
            IsRunningTask = false;
            return base.Back();
        }

        public override void OnNavigatedFrom()
        {
            // Cancels pending permission loads or writes that use the shared token.
            SharedCancellationTokenSource?.Cancel();

            base.OnNavigatedFrom();
        }

        protected override bool IsDialogEnabled(ManagePermissionDialog dialogToShow)
        {
            // The add dialogs open only while every entry has its KeyHolder.
            if (dialogToShow == ManagePermissionDialog.AddGroupPermission || dialogToShow == ManagePermissionDialog.AddUserPermission)
            {
                return CanAdd;
            }

            return base.IsDialogEnabled(dialogToShow);
        }

        public RelayCommand<string> AddUserPermissionCommand { get; private set; }
        public RelayCommand<RegularGroupViewModel> AddGroupPermissionCommand { get; private set; }
        public RelayCommand RemoveSelectedKeyHolderCommand { get; private set; }
        public RelayCommand ApplyCommand { get; private set; }
        public RelayCommand CheckPermissionsCommand { get; private set; }

        private bool CanApply()
        {
            // Apply needs unsaved changes, the account flag, fully loaded entries and a non-empty
            // list, so an empty permission set is never applied.
            return IsDataModified && IsInCorrectAccount() && CanAdd && AreKeyHoldersLoaded() && PermissionKeyHolders.Count > 0;
        }

        private bool CanCheckPermissions()
        {
            // Identical to CanApply except for IsDataModified, so check and apply are never both
            // available.
            return !IsDataModified && IsInCorrectAccount() && CanAdd && AreKeyHoldersLoaded() && PermissionKeyHolders.Count > 0;
        }

        private void CheckUserGroups()
        {
            var groups = CurrentUser.KeyHolders.OfType<RegularGroup>().ToList();
            // Groups are matched to the user's regular groups by id, and unmatched groups get new
            // RegularGroupViewModel instances.
            Groups.Synchronize(groups.ToImmutableArray(), (viewModel, group) => viewModel.KeyHolder.Id == group.Id, (group) => new RegularGroupViewModel(group));
        }

        /// <summary>
        /// Reads the entry's permissions; if access is denied, it falls back to the owner only and
        /// records HasCurrentUserAccess as false. It then derives the account flags, flattens
        /// groups into ids, syncs the list and computes edit rights. Any failure goes to
        /// OnException, and values not yet reached keep their previous state.
        /// </summary>
        private async Task UpdateValues()
        {
            try
            {
                Dictionary<string, IKeyHolder> keyHolders;
                var storageEntryId = StorageEntryInfo.Id;
                try
                {
                    keyHolders = await Task.Run(() => LocationService.GetPermissions(storageEntryId, SharedCancellationTokenSource.Token));
                    HasCurrentUserAccess = true;
                }
                catch (AccessDeniedException)
                {
                    keyHolders = await Task.Run(() => LocationService.GetOwner(storageEntryId, SharedCancellationTokenSource.Token));
                    HasCurrentUserAccess = false;
                }

                // The flag is true when any key holder is an AdHocGroup. Wrong-account denial is
                // its negation, and account-reset denial means the flag is true but access was
                // refused.
                SetPropertyValueIsInCorrectAccount(keyHolders.Any(keyHolder => keyHolder.Value is AdHocGroup));
                IsAccessDeniedDueToWrongAccount = !IsInCorrectAccount();
                IsAccessDeniedDueToAccountReset = IsInCorrectAccount() && !HasCurrentUserAccess;
                // Reset before the loop, which ORs in each MsTeamsGroup it finds.
                HasMsTeamsGroup = false;

                var keyHolderIds = new List<string>();

                foreach (var entry in keyHolders)
                {
                    // Null dictionary values are resolved by their key, without cancellation.
                    var keyHolder = entry.Value ?? await Task.Run(() => UserManagementService.GetKeyHolder(entry.Key, CancellationToken.None));

                    var isAdHocGroup = keyHolder is AdHocGroup;
                    var isMsTeamsGroup = keyHolder is MsTeamsGroup;

                    // Ad hoc and MsTeamsGroup entries are expanded into their members' ids, so the
                    // list shows members rather than the group. Example: an ad hoc group with
                    // members u1 and u2, plus user u3, gives [u1, u2, u3].
                    if (isAdHocGroup | isMsTeamsGroup)
                    {
                        keyHolderIds.AddRange(((AbstractGroup)keyHolder).Members.Select(member => member.KeyHolderId).ToList());
                    }
                    else
                    {
                        keyHolderIds.Add(entry.Key);
                    }

                    HasMsTeamsGroup |= isMsTeamsGroup;
                }

                // Stored before syncing, so IsDataModified compares against this load.
                KeyHolderIds = keyHolderIds;

                // sync ui list with data list / keep object reference
                PermissionKeyHolders.Synchronize(keyHolderIds.ToImmutableArray(), (viewModel, keyholderId) => viewModel.KeyHolderId == keyholderId, (keyHolderId) => new KeyHolderViewModel(keyHolderId, null));

                // get write permissions
                IsCurrentUserAllowed = !UserManagementService.CurrentUser.HasPolicy(PolicyKey.PermissionsModifyForbidden) && !HasMsTeamsGroup;
                // Editing requires read access, the account flag, no forbidding policy and no
                // MsTeamsGroup among the holders.
                IsModificationAllowed = HasCurrentUserAccess && IsInCorrectAccount() && IsCurrentUserAllowed && !HasMsTeamsGroup;
            }
            catch (Exception e)
            {
                OnException(e);
            }
        }
    }
}
